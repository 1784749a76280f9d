using SoldeTo.Common;
using SoldeTo.Util;
using Microsoft.Office.Interop.Word;
using System;
using System.Windows;

namespace SoldeTo.Windows
{
    public partial class CreateDocumentFromSelectionDialog : VelvirenWindow
    {
        private const string PASTE_UNFORMATTED = "PasteUnformatted";

        private const string SAVE_DOCUMENT = "SaveDocument";

        private const string CREATE_DOCUMENT_FROM_SELECTION_PASTE_UNFORMATTED = "CreateDocumentFromSelectionPasteUnformatted";

        private const string CREATE_DOCUMENT_FROM_SELECTION_SAVE_DOCUMENT = "CreateDocumentFromSelectionSaveDocument";

        public CreateDocumentFromSelectionDialog()
        {
            InitializeComponent();
            // Checkbox states are restored from these keys. They are saved only on OK, so Cancel
            // keeps the earlier values.
            checkBoxPasteUnformatted.IsChecked = CheckboxStatePreserver.LoadValue(CREATE_DOCUMENT_FROM_SELECTION_PASTE_UNFORMATTED, PASTE_UNFORMATTED);
            checkBoxSaveDocument.IsChecked = CheckboxStatePreserver.LoadValue(CREATE_DOCUMENT_FROM_SELECTION_SAVE_DOCUMENT, SAVE_DOCUMENT);
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // The dialog closes first, but its checkbox values are still read afterwards. All
            // radio buttons share one group, so at most one branch runs.
            Close();
            if (BlankDocument.IsChecked == true)
            {
                CreateDocumentFromSelection(TemplateType.BlankDocument);
            }
            if (Letter.IsChecked == true)
            {
                CreateDocumentFromSelection(TemplateType.Letter);
            }
            if (Memo.IsChecked == true)
            {
                CreateDocumentFromSelection(TemplateType.Memo);
            }
            if (Other.IsChecked == true)
            {
                // The "Other" button stands for the letterhead template.
                CreateDocumentFromSelection(TemplateType.IW_Letterhead);
            }

            CheckboxStatePreserver.SaveValue(CREATE_DOCUMENT_FROM_SELECTION_PASTE_UNFORMATTED, PASTE_UNFORMATTED, checkBoxPasteUnformatted.IsChecked == true);
            CheckboxStatePreserver.SaveValue(CREATE_DOCUMENT_FROM_SELECTION_SAVE_DOCUMENT, SAVE_DOCUMENT, checkBoxSaveDocument.IsChecked == true);
        }

        void CreateDocumentFromSelectedRange(Range bodyRange, Range selectedFormattedText, Document document)
        {
            if (checkBoxPasteUnformatted.IsChecked == true)
            {
                string clipboardContent = string.Empty;

                // An unformatted paste goes through the clipboard. Any text already on it is saved
                // and put back afterwards. Otherwise the clipboard is cleared, so non-text content
                // is lost.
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
                    // If any step fails, the selection's plain text is assigned directly instead.
                    bodyRange.Text = selectedFormattedText.Text;
                    Logger.LogException(ex);
                }
            }
            else
            {
                bodyRange.FormattedText = selectedFormattedText;
            }

            EnsureRangeHasSameHeaderFooter(bodyRange);

            if (checkBoxSaveDocument.IsChecked == true)
            {
                SoldeTo.Common.General.DocumentUtils.DoSave(document);
            }
        }

        /// <summary>
        /// When the content spans several sections, each earlier section gets the last section's
        /// headers and footers. For example, with sections 1 to 3, sections 1 and 2 copy from
        /// section 3.
        /// </summary>
        private void EnsureRangeHasSameHeaderFooter(Range range)
        {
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
