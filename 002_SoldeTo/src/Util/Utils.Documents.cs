using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// A new document in Word based on the given template file (or Normal when none is given);
        /// it becomes the active document.
        /// </summary>
        public static Document AddNewDocument(string template, object newTemplate, WdNewDocumentType documentType, bool visible)
        {
            return Globals.ThisAddIn.Application.Documents.Add(template, newTemplate ?? false, documentType, visible);
        }
    }
}
