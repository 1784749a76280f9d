using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// A copy of the range without the white space at its start and end.
        /// </summary>
        public static Range TrimRange(Range range)
        {
            var trimmed = range.Duplicate;
            string text = trimmed.Text ?? string.Empty;
            string start = text.TrimStart();
            trimmed.Start += text.Length - start.Length;
            trimmed.End -= start.Length - start.TrimEnd().Length;
            return trimmed;
        }
    }
}
