/*
 * Copies the active selection into a new document, either blank or built from a chosen template.
 * The new document gets the text either as plain text through the clipboard or as formatted text.
 * Any sections the inserted range spans take the headers and footers of its last section, and the
 * document can then be saved.
 */
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.Models;
using System;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// Creates a document of the type from the selection of the active document: a blank
        /// document takes the selection as its whole content; a template the user picks takes it
        /// where the new document's cursor stands; pasted as plain text or with its formatting, and
        /// saved at once when asked. Nothing happens when no template is picked.
        /// </summary>
        public static void CreateDocumentFromSelection(TemplateType templateType, bool pasteUnformatted, bool saveDocument)
        {
            // Captured before any new document is added or activated, because Selection then
            // belongs to the new document's window.
            Range selectedFormattedText = ThisAddIn.Instance.Application.Selection.Range.FormattedText;
            Document document;
            Range bodyRange;
            if (templateType == TemplateType.BlankDocument)
            {
                document = ThisAddIn.Instance.Application.Documents.Add();
                bodyRange = document.Content;
            }
            else
            {
                TemplateListModel templateModel = Utils.PresentTemplateToChooseFrom(templateType);
                if (templateModel == null)
                    return;
                document = Utils.DownloadAndGetTemplate(templateModel, false, false, null, false).Document;
                document.Activate();
                // After Activate this is the template document's own selection, so the text goes
                // in at its cursor.
                bodyRange = ThisAddIn.Instance.Application.Selection.Range;
            }
            CreateDocumentFromSelectedRange(bodyRange, selectedFormattedText, document, pasteUnformatted, saveDocument);
        }

        private static void CreateDocumentFromSelectedRange(Range bodyRange, Range selectedFormattedText, Document document, bool pasteUnformatted, bool saveDocument)
        {
            if (pasteUnformatted)
            {
                // Only text content of the clipboard is kept and put back after the paste; when
                // there was none, the clipboard is cleared instead.
                string clipboardContent = string.Empty;

                try
                {
                    if (System.Windows.Forms.Clipboard.ContainsText())
                    {
                        clipboardContent = System.Windows.Forms.Clipboard.GetText();
                    }

                    selectedFormattedText.Copy();
                    bodyRange.PasteSpecial(Type.Missing, Type.Missing, Type.Missing, Type.Missing, WdPasteDataType.wdPasteText, Type.Missing, Type.Missing);

                    if (!string.IsNullOrEmpty(clipboardContent))
                    {
                        System.Windows.Forms.Clipboard.SetText(clipboardContent);
                    }
                    else
                    {
                        System.Windows.Forms.Clipboard.Clear();
                    }

                }
                catch (Exception ex)
                {
                    // If the clipboard route fails, the plain text is assigned directly, so the
                    // paste still happens.
                    bodyRange.Text = selectedFormattedText.Text;
                    Logger.LogException(ex);
                }
            }
            else
            {
                bodyRange.FormattedText = selectedFormattedText;
            }

            EnsureRangeHasSameHeaderFooter(bodyRange);

            if (saveDocument)
            {
                SoldeTo.Common.General.DocumentUtils.DoSave(document);
            }
        }

        private static void EnsureRangeHasSameHeaderFooter(Range range)
        {
            // Section indexes spanned by the range; when it covers sections 2 to 4, for instance,
            // sections 2 and 3 copy their headers and footers from section 4.
            int first = range.Sections.First.Index;
            int last = range.Sections.Last.Index;

            if (last > first)
            {
                Section lastSection = range.Document.Sections[last];
                for (int i = first; i < last; i++)
                {
                    Section currentSection = range.Document.Sections[i];
                    Utils.CopyHeadersAndFooters(lastSection, currentSection);
                }
            }
        }
    }
}
