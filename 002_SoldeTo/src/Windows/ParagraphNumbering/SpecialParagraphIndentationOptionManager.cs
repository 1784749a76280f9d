/*
 * Holds one shared list of the three special indentation choices, each pairing a translated label
 * with its SpecialParagraphIndentation value, and finds the entry for a given value. The private
 * constructor builds the list once. Rebuild replaces the list with freshly translated labels and
 * returns the same instance so a call can be chained.
 */
namespace SoldeTo.Windows.ParagraphNumbering
{
    using SoldeTo.Common.Language;
    using SoldeTo.Windows.ParagraphNumbering.Model;
    using System.Collections.Generic;
    using System.Linq;

    internal class SpecialParagraphIndentationOptionManager
    {
        public static SpecialParagraphIndentationOptionManager Instance { get; } = new SpecialParagraphIndentationOptionManager();

        public List<SpecialParagraphIndentationOption> SpecialParagraphIndentationOptions { get; set; }

        public SpecialParagraphIndentationOptionManager Rebuild()
        {
            SpecialParagraphIndentationOptions =
                new List<SpecialParagraphIndentationOption>() {
                    new SpecialParagraphIndentationOption(LanguageManager.GetTranslation(350, "(none)"), SpecialParagraphIndentation.NONE),
                    new SpecialParagraphIndentationOption(LanguageManager.GetTranslation(609, "First Line"), SpecialParagraphIndentation.FIRST_LINE),
                    new SpecialParagraphIndentationOption(LanguageManager.GetTranslation(610, "Hanging"), SpecialParagraphIndentation.HANGING)
                };

            return this;
        }

        private SpecialParagraphIndentationOptionManager()
        {
            Rebuild();
        }

        public SpecialParagraphIndentationOption GetSpecialParagraphIndentationInstance(SpecialParagraphIndentation specialParagraphIdentation)
        {
            // First throws InvalidOperationException when no entry matches. Because Rebuild swaps
            // in new objects, an entry fetched before a Rebuild is not reference-equal to the one
            // returned afterwards.
            return SpecialParagraphIndentationOptions.First(it => it.Value == specialParagraphIdentation);
        }
    }
}
