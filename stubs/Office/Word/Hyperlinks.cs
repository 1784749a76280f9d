// Stands in for Word's Hyperlinks and Hyperlink (Microsoft.Office.Interop.Word): links held by the
// document over live stretches of its text. An address starting with "#" points at a bookmark of the same
// document (its SubAddress).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Hyperlinks : IEnumerable
    {
        private readonly Document document;
        internal Hyperlinks(Document document) { this.document = document; }

        /// <summary>Links whose text was deleted are gone.</summary>
        private List<Hyperlink> Items => document.HyperlinkList.Where(h => h.Span.End > h.Span.Start).OrderBy(h => h.Span.Start).ToList();
        public int Count => Items.Count;
        public Hyperlink this[object Index] => Items[System.Convert.ToInt32(Index) - 1];

        public Hyperlink Add(object Anchor, object Address = null, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null, object Target = null)
        {
            // Target is ignored and Anchor must be a Range in this stub, unlike Word, which also
            // takes a Shape as the anchor and loads the link into the named Target frame or
            // window.
            var r = (Range)Anchor;
            string address = Opt.Get(Address, ""), sub = Opt.Get(SubAddress, "");
            if (address.StartsWith("#")) { sub = address.Substring(1); address = ""; }
            if (Opt.Given(TextToDisplay)) r.Text = (string)TextToDisplay;
            else if (r.Start == r.End) r.Text = address + (sub.Length > 0 ? "#" + sub : "");
            var link = new Hyperlink(r) { Address = address, SubAddress = sub, ScreenTip = Opt.Get(ScreenTip, "") };
            document.HyperlinkList.Add(link);
            return link;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Hyperlink
    {
        internal readonly Span Span;
        internal Hyperlink(Range r) { Span = new Span(r.Story, r.Start, r.End, true); }

        public string Address { get; set; }
        public string SubAddress { get; set; }
        public string ScreenTip { get; set; }
        public Range Range => new Range(Span.Story, Span.Start, Span.End);
        public string TextToDisplay { get => Range.Text; set => Range.Text = value; }
        public void Delete() => Span.Story.Doc.HyperlinkList.Remove(this);
    }
}
