using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        private static readonly char[] END_PUNCTUATION = { '.', ',', ';', ':', ')', ']', '\t', ' ' };

        /// <summary>
        /// True when the range holds a cross-reference to an addendum (a link to an "Addenda…"
        /// bookmark).
        /// </summary>
        public static bool CheckIfRangeHasAddendaHyperlink(Range range)
        {
            return range != null && range.Document.Hyperlinks.Cast<Hyperlink>()
                .Any(h => h.Range.Start >= range.Start && h.Range.End <= range.End && (h.SubAddress ?? h.Address?.TrimStart('#'))?.StartsWith("Addenda") == true);
        }

        /// <summary>
        /// A paragraph number without the punctuation after it: "2.1." gives "2.1", "(a)" gives "(a".
        /// </summary>
        public static string TrimEndPunctuationMarks(string text)
        {
            return text?.TrimEnd(END_PUNCTUATION);
        }

        /// <summary>
        /// The text boxes of a header or footer that show a page number.
        /// </summary>
        public static List<Shape> GetPageNoTextboxes(HeaderFooter headerFooter)
        {
            return headerFooter.Shapes.Cast<Shape>()
                .Where(s => s.TextFrame.HasText != 0 && s.TextFrame.TextRange.Fields.Cast<Field>().Any(f => f.Type == WdFieldType.wdFieldPage || f.Type == WdFieldType.wdFieldNumPages))
                .ToList();
        }
    }
}
