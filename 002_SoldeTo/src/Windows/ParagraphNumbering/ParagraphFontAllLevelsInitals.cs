/*
 * Plain data holder for a set of paragraph font settings, each nullable so any of them can be left
 * without a value.
 */
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.ParagraphNumbering
{
    public class ParagraphFontAllLevelsInitals
    {
        public bool? CbIsSmallCaps { get; set; }
        public bool? CbIsBold { get; set; }
        public bool? CbIsAllCaps { get; set; }
        public bool? CbIsItalic { get; set; }
        public string FontToUse { get; set; }
        public float? SizeToUse { get; set; }
        public string Color { get; set; }
        /// <summary>
        /// Typed with Word's own underline enumeration, so it holds Word underline styles.
        /// </summary>
        public WdUnderline? UnderlineType { get; set; }
    }
}
