/*
 * Writes a numbered caption after the current selection: an optional label with a non-breaking
 * space, an optional opening quote, a SEQ field for the chosen identifier and number format, and
 * an optional closing quote. The whole run is then made bold, underlined or italic as asked. One
 * Range is walked forward, collapsing to its end after each piece. Its start after the label and
 * its end after the closing quote bound the formatting. UpdateAllSeqFields refreshes every SEQ
 * field in a document's Fields collection, and GetFormatText turns the format choice into the
 * field's \* switch value.
 */
using Microsoft.Office.Interop.Word;
using System.Linq;

namespace SoldeTo.Windows {
    /// <summary>
    /// What the sequential numbering dialog's OK does, the dialog's choices as arguments.
    /// </summary>
    public static class SequentialNumbering {

        private const string NON_BREAKING_SPACE = "\u00A0";

        /// <summary>
        /// The label, quotes and SEQ field put after the selection, formatted as chosen. heading
        /// and identifier are the heading choice as shown and as the field names it.
        /// </summary>
        public static void InsertSequentialNumber(Document document, string heading, string identifier, SequentialNumberFormat format, bool useQuotationMarks, bool restartAt1, bool bold, bool underline, bool italic) {
            // A Range taken from the selection, so moving it does not move what the user sees
            // until Select is called below.
            var selection = ThisAddIn.Instance.Application.ActiveWindow.Selection.Range;
            // The AutoFormat quote option picks the marks: curly quotes when it is on, straight
            // quotes when it is off.
            var autoFormatQuotes = ThisAddIn.Instance.Application.Options.AutoFormatAsYouTypeReplaceQuotes;
            // Collapsing first means the caption is inserted after the selected text and never
            // replaces it.
            selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            var selectedHeading = heading;
            if (!string.IsNullOrWhiteSpace(selectedHeading)) {
                // Setting Text on the collapsed range inserts the label, and the range then covers
                // it, so the start read next is where the label begins, or the insertion point
                // when there is no label.
                selection.Text = selectedHeading + NON_BREAKING_SPACE;
            }
            var selectionStart = selection.Start;

            selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            if (useQuotationMarks && autoFormatQuotes != false) {
                selection.Text = "“";
                selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            } else if (useQuotationMarks) {
                selection.Text = "\"";
                selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            }
            selectedHeading = identifier;
            // A SEQ identifier with a space would split into two words in the field code, so it is
            // quoted.
            if (selectedHeading.Contains(' ') || selectedHeading.Contains(NON_BREAKING_SPACE)) {
                selectedHeading = "\"" + selectedHeading + "\"";
            }
            // Example: identifier "Schedule", restart on, AlphaUpper gives the code "schedule \r 1
            // \* ALPHABETIC". The returned range is the field's code, so the steps below work
            // relative to it.
            selection = document.Fields.Add(selection, WdFieldType.wdFieldSequence, selectedHeading.ToLower() + (restartAt1 ? " \\r 1" : "") + " \\* " + GetFormatText(format)).Code;
            selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            // Steps past the field code so the closing quote is written after the field instead of
            // into its code.
            selection.Move(WdUnits.wdCharacter, 1);
            if (useQuotationMarks && autoFormatQuotes != false) {
                selection.Text = "”";
                selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            } else if (useQuotationMarks) {
                selection.Text = "\"";
                selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            }
            selection.Select();
            var selectionEnd = selection.End;

            ((Document)document).Range(selectionStart, selectionEnd).Font.Bold = bold ? -1 : 0;
            ((Document)document).Range(selectionStart, selectionEnd).Font.Underline = underline ? WdUnderline.wdUnderlineSingle : WdUnderline.wdUnderlineNone;
            ((Document)document).Range(selectionStart, selectionEnd).Font.Italic = italic ? -1 : 0;
        }

        public static void UpdateAllSeqFields(Document document) {
            foreach (var field in document.Fields.Cast<Field>().Where(x => x.Type == WdFieldType.wdFieldSequence)) {
                field.Update();
            }
        }

        /// <summary>
        /// Unknown values fall back to Arabic, the same as Numeric.
        /// </summary>
        private static string GetFormatText(SequentialNumberFormat selectedValue) {
            switch (selectedValue) {
                case SequentialNumberFormat.Numeric:
                    return "Arabic";
                case SequentialNumberFormat.AlphaUpper:
                    return "ALPHABETIC";
                case SequentialNumberFormat.AlphaLower:
                    return "alphabetic";
                case SequentialNumberFormat.RomanUpper:
                    return "ROMAN";
                case SequentialNumberFormat.RomanLower:
                    return "roman";
                default:
                    return "Arabic";
            }
        }
    }
}
