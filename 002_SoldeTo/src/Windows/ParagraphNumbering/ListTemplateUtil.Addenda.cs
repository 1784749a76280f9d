using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// A paragraph's list number as shown, and the paragraph's range.
    /// </summary>
    public class ParagraphNumberAndRange
    {
        public string LevelNumber { get; set; }
        public Range Range { get; set; }
    }

    public static partial class ListTemplateUtil
    {
        /// <summary>
        /// The number of the paragraph, or, when it has none, of the nearest numbered paragraph
        /// among the lookBack paragraphs before it; an empty LevelNumber when none is numbered.
        /// </summary>
        public static ParagraphNumberAndRange GetSelectionParagraphNumberAndRange(Paragraph paragraph, int lookBack)
        {
            for (int i = 0; paragraph != null && i <= lookBack; i++)
            {
                string number = paragraph.Range.ListFormat?.ListString;
                if (!string.IsNullOrEmpty(number))
                {
                    return new ParagraphNumberAndRange { LevelNumber = number, Range = paragraph.Range };
                }
                paragraph = paragraph.Previous();
            }
            return new ParagraphNumberAndRange { LevelNumber = string.Empty };
        }
    }
}
