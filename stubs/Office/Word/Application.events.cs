// Stands in for Word's application events (Microsoft.Office.Interop.Word ApplicationEvents4): a new
// document, a window brought to the front, a selection moved.
namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);
    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);

    public partial class Application
    {
        public event ApplicationEvents4_NewDocumentEventHandler NewDocument;
        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;

        internal void OnNewDocument(Document doc) => NewDocument?.Invoke(doc);
        internal void OnWindowActivate(Document doc) => WindowActivate?.Invoke(doc, WindowOf(doc));
        internal void OnWindowSelectionChange() => WindowSelectionChange?.Invoke(Selection);
    }
}
