// Stands in for Word's Application and Window (Microsoft.Office.Interop.Word): the open documents, the
// active one, its window, the clipboard, and the COM add-ins registered for Word.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public partial class Application
    {
        private readonly Dictionary<Document, Window> windows = new Dictionary<Document, Window>();
        internal int DocumentCounter;
        internal Snapshot Clipboard;
        internal Range SelectedRange;

        public Application() { Documents = new Documents(this); COMAddIns = new COMAddIns(); }

        public Documents Documents { get; }
        public Document ActiveDocument { get; private set; }
        public Window ActiveWindow => ActiveDocument == null ? null : WindowOf(ActiveDocument);
        public bool ScreenUpdating { get; set; } = true;
        public COMAddIns COMAddIns { get; }

        internal Window WindowOf(Document doc)
        {
            if (!windows.TryGetValue(doc, out var w)) windows[doc] = w = new Window(doc);
            return w;
        }

        internal void Activate(Document doc) { ActiveDocument = doc; OnWindowActivate(doc); }
    }

    public partial class Window
    {
        internal Window(Document document) { Document = document; }
        public Document Document { get; }
        /// <summary>The range last scrolled into view.</summary>
        public Range VisibleRange { get; private set; }
        public void ScrollIntoView(object obj, object Start = null) => VisibleRange = (obj as Range)?.Duplicate;
    }
}
