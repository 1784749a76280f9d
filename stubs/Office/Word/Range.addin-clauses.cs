// Stands in for Word's Range.InsertXML (Microsoft.Office.Interop.Word): the content controls (w:sdt)
// of the inserted WordprocessingML, with their title (alias) and tag, around their text.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class Range
    {
        /// <summary>Wraps the text of each w:sdt of body, inserted as paragraphs at start, in a content control.</summary>
        internal void AddContentControlsOf(XElement body, int start)
        {
            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            // The offset of each piece of text, counted as InsertXML joins the paragraphs.
            var offsets = new Dictionary<XElement, int>();
            int at = start;
            foreach (XElement p in body.Descendants(w + "p"))
            {
                foreach (XElement e in p.Descendants().Where(e => e.Name == w + "t" || e.Name == w + "tab" || e.Name == w + "br"))
                {
                    offsets[e] = at;
                    at += e.Name == w + "t" ? e.Value.Length : 1;
                }
                at++;
            }
            var controls = body.Descendants(w + "sdt").Select(sdt => new { sdt, texts = sdt.Descendants().Where(offsets.ContainsKey).ToList() })
                .Where(c => c.texts.Count > 0).ToList();
            // From the last, so the marks of one control do not move the text of those before it.
            foreach (var c in controls.OrderByDescending(c => offsets[c.texts[0]]))
            {
                XElement last = c.texts.Last();
                var cc = ContentControls.Add(WdContentControlType.wdContentControlRichText,
                    new Range(Story, offsets[c.texts[0]], offsets[last] + (last.Name == w + "t" ? last.Value.Length : 1)));
                XElement pr = c.sdt.Element(w + "sdtPr");
                cc.Title = (string)pr?.Element(w + "alias")?.Attribute(w + "val");
                cc.Tag = (string)pr?.Element(w + "tag")?.Attribute(w + "val");
            }
        }
    }
}
