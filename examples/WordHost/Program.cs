// Does Word's part for the add-in: opens a document in the Word stand-in, loads the add-in the way
// the add-in runtime does, reads its ribbon XML, calls the callbacks the XML names for one control
// (as Word does by name), and prints the document afterwards.
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo;

namespace WordHost
{
    internal static class Program
    {
        /// <summary>
        /// Plays the control object Word passes to callbacks; Tag is copied from the element's tag
        /// attribute and is null when the attribute is absent.
        /// </summary>
        private class RibbonControl : IRibbonControl
        {
            public string Id { get; set; }
            public object Context { get; set; }
            public string Tag { get; set; }
        }

        /// <summary>
        /// Counts invalidation requests instead of redrawing, so callbacks that ask for a refresh
        /// can run without a real ribbon.
        /// </summary>
        private class RibbonUI : IRibbonUI
        {
            public int Invalidations;
            public void Invalidate() => Invalidations++;
            public void InvalidateControl(string ControlID) => Invalidations++;
        }

        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: WordHost <control id> [document text]");
                return 2;
            }
            var word = new Application();
            Document document = word.Documents.Add();
            // Word separates paragraphs with \r, so the default text makes two paragraphs.
            document.Content.Text = args.Length > 1 ? args[1] : "Memorandum\rThe parties agree as follows.";

            ThisAddIn addIn = ThisAddIn.Load(word);
            Ribbon ribbon = addIn.Ribbon;
            XDocument xml = XDocument.Parse(ribbon.GetCustomUI("Microsoft.Word.Document"));
            var ui = new RibbonUI();
            // onLoad runs first, so the ribbon holds this IRibbonUI before any control callback; a
            // root without an onLoad attribute throws here on .Value.
            Invoke(ribbon, xml.Root.Attribute("onLoad").Value, ui);
            // Every element with an id counts as a control, tabs and groups included.
            var controls = xml.Descendants().Where(e => e.Attribute("id") != null).ToList();
            Console.WriteLine("Add-in started: {0}; ribbon XML with {1} controls", addIn.startupCompleted, controls.Count);

            XElement element = controls.FirstOrDefault(e => e.Attribute("id").Value == args[0]);
            if (element == null)
            {
                Console.WriteLine("No control '{0}' in the ribbon.", args[0]);
                return 1;
            }
            var control = new RibbonControl { Id = args[0], Context = word.ActiveWindow, Tag = (string)element.Attribute("tag") };
            Console.WriteLine("{0} <{1}>", control.Id, element.Name.LocalName);
            // Only attributes whose names start with get or on are treated as callbacks, in
            // document order, so getLabel and onAction both run while id and tag are skipped.
            foreach (XAttribute callback in element.Attributes().Where(a => a.Name.LocalName.StartsWith("get") || a.Name.LocalName.StartsWith("on")))
            {
                object result = Invoke(ribbon, callback.Value, control);
                // A void on-callback returns null and shows "(done)"; a get-callback that returns
                // null shows "null".
                Console.WriteLine("  {0} ({1}): {2}", callback.Name.LocalName, callback.Value, result ?? (callback.Name.LocalName.StartsWith("on") ? "(done)" : "null"));
            }
            // Unloading comes before the printout, so the output shows the document as the add-in
            // left it.
            addIn.Unload();

            Console.WriteLine("Document '{0}':", document.Name);
            foreach (Paragraph paragraph in document.Paragraphs)
            {
                // get_Style returns object and is cast to Style for its local name; TrimEnd drops
                // the paragraph mark.
                Console.WriteLine("  [{0}] {1}", ((Style)paragraph.get_Style()).NameLocal, paragraph.Range.Text.TrimEnd('\r'));
            }
            foreach (Bookmark bookmark in document.Bookmarks)
            {
                Console.WriteLine("  bookmark {0}: {1}", bookmark.Name, bookmark.Range.Text);
            }
            foreach (PrintJob job in word.PrintJobs)
            {
                Console.WriteLine("  printed on '{0}': {1}", job.Printer, job.Text);
            }
            return 0;
        }

        /// <summary>Calls a callback by the name the ribbon XML gives, as Word does.</summary>
        private static object Invoke(Ribbon ribbon, string name, object argument)
        {
            // The parameter type follows the argument: an IRibbonUI selects the onLoad signature
            // and anything else selects IRibbonControl, so a callback with other parameters is not
            // found.
            var method = typeof(Ribbon).GetMethod(name, new[] { argument is IRibbonUI ? typeof(IRibbonUI) : typeof(IRibbonControl) });
            if (method == null)
            {
                // A missing callback yields this text as its result instead of throwing, so the
                // remaining callbacks still run.
                return "no such callback in the add-in";
            }
            return method.Invoke(ribbon, new[] { argument });
        }
    }
}
