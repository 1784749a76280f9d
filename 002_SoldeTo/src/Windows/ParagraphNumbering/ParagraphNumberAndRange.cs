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
}
