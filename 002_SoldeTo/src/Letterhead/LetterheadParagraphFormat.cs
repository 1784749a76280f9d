using Microsoft.Office.Interop.Word;

namespace SoldeTo.Letterhead
{
    /// <summary>
    /// A header paragraph's format, kept while letterhead XML is inserted into it and restored after.
    /// </summary>
    public class LetterheadParagraphFormat
    {
        public WdParagraphAlignment Aligment { get; set; }
        public float FirstLineIndent { get; set; }
        public float LeftIndent { get; set; }
        public float RightIndent { get; set; }
        public float SpaceBefore { get; set; }
        public float SpaceAfter { get; set; }
        public TabStops TabStops { get; set; }
    }
}
