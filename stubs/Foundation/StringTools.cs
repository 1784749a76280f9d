// Stand-in for the foundation library's StringTools (Interface.Foundation.Common).
using System.Collections.Generic;
using System.Text;

namespace Interface.Foundation.Common
{
    public static class StringTools
    {
        /// <summary>Splits on commas outside single quotes; each item keeps its quotes.</summary>
        public static IList<string> SplitQuotedStrings(string text)
        {
            List<string> items = new List<string>();
            if (text == null)
            {
                return items;
            }
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '\'')
                {
                    quoted = !quoted;
                }
                if (c == ',' && !quoted)
                {
                    items.Add(current.ToString());
                    current.Length = 0;
                }
                else
                {
                    current.Append(c);
                }
            }
            items.Add(current.ToString());
            return items;
        }
    }
}
