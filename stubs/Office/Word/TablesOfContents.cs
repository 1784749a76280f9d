// Stands in for Word's tables of contents (Microsoft.Office.Interop.Word.TablesOfContents/TableOfContents):
// a TOC field whose result is one paragraph per entry ("text<tab>page", styled "TOC n"), gathered from
// heading styles, outline levels, added styles and TC fields of the main text, and rebuilt by Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public class TablesOfContents : IEnumerable
    {
        private readonly Document doc;
        internal TablesOfContents(Document doc) { this.doc = doc; }

        private List<TableOfContents> Items => doc.TocList.Where(t => doc.FieldList.Contains(t.Field)).OrderBy(t => t.Field.Span.Start).ToList();
        public int Count => Items.Count;
        public TableOfContents this[int Index] => Items[Index - 1];

        public TableOfContents Add(Range Range, object UseHeadingStyles = null, object UpperHeadingLevel = null, object LowerHeadingLevel = null,
            object UseFields = null, object TableID = null, object RightAlignPageNumbers = null, object IncludePageNumbers = null,
            object AddedStyles = null, object UseHyperlinks = null, object HidePageNumbersInWeb = null, object UseOutlineLevels = null)
        {
            // TableID, RightAlignPageNumbers, IncludePageNumbers and HidePageNumbersInWeb are
            // never read, so no switch is written for them and each entry keeps its page number,
            // where in Word IncludePageNumbers set to false leaves the page numbers out.
            int upper = Opt.Get(UpperHeadingLevel, 1), lower = Opt.Get(LowerHeadingLevel, 9);
            var code = new List<string> { "TOC" };
            if (Opt.Get(UseHeadingStyles, true)) code.Add($"\\o \"{upper}-{lower}\"");
            if (Opt.Get(UseHyperlinks, false)) code.Add("\\h");
            if (Opt.Get(UseFields, false)) code.Add("\\f");
            if (Opt.Get(UseOutlineLevels, false)) code.Add("\\u");
            string added = Opt.Given(AddedStyles) ? AddedStyles.ToString() : "";
            if (added.Length > 0) code.Add($"\\t \"{added}\"");
            var field = new Field(doc, new Span(Range.Story, Range.Start, Range.Start), WdFieldType.wdFieldTOC, string.Join(" ", code) + " ");
            doc.FieldList.Add(field);
            var toc = new TableOfContents(doc, field);
            doc.TocList.Add(toc);
            toc.Update();
            return toc;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class TableOfContents
    {
        private readonly Document doc;
        internal readonly Field Field;
        internal TableOfContents(Document doc, Field field) { this.doc = doc; Field = field; }

        public Range Range => Field.Result;
        /// <summary>
        /// Only stored: Update never reads it and sets no tab stops on the entries, where in Word
        /// it sets the leader shown between each entry and its page number.
        /// </summary>
        public WdTabLeader TabLeader { get; set; } = WdTabLeader.wdTabLeaderDots;

        /// <summary>Rebuilds the entries from the field code's switches (\o, \u, \t, \f and \n for levels without page numbers).</summary>
        public void Update()
        {
            string code = Field.Code.Text;
            var o = Regex.Match(code, @"\\o ""(\d)-(\d)""");
            var n = Regex.Match(code, @"\\n (\d)-(\d)");
            var t = Regex.Match(code, @"\\t ""([^""]*)""");
            bool outline = code.Contains("\\u"), tcFields = code.Contains("\\f");
            int upper = o.Success ? int.Parse(o.Groups[1].Value) : 1, lower = o.Success ? int.Parse(o.Groups[2].Value) : 9;
            var added = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            if (t.Success)
            {
                string[] parts = Regex.Split(t.Groups[1].Value, @"(?<!\\)[,;]");
                for (int i = 0; i + 1 < parts.Length; i += 2)
                    if (int.TryParse(parts[i + 1], out int level)) added[parts[i].Replace("\\", "")] = level;
            }

            var entries = new List<Tuple<string, int, Range>>();
            var tocs = doc.TocList.Where(x => doc.FieldList.Contains(x.Field)).Select(x => x.Range).ToList();
            foreach (Paragraph p in doc.Content.Paragraphs)
            {
                Range r = p.Range;
                if (tocs.Any(x => r.Start >= x.Start && r.Start < x.End)) continue;
                string text = r.Text.TrimEnd('\r', '\f');
                string style = (p.get_Style() as Style)?.NameLocal ?? "";
                int level = 0;
                var heading = Regex.Match(style, @"^Heading (\d)$");
                if (o.Success && heading.Success) level = int.Parse(heading.Groups[1].Value);
                else if (added.TryGetValue(style, out int a)) level = a;
                else if (outline && r.ParagraphFormat.OutlineLevel != WdOutlineLevel.wdOutlineLevelBodyText) level = (int)r.ParagraphFormat.OutlineLevel;
                if (o.Success && heading.Success && (level < upper || level > lower)) level = 0;
                if (level > 0 && text.Trim().Length > 0) entries.Add(Tuple.Create(text, level, r));
                if (tcFields)
                    foreach (Field f in r.Fields)
                    {
                        var tc = Regex.Match(f.Code.Text, @"^\s*(?:TC\s+)?""([^""]*)""(?:.*?\\l\s*(\d))?");
                        if (f.Type == WdFieldType.wdFieldTOCEntry && tc.Success)
                            entries.Add(Tuple.Create(tc.Groups[1].Value, tc.Groups[2].Success ? int.Parse(tc.Groups[2].Value) : 1, r));
                    }
            }

            int from = n.Success ? int.Parse(n.Groups[1].Value) : 10, to = n.Success ? int.Parse(n.Groups[2].Value) : 0;
            Range result = Range;
            int start = result.Start;
            string entriesText = string.Concat(entries.Select(e => e.Item1 + (e.Item2 >= from && e.Item2 <= to ? "" : "\t" + e.Item3.get_Information(WdInformation.wdActiveEndAdjustedPageNumber)) + "\r"));
            // With no entries the result is left empty here, where Word fills it with a message
            // that no entries were found.
            result.Text = entriesText;
            Field.Span.Start = start;
            Field.Span.End = start + entriesText.Length;
            Paragraphs paras = Range.Paragraphs;
            for (int i = 0; i < entries.Count && i < paras.Count; i++)
                paras[i + 1].set_Style(doc.Styles[WdBuiltinStyle.wdStyleTOC1 - (entries[i].Item2 - 1)]);
        }

        public void Delete()
        {
            Range.Text = "";
            Field.Delete();
        }
    }
}
