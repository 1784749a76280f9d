// Stands in for Word's Sections, Section, HeadersFooters, HeaderFooter, PageNumbers and PageSetup
// (Microsoft.Office.Interop.Word): sections of the main story are parted by section breaks; each has its
// own header and footer stories, linked to the previous section's until unlinked; PageNumbers.Add puts a
// PAGE field on a paragraph of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdPageNumberAlignment { wdAlignPageNumberLeft = 0, wdAlignPageNumberCenter = 1, wdAlignPageNumberRight = 2, wdAlignPageNumberInside = 3, wdAlignPageNumberOutside = 4 }
    public enum WdPageNumberStyle { wdPageNumberStyleArabic = 0, wdPageNumberStyleUppercaseRoman = 1, wdPageNumberStyleLowercaseRoman = 2, wdPageNumberStyleUppercaseLetter = 3, wdPageNumberStyleLowercaseLetter = 4 }

    public class Sections : IEnumerable
    {
        private readonly Document document; private readonly Range within;
        internal Sections(Document document, Range within = null) { this.document = document; this.within = within; }

        private List<Section> Items
        {
            get
            {
                var all = document.SectionList();
                return within == null || within.StoryType != WdStoryType.wdMainTextStory ? all
                    : all.Where(s => s.Range.Start <= Math.Max(within.Start, within.End - 1) && s.Range.End > within.Start).ToList();
            }
        }

        public int Count => Items.Count;
        public Section this[int Index] => Items[Index - 1];
        public Section First => this[1];
        public Section Last => this[Count];
        public Section Add(object Range = null, object Start = null)
        {
            var r = Range as Range ?? new Range(document.Main, document.Main.Length - 1, document.Main.Length - 1);
            r.InsertBreak(Opt.Get(Start, WdSectionStart.wdSectionNewPage) == WdSectionStart.wdSectionContinuous ? WdBreakType.wdSectionBreakContinuous : WdBreakType.wdSectionBreakNextPage);
            // This returns the document's last section even when the break went in earlier. Word's
            // Sections.Add returns the section that the new break creates.
            return document.SectionList().Last();
        }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Section
    {
        internal readonly Document Document;
        internal readonly HeaderFooter[] HeaderItems = new HeaderFooter[3], FooterItems = new HeaderFooter[3];
        internal Section(Document document)
        {
            Document = document;
            for (int i = 0; i < 3; i++)
            {
                HeaderItems[i] = new HeaderFooter(this, true, (WdHeaderFooterIndex)(i + 1));
                FooterItems[i] = new HeaderFooter(this, false, (WdHeaderFooterIndex)(i + 1));
            }
        }

        public int Index => Document.SectionObjects.IndexOf(this) + 1;
        public Range Range { get { var b = Document.SectionBounds()[Index - 1]; return new Range(Document.Main, b[0], b[1]); } }
        public HeadersFooters Headers => new HeadersFooters(HeaderItems);
        public HeadersFooters Footers => new HeadersFooters(FooterItems);
        public PageSetup PageSetup { get; } = new PageSetup();
        internal Section Previous => Index > 1 ? Document.SectionObjects[Index - 2] : null;

        private readonly Props borderProps = new Props();
        /// <summary>The page borders of the section.</summary>
        public Borders Borders => new Borders(borderProps);
    }

    public class HeadersFooters : IEnumerable
    {
        private readonly HeaderFooter[] items;
        internal HeadersFooters(HeaderFooter[] items) { this.items = items; }
        public int Count => items.Length;
        public HeaderFooter this[WdHeaderFooterIndex Index] => items[(int)Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class HeaderFooter
    {
        private readonly Section section; private readonly bool header;
        internal readonly Story OwnStory;
        internal HeaderFooter(Section section, bool header, WdHeaderFooterIndex index)
        {
            this.section = section; this.header = header; Index = index;
            OwnStory = new Story(section.Document, StoryTypeOf(header, index));
        }

        internal static WdStoryType StoryTypeOf(bool header, WdHeaderFooterIndex index) =>
            index == WdHeaderFooterIndex.wdHeaderFooterFirstPage ? (header ? WdStoryType.wdFirstPageHeaderStory : WdStoryType.wdFirstPageFooterStory)
            : index == WdHeaderFooterIndex.wdHeaderFooterEvenPages ? (header ? WdStoryType.wdEvenPagesHeaderStory : WdStoryType.wdEvenPagesFooterStory)
            : (header ? WdStoryType.wdPrimaryHeaderStory : WdStoryType.wdPrimaryFooterStory);

        public WdHeaderFooterIndex Index { get; }
        /// <summary>The first section has nothing to link to; later sections start linked.</summary>
        public bool LinkToPrevious { get => linked && section.Previous != null; set => linked = value; }
        private bool linked = true;
        internal Story Story => LinkToPrevious ? (header ? section.Previous.HeaderItems : section.Previous.FooterItems)[(int)Index - 1].Story : OwnStory;
        public Range Range => new Range(Story, 0, Story.Length);
        public bool Exists
        {
            get => Index == WdHeaderFooterIndex.wdHeaderFooterPrimary
                || Index == WdHeaderFooterIndex.wdHeaderFooterFirstPage && section.PageSetup.DifferentFirstPageHeaderFooter != 0
                || Index == WdHeaderFooterIndex.wdHeaderFooterEvenPages && section.PageSetup.OddAndEvenPagesHeaderFooter != 0;
            set { if (Index == WdHeaderFooterIndex.wdHeaderFooterFirstPage) section.PageSetup.DifferentFirstPageHeaderFooter = value ? -1 : 0; else if (Index == WdHeaderFooterIndex.wdHeaderFooterEvenPages) section.PageSetup.OddAndEvenPagesHeaderFooter = value ? -1 : 0; }
        }

        private Shapes shapes;
        public Shapes Shapes => shapes ?? (shapes = new Shapes(section.Document));

        private PageNumbers pageNumbers;
        public PageNumbers PageNumbers => pageNumbers ?? (pageNumbers = new PageNumbers(this));
    }

    public class PageSetup
    {
        public int DifferentFirstPageHeaderFooter { get; set; }
        public int OddAndEvenPagesHeaderFooter { get; set; }
        public float TopMargin { get; set; } = 72f;
        public float BottomMargin { get; set; } = 72f;
        public float LeftMargin { get; set; } = 72f;
        public float RightMargin { get; set; } = 72f;
        public float PageWidth { get; set; } = 612f;
        public float PageHeight { get; set; } = 792f;
        public float HeaderDistance { get; set; } = 36f;
        public float FooterDistance { get; set; } = 36f;
        internal void CopyTo(PageSetup p)
        {
            p.DifferentFirstPageHeaderFooter = DifferentFirstPageHeaderFooter; p.OddAndEvenPagesHeaderFooter = OddAndEvenPagesHeaderFooter;
            p.TopMargin = TopMargin; p.BottomMargin = BottomMargin; p.LeftMargin = LeftMargin; p.RightMargin = RightMargin;
            p.PageWidth = PageWidth; p.PageHeight = PageHeight; p.HeaderDistance = HeaderDistance; p.FooterDistance = FooterDistance;
        }

        public WdSectionStart SectionStart { get; set; } = WdSectionStart.wdSectionNewPage;
    }

    /// <summary>The page-number settings of a header or footer; Add puts a PAGE field on a paragraph of its own.</summary>
    public class PageNumbers
    {
        private readonly HeaderFooter owner;
        internal PageNumbers(HeaderFooter owner) { this.owner = owner; }

        public bool RestartNumberingAtSection { get; set; }
        public int StartingNumber { get; set; }
        public WdPageNumberStyle NumberStyle { get; set; }
        public int Count => owner.Range.Fields.Cast<Field>().Count(f => f.Type == WdFieldType.wdFieldPage);

        /// <summary>
        /// FirstPage is ignored here and Add returns nothing. Word's PageNumbers.Add returns the
        /// new PageNumber, and when FirstPage is False it leaves the number off the first page.
        /// </summary>
        public void Add(object PageNumberAlignment = null, object FirstPage = null)
        {
            Range at = owner.Range;
            if (at.Text.Trim('\r').Length > 0)
            {
                at.InsertParagraphAfter();
                at = owner.Range.Paragraphs.Last.Range;
            }
            // Inside and outside are cast to the paragraph alignments with the same numbers,
            // justify and distribute. Word instead places inside and outside numbers by the side
            // of the page.
            at.ParagraphFormat.Alignment = (WdParagraphAlignment)Opt.Get(PageNumberAlignment, WdPageNumberAlignment.wdAlignPageNumberRight);
            at.Collapse(WdCollapseDirection.wdCollapseStart);
            at.Fields.Add(at, WdFieldType.wdFieldPage, "PAGE");
        }
    }
}
