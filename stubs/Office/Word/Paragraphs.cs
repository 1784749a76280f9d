// Stands in for Word's Paragraphs, Paragraph and ParagraphFormat (Microsoft.Office.Interop.Word): paragraphs
// are read from the paragraph marks of the story; paragraph formatting lives on the paragraph mark.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Paragraphs : StyleHolder, IEnumerable
    {
        private readonly Story story;
        private readonly Span span;
        /// <summary>The paragraphs the range touches now: the collection follows edits, as Word's does.</summary>
        private List<int[]> items => story.ParagraphsIn(span.Start, span.End);
        internal Paragraphs(Story story, int start, int end) { this.story = story; span = new Span(story, start, end); }

        public int Count => items.Count;
        public Paragraph First => Count > 0 ? this[1] : null;
        public Paragraph Last => Count > 0 ? this[Count] : null;
        public Paragraph this[int Index] => new Paragraph(story, items[Index - 1][0], items[Index - 1][1]);
        public Paragraph Add(object Range = null)
        {
            var at = Range as Range ?? new Range(story, items.Last()[1], items.Last()[1]);
            at.InsertParagraphBefore();
            return new Range(story, at.Start, at.Start).Paragraphs.First;
        }

        public WdParagraphAlignment Alignment { get => Format.Alignment; set => Format.Alignment = value; }
        private ParagraphFormat Format => new ParagraphFormat(new Range(story, items.First()[0], items.Last()[1]));
        internal override object ReadStyle() => get_Style();
        internal override void WriteStyle(object style) => set_Style(ref style);
        public object get_Style() => First?.get_Style();
        public new void set_Style(object style) => set_Style(ref style);
        public void set_Style(ref object style) { foreach (Paragraph p in this) p.set_Style(ref style); }

        public IEnumerator GetEnumerator() { for (int i = 1; i <= Count; i++) yield return this[i]; }
    }

    public class Paragraph : StyleHolder
    {
        private readonly Range range;
        internal Paragraph(Story story, int start, int end) { range = new Range(story, start, end); }

        public Range Range => range.Duplicate;
        public ParagraphFormat Format { get => new ParagraphFormat(range); set => value?.CopyTo(new ParagraphFormat(range)); }
        public WdParagraphAlignment Alignment { get => Format.Alignment; set => Format.Alignment = value; }
        public float SpaceAfter { get => Format.SpaceAfter; set => Format.SpaceAfter = value; }
        public float LineSpacing { get => Format.LineSpacing; set => Format.LineSpacing = value; }
        public WdLineSpacing LineSpacingRule { get => Format.LineSpacingRule; set => Format.LineSpacingRule = value; }

        private int Mark => Math.Max(range.Start, range.End - 1);

        internal override object ReadStyle() => get_Style();
        internal override void WriteStyle(object style) => set_Style(ref style);
        public object get_Style() => range.Document?.Styles.Find(range.Story.Get(Mark, "Style", null) as string ?? "Normal") ?? range.Document?.Styles.Find("Normal");
        public new void set_Style(object style) => set_Style(ref style);
        public void set_Style(ref object style)
        {
            var s = range.Document.Styles.Resolve(style);
            range.Story.Set(range.Start, range.End, "Style", s.NameLocal);
        }

        public Paragraph Next(ref object Count) => Next(Count);
        public Paragraph Next(object Count = null)
        {
            var list = range.Story.ParagraphsIn(range.End, range.Story.Length);
            int n = Opt.Get(Count, 1);
            var after = list.Where(p => p[0] >= range.End).ToList();
            return after.Count >= n ? new Paragraph(range.Story, after[n - 1][0], after[n - 1][1]) : null;
        }

        public Paragraph Previous(ref object Count) => Previous(Count);
        public Paragraph Previous(object Count = null)
        {
            var before = range.Story.ParagraphsIn(0, range.Start).Where(p => p[1] <= range.Start).ToList();
            int n = Opt.Get(Count, 1);
            return before.Count >= n ? new Paragraph(range.Story, before[before.Count - n][0], before[before.Count - n][1]) : null;
        }

        /// <summary>Held on the paragraph mark, as its other paragraph settings.</summary>
        public Borders Borders => new Borders(range.Story.Fmt[Mark]);
        public Shading Shading => new Shading(range.Story.Fmt[Mark]);

        public bool IsStyleSeparator
        {
            get => (bool)range.Story.Get(Mark, "StyleSeparator", false);
            internal set => range.Story.Fmt[Mark]["StyleSeparator"] = value;
        }
    }

    /// <summary>Paragraph settings of a range (held on its paragraph marks) or of a style.</summary>
    public class ParagraphFormat
    {
        private readonly Range range;
        private readonly Props own;
        internal ParagraphFormat(Range range) { this.range = range; }
        internal ParagraphFormat(Props own) { this.own = own; }

        private T Get<T>(string key, T dflt)
        {
            if (own != null) return own.TryGetValue(key, out var v) ? (T)v : dflt;
            var paras = range.Story.ParagraphsIn(range.Start, range.End);
            // Only the first paragraph's mark is read, so a range whose paragraphs differ gives
            // the first one's value; Word returns wdUndefined (9999999) for a setting that differs
            // across the range.
            int mark = paras.Count > 0 ? Math.Max(paras[0][0], paras[0][1] - 1) : range.Start;
            var val = range.Story.Get(mark, "P." + key, null);
            if (val == null) { var style = new Range(range.Story, mark, mark + 1).Paragraphs.First?.get_Style() as Style; if (style != null && style.HasParagraphValue(key)) return style.ParagraphFormat.Get(key, dflt); }
            return val == null ? dflt : (T)val;
        }

        private void Set(string key, object value)
        {
            if (own != null) { own[key] = value; return; }
            foreach (var p in range.Story.ParagraphsIn(range.Start, range.End)) range.Story.Set(p[0], p[1], "P." + key, value);
        }

        internal bool Has(string key) => own != null && own.ContainsKey(key);

        internal void CopyTo(ParagraphFormat target)
        {
            // Only these five settings pass when a format is assigned; indents, tabs, keep and
            // page-break settings and the outline level stay behind, though Word's assignment of a
            // ParagraphFormat carries all of them.
            foreach (var key in new[] { "Alignment", "SpaceAfter", "SpaceBefore", "LineSpacing", "LineSpacingRule" })
            {
                var v = Get<object>(key, null);
                if (v != null) target.Set(key, v);
            }
        }

        public WdParagraphAlignment Alignment { get => Get("Alignment", WdParagraphAlignment.wdAlignParagraphLeft); set => Set("Alignment", value); }
        public float SpaceAfter { get => Get("SpaceAfter", 0f); set => Set("SpaceAfter", value); }
        public float SpaceBefore { get => Get("SpaceBefore", 0f); set => Set("SpaceBefore", value); }
        public float LineSpacing { get => Get("LineSpacing", 12f); set => Set("LineSpacing", value); }
        public WdLineSpacing LineSpacingRule { get => Get("LineSpacingRule", WdLineSpacing.wdLineSpaceSingle); set => Set("LineSpacingRule", value); }

        public WdOutlineLevel OutlineLevel { get => Get("OutlineLevel", WdOutlineLevel.wdOutlineLevelBodyText); set => Set("OutlineLevel", value); }

        /// <summary>The paragraph's tabs; setting copies the given tabs.</summary>
        public TabStops TabStops
        {
            // Reading the tabs of a range that has none stores a new empty set on its paragraphs,
            // a change that Word's read does not make.
            get
            {
                var tabs = Get<TabStops>("TabStops", null);
                if (tabs == null) { tabs = new TabStops(); Set("TabStops", tabs); }
                return tabs;
            }
            set => Set("TabStops", new TabStops(value?.Items));
        }

        public float LeftIndent { get => Get("LeftIndent", 0f); set => Set("LeftIndent", value); }
        public float RightIndent { get => Get("RightIndent", 0f); set => Set("RightIndent", value); }
        /// <summary>Negative for a hanging indent.</summary>
        public float FirstLineIndent { get => Get("FirstLineIndent", 0f); set => Set("FirstLineIndent", value); }
        public int KeepWithNext { get => Get("KeepWithNext", 0); set => Set("KeepWithNext", value); }
        public int KeepTogether { get => Get("KeepTogether", 0); set => Set("KeepTogether", value); }
        public int WidowControl { get => Get("WidowControl", -1); set => Set("WidowControl", value); }
        public int PageBreakBefore { get => Get("PageBreakBefore", 0); set => Set("PageBreakBefore", value); }
    }
}
