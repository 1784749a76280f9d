// Stands in for Word's Application, Window, Windows and View (Microsoft.Office.Interop.Word): the open
// documents, the active one, its window (its place on the screen, as the host sets it, and its view
// settings), the clipboard, the COM add-ins registered for Word and the application events (a new
// document, a window brought to the front, a selection moved). Run runs a macro by name: Word's macros
// live in templates; here a host registers each macro it provides under its name. Also the undo record
// that groups edits under one label, the names of the fonts installed on this machine, printing (each job
// kept in PrintJobs) and the active printer, the Normal template, the command bars (built-in controls run
// what the host registers in BuiltInCommands), the organizer's copy of a style from one open document to
// another, and inch/point conversion.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdOrganizerObject { wdOrganizerObjectStyles = 0, wdOrganizerObjectAutoText = 1, wdOrganizerObjectCommandBars = 2, wdOrganizerObjectProjectItems = 3 }
    public enum WdViewType { wdNormalView = 1, wdOutlineView = 2, wdPrintView = 3, wdPrintPreview = 4, wdMasterView = 5, wdWebView = 6, wdReadingView = 7 }

    public class Application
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

        public Microsoft.Office.Core.LanguageSettings LanguageSettings { get; } = new Microsoft.Office.Core.LanguageSettings();

        public Selection Selection => ActiveDocument == null ? null : new Selection(this);

        private UndoRecord undoRecord;
        public UndoRecord UndoRecord => undoRecord ?? (undoRecord = new UndoRecord());
        public string Build => "16.0.0";
        public Windows Windows => new Windows(Documents.Items.Select(WindowOf).ToList());
        public void Activate() { }

        public event ApplicationEvents4_NewDocumentEventHandler NewDocument;
        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;

        internal void OnNewDocument(Document doc) => NewDocument?.Invoke(doc);
        internal void OnWindowActivate(Document doc) => WindowActivate?.Invoke(doc, WindowOf(doc));
        internal void OnWindowSelectionChange() => WindowSelectionChange?.Invoke(Selection);

        /// <summary>The macros the host provides, by name (case does not matter).</summary>
        public Dictionary<string, Func<object[], object>> Macros { get; } = new Dictionary<string, Func<object[], object>>(StringComparer.OrdinalIgnoreCase);

        public dynamic Run(string MacroName, params object[] Args)
        {
            if (MacroName == null || !Macros.TryGetValue(MacroName, out var macro))
                throw new COMException("Unable to run the specified macro.", unchecked((int)0x800A1066));
            return macro(Args);
        }

        public FontNames FontNames => new FontNames();

        /// <summary>Redraws the screen; nothing is drawn here.</summary>
        public void ScreenRefresh() { }

        private Options options;
        public Options Options => options ?? (options = new Options());

        /// <summary>72 points to the inch.</summary>
        public float PointsToInches(float Points) => Points / 72f;
        public float InchesToPoints(float Inches) => Inches * 72f;

        /// <summary>
        /// Copies the named style of the open document Source into the open document Destination
        /// (both by full name), over a style of that name there; only styles are copied here.
        /// </summary>
        public void OrganizerCopy(string Source, string Destination, string Name, WdOrganizerObject Object)
        {
            if (Object != WdOrganizerObject.wdOrganizerObjectStyles) return;
            var from = Documents[Source].Styles.Find(Name);
            if (from == null) return;
            var styles = Documents[Destination].Styles;
            var to = styles.Find(Name) ?? styles.Add(Name, from.Type);
            to.CopyFrom(from);
        }

        public List<PrintJob> PrintJobs { get; } = new List<PrintJob>();
        public string ActivePrinter { get; set; } = "";
        public object CustomizationContext { get; set; }
        private Template normalTemplate;
        public Template NormalTemplate => normalTemplate ?? (normalTemplate = new Template("Normal.dotm"));

        /// <summary>What the host does for a built-in control id run from a command bar.</summary>
        public Dictionary<int, Action> BuiltInCommands { get; } = new Dictionary<int, Action>();
        private CommandBars commandBars;
        public CommandBars CommandBars => commandBars ?? (commandBars = new CommandBars(id => { if (BuiltInCommands.TryGetValue(id, out Action command)) command(); }));

        internal Dictionary<string, object> CopiedFormat;
        public Dialogs Dialogs => new Dialogs(this);
    }

    public class Window
    {
        internal Window(Document document) { Document = document; }
        public Document Document { get; }
        /// <summary>The range last scrolled into view.</summary>
        public Range VisibleRange { get; private set; }
        public void ScrollIntoView(object obj, object Start = null) => VisibleRange = (obj as Range)?.Duplicate;

        /// <summary>A made-up window handle, the same for the window's lifetime.</summary>
        public int Hwnd => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        private View view;
        public View View => view ?? (view = new View());
        /// <summary>No window takes the keyboard here; the call does nothing.</summary>
        public void SetFocus() { }

        public Selection Selection => Document.Application.Selection;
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

    public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);
    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);

    public class FontNames : IEnumerable
    {
        private readonly List<string> names;

        public FontNames()
        {
            using (var fonts = new InstalledFontCollection())
                names = fonts.Families.Select(f => f.Name).ToList();
        }

        public int Count => names.Count;
        public string this[int Index] => names[Index - 1];
        public IEnumerator GetEnumerator() => names.GetEnumerator();
    }

    public class View
    {
        /// <summary>Documents open in print layout.</summary>
        public WdViewType Type { get; set; } = WdViewType.wdPrintView;

        public bool ShowHiddenText { get; set; }

        public bool ShowAll { get; set; }

        public bool ShowBookmarks { get; set; }
    }

    public class Options
    {
        public bool AutoFormatAsYouTypeReplaceQuotes { get; set; } = true;
    }

    /// <summary>A job sent to a printer: the printer, the document and the text printed.</summary>
    public class PrintJob
    {
        public string Printer { get; internal set; }
        public string Document { get; internal set; }
        public string Text { get; internal set; }
    }

    public class Template
    {
        internal Template(string name) { Name = name; }
        public string Name { get; }
        public bool Saved { get; set; } = true;
    }
}
