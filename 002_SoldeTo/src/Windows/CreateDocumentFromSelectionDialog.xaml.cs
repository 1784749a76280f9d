/*
 * Lets the user pick a template for a new document built from the current selection, plus two
 * options whose checkbox states persist between openings. The constructor restores both checkboxes
 * from stored values. OK closes the dialog, runs CreateDocumentFromSelection for the chosen
 * template and then stores both checkbox states. Cancel closes without storing anything.
 */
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
            checkBoxPasteUnformatted.IsChecked = CheckboxStatePreserver.LoadValue(CREATE_DOCUMENT_FROM_SELECTION_PASTE_UNFORMATTED, PASTE_UNFORMATTED);
            checkBoxSaveDocument.IsChecked = CheckboxStatePreserver.LoadValue(CREATE_DOCUMENT_FROM_SELECTION_SAVE_DOCUMENT, SAVE_DOCUMENT);
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // The dialog closes before any document is created. Each option is tested in turn, so
            // two checked options would start two creations; the option named Other maps to
            // TemplateType.IW_Letterhead.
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
                CreateDocumentFromSelection(TemplateType.IW_Letterhead);
            }

            // Runs only after the creation calls return; a null (indeterminate) checkbox is stored
            // as false.
            CheckboxStatePreserver.SaveValue(CREATE_DOCUMENT_FROM_SELECTION_PASTE_UNFORMATTED, PASTE_UNFORMATTED, checkBoxPasteUnformatted.IsChecked == true);
            CheckboxStatePreserver.SaveValue(CREATE_DOCUMENT_FROM_SELECTION_SAVE_DOCUMENT, SAVE_DOCUMENT, checkBoxSaveDocument.IsChecked == true);
        }
    }
}
