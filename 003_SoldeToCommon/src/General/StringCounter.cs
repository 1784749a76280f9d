/*
 * Counts how many times each non-empty string is added. Null or empty strings are ignored and
 * always read as a count of zero.
 */
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Common.General
{
    public class StringCounter
    {
        private Dictionary<string, int> count = new Dictionary<string, int>();
        public void AddString(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                count[str] = GetStringCount(str) + 1;
            }
        }
        public int GetStringCount(string str)
        {
            var value = 0;
            if (!string.IsNullOrEmpty(str) && count.TryGetValue(str, out value))
                return value;
            else
                return 0;
        }

        /// <summary>
        /// True when the title's count equals the highest count stored. Example: with {A:3, B:2}, A
        /// gives 4 == 4, which is true, and B gives 3 == 4, which is false. With nothing counted,
        /// any title returns true.
        /// </summary>
        internal bool IsAbsoluteMax(string title)
        {
            int currentMax = this.GetStringCount(title) + 1;

            int actualMax = this.count.Values.Count() > 0 ? this.count.Values.Max() : 0;

            return currentMax == actualMax + 1;
        }
    }
}
