// Stands in for more of Word's Application, Window and PageSetup (Microsoft.Office.Interop.Word): the
// windows of the open documents, the undo record that groups edits under one label, and how a section
// starts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class Application
    {
        private UndoRecord undoRecord;
        public UndoRecord UndoRecord => undoRecord ?? (undoRecord = new UndoRecord());
        public string Build => "16.0.0";
        public Windows Windows => new Windows(Documents.Items.Select(WindowOf).ToList());
        public void Activate() { }
    }

    public partial class Window
    {
        /// <summary>A made-up window handle, the same for the window's lifetime.</summary>
        public int Hwnd => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

    public class Windows : IEnumerable
    {
        private readonly List<Window> items;
        internal Windows(List<Window> items) { this.items = items; }
        public int Count => items.Count;
        public Window this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>Groups the edits made between start and end under one undo label; records nest.</summary>
    public class UndoRecord
    {
        private readonly Stack<string> names = new Stack<string>();
        public bool IsRecordingCustomRecord => names.Count > 0;
        public string CustomRecordName => names.Count > 0 ? names.Peek() : "";
        public int CustomRecordLevel => names.Count;
        public void StartCustomRecord(string Name = "") => names.Push(Name ?? "");
        public void EndCustomRecord() { if (names.Count > 0) names.Pop(); }
    }

    public partial class PageSetup
    {
        public WdSectionStart SectionStart { get; set; } = WdSectionStart.wdSectionNewPage;
    }
}
