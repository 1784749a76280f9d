/*
 * Creates a document from the selection for the given template type, passing the dialog's
 * unformatted-paste and save check boxes as flags.
 */
using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.Util;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows
{
    public partial class CreateDocumentFromSelectionDialog
    {
        private void CreateDocumentFromSelection(TemplateType templateType)
            => Utils.CreateDocumentFromSelection(templateType, checkBoxPasteUnformatted.IsChecked == true, checkBoxSaveDocument.IsChecked == true);
    }
}
