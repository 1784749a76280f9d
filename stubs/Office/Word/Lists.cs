// Stands in for Word's lists (Microsoft.Office.Interop.Word): list templates with their nine levels,
// a paragraph's list membership (ListFormat, held on its paragraph mark, or given by its style when a level is linked to it)
// and the document's lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdTrailingCharacter { wdTrailingTab = 0, wdTrailingSpace = 1, wdTrailingNone = 2 }
    public enum WdListNumberStyle { wdListNumberStyleArabic = 0, wdListNumberStyleUppercaseRoman = 1, wdListNumberStyleLowercaseRoman = 2, wdListNumberStyleUppercaseLetter = 3, wdListNumberStyleLowercaseLetter = 4, wdListNumberStyleBullet = 23, wdListNumberStyleNone = 255 }
    public enum WdListLevelAlignment { wdListLevelAlignLeft = 0, wdListLevelAlignCenter = 1, wdListLevelAlignRight = 2 }

    public class ListTemplates : IEnumerable
    {
        private readonly List<ListTemplate> items = new List<ListTemplate>();
        public int Count => items.Count;
        public ListTemplate this[object Index] => Index is string n ? items.First(t => t.Name == n) : items[Convert.ToInt32(Index) - 1];
        public ListTemplate Add(object OutlineNumbered = null, object Name = null)
        {
            var template = new ListTemplate(Opt.Get(OutlineNumbered, false)) { Name = Opt.Given(Name) ? Name.ToString() : "" };
            items.Add(template);
            return template;
        }
        public ListTemplate Add(ref object OutlineNumbered, ref object Name) => Add(OutlineNumbered, Name);
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class ListTemplate
    {
        internal ListTemplate(bool outlineNumbered)
        {
            OutlineNumbered = outlineNumbered;
            ListLevels = new ListLevels(Enumerable.Range(1, outlineNumbered ? 9 : 1).Select(i => new ListLevel(i)).ToList());
        }
        public string Name { get; set; }
        public bool OutlineNumbered { get; }
        public ListLevels ListLevels { get; }
    }

    public class ListLevels : IEnumerable
    {
        private readonly List<ListLevel> items;
        internal ListLevels(List<ListLevel> items) { this.items = items; }
        public int Count => items.Count;
        public ListLevel this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ListLevel
    {
        private readonly Props fontProps = new Props();
        internal ListLevel(int index)
        {
            Index = index;
            NumberFormat = "%" + index + ".";
            NumberPosition = 18f * (index - 1);
            TextPosition = TabPosition = 18f * index;
        }
        public int Index { get; }
        public string NumberFormat { get; set; }
        public WdListNumberStyle NumberStyle { get; set; }
        public float NumberPosition { get; set; }
        public float TextPosition { get; set; }
        public float TabPosition { get; set; }
        public WdTrailingCharacter TrailingCharacter { get; set; }
        public WdListLevelAlignment Alignment { get; set; }
        public int StartAt { get; set; } = 1;
        public int ResetOnHigher { get; set; }
        public string LinkedStyle { get; set; } = "";
        public Font Font => new Font(fontProps);

        /// <summary>The level's number text for the counters, each level's number in that level's style: "(%2)" with 3 in lower letters gives "(c)".</summary>
        internal string Format(ListTemplate template, int[] counters)
        {
            if (NumberStyle == WdListNumberStyle.wdListNumberStyleBullet) return NumberFormat ?? "";
            string text = NumberFormat ?? "";
            for (int level = 1; level <= counters.Length; level++) text = text.Replace("%" + level, Number(counters[level - 1], template.ListLevels[level].NumberStyle));
            return text;
        }

        private static string Number(int n, WdListNumberStyle style)
        {
            switch (style)
            {
                case WdListNumberStyle.wdListNumberStyleLowercaseLetter: return Letters(n).ToLowerInvariant();
                case WdListNumberStyle.wdListNumberStyleUppercaseLetter: return Letters(n);
                case WdListNumberStyle.wdListNumberStyleLowercaseRoman: return Roman(n).ToLowerInvariant();
                case WdListNumberStyle.wdListNumberStyleUppercaseRoman: return Roman(n);
                case WdListNumberStyle.wdListNumberStyleNone: return "";
                default: return n.ToString();
            }
        }

        private static string Letters(int n) => n < 1 ? n.ToString() : new string((char)('A' + (n - 1) % 26), (n - 1) / 26 + 1);

        private static string Roman(int n)
        {
            var values = new[] { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            var numerals = new[] { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < values.Length; i++) while (n >= values[i]) { sb.Append(numerals[i]); n -= values[i]; }
            return sb.ToString();
        }
    }

    /// <summary>The list settings of a range's paragraphs.</summary>
    public class ListFormat
    {
        private readonly Range range;
        internal ListFormat(Range range) { this.range = range; }

        private int Mark => range.Story.ParagraphsIn(range.Start, range.End).Select(p => Math.Max(p[0], p[1] - 1)).FirstOrDefault();

        public ListTemplate ListTemplate => Membership(range.Story, Mark).Template;
        public int ListLevelNumber
        {
            get => Membership(range.Story, Mark).Level;
            set { foreach (var p in range.Story.ParagraphsIn(range.Start, range.End)) range.Story.Set(p[0], p[1], "P.ListLevel", value); }
        }

        /// <summary>
        /// ContinuePreviousList, ApplyTo and DefaultListBehavior are ignored in this stub, so
        /// numbering always carries on from earlier paragraphs of the same template; Word restarts
        /// the numbering when ContinuePreviousList is false.
        /// </summary>
        public void ApplyListTemplate(ListTemplate ListTemplate, object ContinuePreviousList = null, object ApplyTo = null, object DefaultListBehavior = null)
        {
            foreach (var p in range.Story.ParagraphsIn(range.Start, range.End)) range.Story.Set(p[0], p[1], "P.ListTemplate", ListTemplate);
        }

        public void RemoveNumbers(object NumberType = null)
        {
            foreach (var p in range.Story.ParagraphsIn(range.Start, range.End)) range.Story.Set(p[0], p[1], "P.ListTemplate", null);
        }

        /// <summary>
        /// The list a paragraph is in and its level: the template applied to it, else the template
        /// with a level linked to the paragraph's style (Word numbers a paragraph given a linked style).
        /// </summary>
        internal static (ListTemplate Template, int Level) Membership(Story story, int mark)
        {
            if (story.Get(mark, "P.ListTemplate", null) is ListTemplate applied)
                return (applied, (int)story.Get(mark, "P.ListLevel", 1));
            string style = story.Get(mark, "Style", null) as string;
            if (style != null && story.Doc != null)
                foreach (ListTemplate template in story.Doc.ListTemplates)
                    foreach (ListLevel level in template.ListLevels)
                        if (level.LinkedStyle.Length > 0 && string.Equals(level.LinkedStyle, style, StringComparison.OrdinalIgnoreCase))
                            return (template, level.Index);
            return (null, 1);
        }

        /// <summary>The number the first paragraph shows, counted over the earlier paragraphs of its template.</summary>
        public string ListString
        {
            get
            {
                var template = ListTemplate;
                if (template == null) return "";
                var counters = new int[template.ListLevels.Count];
                int mark = Mark;
                foreach (var p in range.Story.ParagraphsIn(0, range.Story.Length))
                {
                    int m = Math.Max(p[0], p[1] - 1);
                    var member = Membership(range.Story, m);
                    if (member.Template != template) continue;
                    int level = Math.Min(member.Level, counters.Length);
                    counters[level - 1] = counters[level - 1] == 0 ? template.ListLevels[level].StartAt : counters[level - 1] + 1;
                    // Each deeper level restarts after any paragraph at this level, whatever its
                    // ResetOnHigher holds; in Word that property names the higher level that
                    // restarts a level, and zero means the level never restarts.
                    for (int deeper = level; deeper < counters.Length; deeper++) counters[deeper] = 0;
                    if (m == mark) return template.ListLevels[level].Format(template, counters);
                }
                return "";
            }
        }
    }

    public class Lists : IEnumerable
    {
        private readonly List<List> items;
        internal Lists(Document document)
        {
            var story = document.Main;
            items = story.ParagraphsIn(0, story.Length)
                .Select(p => new { p, template = ListFormat.Membership(story, Math.Max(p[0], p[1] - 1)).Template })
                .Where(x => x.template != null)
                .GroupBy(x => x.template)
                .Select(g => new List(story, g.Select(x => x.p).ToList()))
                .ToList();
        }
        public int Count => items.Count;
        public List this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class List
    {
        private readonly Story story;
        private readonly List<int[]> paragraphs;
        internal List(Story story, List<int[]> paragraphs) { this.story = story; this.paragraphs = paragraphs; }
        public Range Range => new Range(story, paragraphs.First()[0], paragraphs.Last()[1]);
        public ListParagraphs ListParagraphs => new ListParagraphs(paragraphs.Select(p => new Paragraph(story, p[0], p[1])).ToList());
    }

    public class ListParagraphs : IEnumerable
    {
        private readonly List<Paragraph> items;
        internal ListParagraphs(List<Paragraph> items) { this.items = items; }
        public int Count => items.Count;
        public Paragraph this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
