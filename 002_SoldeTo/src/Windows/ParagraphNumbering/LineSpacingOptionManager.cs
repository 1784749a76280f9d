/*
 * Builds the list of Word line-spacing choices, each pairing a translated label with a
 * WdLineSpacing value, and maps a spacing value back to its list entry. The static constructor
 * creates the single instance, whose private constructor fills the list through Rebuild; calling
 * Rebuild again replaces the list and reads the translations anew.
 */
using System.Collections.Generic;
using System.Linq;
using SoldeTo.Common.Language;
using SoldeTo.Windows.ParagraphNumbering.Model;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.ParagraphNumbering
{
    class LineSpacingOptionManager
    {
        public static LineSpacingOptionManager Instance { get; }
        public List<LineSpacingOption> LineSpacingOptions { get; private set; }

        static LineSpacingOptionManager()
        {
            Instance = new LineSpacingOptionManager();
        }

        /// <summary>
        /// Returns this so a caller can rebuild and read LineSpacingOptions in one expression.
        /// </summary>
        public LineSpacingOptionManager Rebuild()
        {
            LineSpacingOptions = new List<LineSpacingOption>
            {
                new LineSpacingOption(LanguageManager.GetTranslation(354, "Single"), WdLineSpacing.wdLineSpaceSingle),
                new LineSpacingOption(LanguageManager.GetTranslation(614, "1.5 lines"), WdLineSpacing.wdLineSpace1pt5),
                new LineSpacingOption(LanguageManager.GetTranslation(355, "Double"), WdLineSpacing.wdLineSpaceDouble),
                new LineSpacingOption(LanguageManager.GetTranslation(615, "At least"), WdLineSpacing.wdLineSpaceAtLeast),
                new LineSpacingOption(LanguageManager.GetTranslation(616, "Exactly"), WdLineSpacing.wdLineSpaceExactly),
                new LineSpacingOption(LanguageManager.GetTranslation(617, "Multiple"), WdLineSpacing.wdLineSpaceMultiple)
            };

            return this;
        }

        private LineSpacingOptionManager()
        {
            Rebuild();
        }

        public LineSpacingOption GetLineSpacingOptionInstance(WdLineSpacing? lineSpacing)
        {
            // A null spacing yields null rather than an exception.
            if (!lineSpacing.HasValue) return null;
            
            // First throws InvalidOperationException when the value is not one of the six listed
            // entries.
            return LineSpacingOptions.First(it => it.Value == lineSpacing);
        }
    }
}
