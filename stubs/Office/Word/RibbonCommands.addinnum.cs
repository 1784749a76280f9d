// Stands in for the parts of Word's object model (Microsoft.Office.Interop.Word) that the ribbon's
// commands call: printing (PrintOut keeps each job, with the printer and the printed text, in
// Application.PrintJobs), the active printer, the Normal template and customization context, the
// application's command bars (built-in controls run what the host registers in BuiltInCommands), the
// bookmarks view setting, clearing the undo list, a date control's calendar, and the selection's
// text, style and collapse by reference.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdPrintOutRange { wdPrintAllDocument = 0, wdPrintSelection = 1, wdPrintCurrentPage = 2, wdPrintFromTo = 3, wdPrintRangeOfPages = 4 }
    public enum WdCalendarType { wdCalendarWestern = 0, wdCalendarArabic = 1, wdCalendarHebrew = 2 }

    public partial interface _Document
    {
        void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From, ref object To,
            ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile, ref object Collate,
            ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight);
    }

    /// <summary>A job sent to a printer: the printer, the document and the text printed.</summary>
    public class PrintJob
    {
        public string Printer { get; internal set; }
        public string Document { get; internal set; }
        public string Text { get; internal set; }
    }

    public partial class Document : _Document
    {
        /// <summary>The whole text, or (wdPrintCurrentPage) the page holding the selection, pages ending at page and section breaks.</summary>
        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From, ref object To,
            ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile, ref object Collate,
            ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            string text = Content.Text;
            if (Opt.Get(Range, WdPrintOutRange.wdPrintAllDocument) == WdPrintOutRange.wdPrintCurrentPage)
            {
                int at = Application.Selection?.Start ?? 0, start = 0;
                string[] pages = text.Split('\f');
                text = pages.First(p => (start += p.Length + 1) > at);
            }
            Application.PrintJobs.Add(new PrintJob { Printer = Application.ActivePrinter, Document = Name, Text = text });
        }

        /// <summary>Forgets the edits recorded for undo.</summary>
        public void UndoClear() => undoList.Clear();
    }

    public partial class Application
    {
        public List<PrintJob> PrintJobs { get; } = new List<PrintJob>();
        public string ActivePrinter { get; set; } = "";
        public object CustomizationContext { get; set; }
        private Template normalTemplate;
        public Template NormalTemplate => normalTemplate ?? (normalTemplate = new Template("Normal.dotm"));

        /// <summary>What the host does for a built-in control id run from a command bar.</summary>
        public Dictionary<int, Action> BuiltInCommands { get; } = new Dictionary<int, Action>();
        private CommandBars commandBars;
        public CommandBars CommandBars => commandBars ?? (commandBars = new CommandBars(id => { if (BuiltInCommands.TryGetValue(id, out Action command)) command(); }));
    }

    public class Template
    {
        internal Template(string name) { Name = name; }
        public string Name { get; }
        public bool Saved { get; set; } = true;
    }

    public partial class View
    {
        public bool ShowBookmarks { get; set; }
    }

    public partial class ContentControl
    {
        public WdCalendarType DateCalendarType { get => (WdCalendarType)(Get("DateCalendarType") ?? WdCalendarType.wdCalendarWestern); set => Set("DateCalendarType", value); }
    }

    public partial class Selection
    {
        public void InsertAfter(string Text) { var range = Range; range.InsertAfter(Text); range.Select(); }
        public void set_Style(ref object Style) { var range = Range; range.set_Style(ref Style); }
        public void Collapse(ref object Direction) => Collapse(Direction);
    }
}
