using System.Linq;

namespace SoldeTo.Common
{
    public static partial class BaseUtils
    {
        /// <summary>
        /// The text without control characters (tabs and line breaks stay), as files and list
        /// number formats take it.
        /// </summary>
        public static string RemoveUnicodeControlCharacters(string text)
        {
            return text == null ? null : new string(text.Where(c => !char.IsControl(c) || c == '\t' || c == '\r' || c == '\n').ToArray());
        }
    }
}
