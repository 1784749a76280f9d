using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.Util;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows
{
    public partial class CreateDocumentFromSelectionDialog
    {
        /// <summary>
        /// Creates a document of the type from the selection of the active document: a blank
        /// document takes the selection as its whole content; a template the user picks takes it
        /// where the new document's cursor stands. Nothing happens when no template is picked.
        /// </summary>
        private void CreateDocumentFromSelection(TemplateType templateType)
        {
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
                bodyRange = ThisAddIn.Instance.Application.Selection.Range;
            }
            CreateDocumentFromSelectedRange(bodyRange, selectedFormattedText, document);
        }
    }
}
