// Stands in for Word's lists (Microsoft.Office.Interop.Word): list templates with their nine levels,
// a paragraph's list membership (ListFormat, held on its paragraph mark) and the document's lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdTrailingCharacter { wdTrailingTab = 0, wdTrailingSpace = 1, wdTrailingNone = 2 }
    public enum WdListNumberStyle { wdListNumberStyleArabic = 0, wdListNumberStyleUppercaseRoman = 1, wdListNumberStyleLowercaseRoman = 2, wdListNumberStyleUppercaseLetter = 3, wdListNumberStyleLowercaseLetter = 4, wdListNumberStyleBullet = 23, wdListNumberStyleNone = 255 }
    public enum WdListLevelAlignment { wdListLevelAlignLeft = 0, wdListLevelAlignCenter = 1, wdListLevelAlignRight = 2 }

    public partial class Document
    {
        private ListTemplates listTemplates;
        public ListTemplates ListTemplates => listTemplates ?? (listTemplates = new ListTemplates());

        /// <summary>One list per list template in use, in the order of their first paragraphs.</summary>
        public Lists Lists => new Lists(this);
    }

    public partial class Range
    {
        public ListFormat ListFormat => new ListFormat(this);
    }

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

        /// <summary>The level's number text for a counter value, e.g. "%1." with 3 gives "3.".</summary>
        internal string Format(int[] counters)
        {
            string text = NumberFormat ?? "";
            for (int level = 1; level <= counters.Length; level++) text = text.Replace("%" + level, counters[level - 1].ToString());
            return text;
        }
    }

    /// <summary>The list settings of a range's paragraphs.</summary>
    public class ListFormat
    {
        private readonly Range range;
        internal ListFormat(Range range) { this.range = range; }

        private int Mark => range.Story.ParagraphsIn(range.Start, range.End).Select(p => Math.Max(p[0], p[1] - 1)).FirstOrDefault();

        public ListTemplate ListTemplate => range.Story.Get(Mark, "P.ListTemplate", null) as ListTemplate;
        public int ListLevelNumber
        {
            get => (int)range.Story.Get(Mark, "P.ListLevel", 1);
            set { foreach (var p in range.Story.ParagraphsIn(range.Start, range.End)) range.Story.Set(p[0], p[1], "P.ListLevel", value); }
        }

        public void ApplyListTemplate(ListTemplate ListTemplate, object ContinuePreviousList = null, object ApplyTo = null, object DefaultListBehavior = null)
        {
            foreach (var p in range.Story.ParagraphsIn(range.Start, range.End)) range.Story.Set(p[0], p[1], "P.ListTemplate", ListTemplate);
        }

        public void RemoveNumbers(object NumberType = null)
        {
            foreach (var p in range.Story.ParagraphsIn(range.Start, range.End)) range.Story.Set(p[0], p[1], "P.ListTemplate", null);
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
                    if (range.Story.Get(m, "P.ListTemplate", null) != template) continue;
                    int level = Math.Min((int)range.Story.Get(m, "P.ListLevel", 1), counters.Length);
                    counters[level - 1] = counters[level - 1] == 0 ? template.ListLevels[level].StartAt : counters[level - 1] + 1;
                    for (int deeper = level; deeper < counters.Length; deeper++) counters[deeper] = 0;
                    if (m == mark) return template.ListLevels[level].Format(counters);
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
                .Select(p => new { p, template = story.Get(Math.Max(p[0], p[1] - 1), "P.ListTemplate", null) as ListTemplate })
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
