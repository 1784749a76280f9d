using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    public static class RangeExtensions
    {
        /// <summary>
        /// Gives every paragraph the range touches the paragraph style.
        /// </summary>
        public static void SetParagraphStyle(this Range range, Style style)
        {
            object value = style;
            range.Paragraphs.set_Style(ref value);
        }
    }
}
