using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// A list level's indent or tab position kept within 0..max (Word takes no larger
        /// values; the numbering windows pass 22).
        /// </summary>
        public static float LimitMaxListLevelValues(float value, float max)
        {
            return Math.Max(0f, Math.Min(value, max));
        }

        /// <summary>The same cap for a value in points: 22 in is 1584 pt.</summary>
        public static float LimitMaxListLevelValues(float points) => LimitMaxListLevelValues(points, 1584f);

        /// <summary>
        /// Takes the given endings off the end of the text as long as one is there ("Arial Bold
        /// Italic" with " Bold" and " Italic" gives "Arial"); found lists those taken, in order.
        /// </summary>
        public static string TrimEndStrings(string text, List<string> endings, out List<string> found)
        {
            found = new List<string>();
            string ending;
            while ((ending = endings.FirstOrDefault(e => !string.IsNullOrEmpty(e) && text.EndsWith(e))) != null)
            {
                found.Add(ending);
                text = text.Substring(0, text.Length - ending.Length);
            }
            return text;
        }
    }
}
