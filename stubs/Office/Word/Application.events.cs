// Stands in for Word's application events (Microsoft.Office.Interop.Word ApplicationEvents4): a new
// document, a window brought to the front, a selection moved, a document about to be saved.
namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);
    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);
    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);

    public partial class Application
    {
        public event ApplicationEvents4_NewDocumentEventHandler NewDocument;
        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;
        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        internal void OnNewDocument(Document doc) => NewDocument?.Invoke(doc);
        internal void OnWindowActivate(Document doc) => WindowActivate?.Invoke(doc, WindowOf(doc));
        internal void OnWindowSelectionChange() => WindowSelectionChange?.Invoke(Selection);

        /// <summary>False when a handler cancelled the save.</summary>
        internal bool OnDocumentBeforeSave(Document doc)
        {
            bool saveAsUI = false, cancel = false;
            DocumentBeforeSave?.Invoke(doc, ref saveAsUI, ref cancel);
            return !cancel;
        }
    }
}
