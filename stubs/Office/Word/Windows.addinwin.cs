// Stands in for the parts of Word's object model (Microsoft.Office.Interop.Word) that the add-in's
// table-of-contents, run-in heading, table, sequential-numbering and contact windows use: page
// numbers in headers and footers, the view type, GoTo, placeholder text, control identity, a style's list level, the
// selection's tables, added rows, column and cell widths, a font's RGB colour.
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdViewType { wdNormalView = 1, wdOutlineView = 2, wdPrintView = 3, wdPrintPreview = 4, wdMasterView = 5, wdWebView = 6, wdReadingView = 7 }
    public enum WdAlignmentTabAlignment { wdLeft = 0, wdCenter = 1, wdRight = 2 }
    public enum WdPageNumberAlignment { wdAlignPageNumberLeft = 0, wdAlignPageNumberCenter = 1, wdAlignPageNumberRight = 2, wdAlignPageNumberInside = 3, wdAlignPageNumberOutside = 4 }
    public enum WdPageNumberStyle { wdPageNumberStyleArabic = 0, wdPageNumberStyleUppercaseRoman = 1, wdPageNumberStyleLowercaseRoman = 2, wdPageNumberStyleUppercaseLetter = 3, wdPageNumberStyleLowercaseLetter = 4 }
    public enum WdGoToItem { wdGoToBookmark = -1, wdGoToSection = 0, wdGoToPage = 1, wdGoToTable = 2, wdGoToLine = 3, wdGoToField = 7 }
    public enum WdGoToDirection { wdGoToLast = -1, wdGoToFirst = 1, wdGoToAbsolute = 1, wdGoToNext = 2, wdGoToRelative = 2, wdGoToPrevious = 3 }

    public partial class View
    {
        /// <summary>Documents open in print layout.</summary>
        public WdViewType Type { get; set; } = WdViewType.wdPrintView;
    }

    public partial class HeaderFooter
    {
        private PageNumbers pageNumbers;
        public PageNumbers PageNumbers => pageNumbers ?? (pageNumbers = new PageNumbers(this));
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

        public void Add(object PageNumberAlignment = null, object FirstPage = null)
        {
            Range at = owner.Range;
            if (at.Text.Trim('\r').Length > 0)
            {
                at.InsertParagraphAfter();
                at = owner.Range.Paragraphs.Last.Range;
            }
            at.ParagraphFormat.Alignment = (WdParagraphAlignment)Opt.Get(PageNumberAlignment, WdPageNumberAlignment.wdAlignPageNumberRight);
            at.Collapse(WdCollapseDirection.wdCollapseStart);
            at.Fields.Add(at, WdFieldType.wdFieldPage, "PAGE");
        }
    }

    public partial class Document
    {
        /// <summary>The start of the item asked for: the first, last, next or previous table, section or bookmark.</summary>
        public Range GoTo(object What = null, object Which = null, object Count = null, object Name = null)
        {
            var item = Opt.Get(What, WdGoToItem.wdGoToPage);
            var direction = Opt.Get(Which, WdGoToDirection.wdGoToNext);
            int here = Application?.Selection?.Start ?? 0;
            var starts = item == WdGoToItem.wdGoToTable ? Content.Tables.Cast<Table>().Select(t => t.Range.Start)
                : item == WdGoToItem.wdGoToSection ? Sections.Cast<Section>().Select(s => s.Range.Start)
                : item == WdGoToItem.wdGoToBookmark && Opt.Given(Name) ? new[] { Bookmarks[Name.ToString()].Range.Start }
                : new[] { 0 };
            var list = starts.OrderBy(s => s).ToList();
            int at = list.Count == 0 ? here
                : direction == WdGoToDirection.wdGoToLast ? list.Last()
                : direction == WdGoToDirection.wdGoToNext ? list.FirstOrDefault(s => s > here)
                : direction == WdGoToDirection.wdGoToPrevious ? list.LastOrDefault(s => s < here)
                : list.First();
            return Range(at, at);
        }
    }

    public partial class ContentControl
    {
        /// <summary>Two wrappers of the same control are equal, as Word hands back the same object for it.</summary>
        public override bool Equals(object obj) => obj is ContentControl other && other.span.Story == span.Story && other.span.Start == span.Start;
        public override int GetHashCode() => span.Start;

        public string PlaceholderText { get => Get("Placeholder") as string; private set => Set("Placeholder", value); }

        /// <summary>The text the control shows while it is empty.</summary>
        public void SetPlaceholderText(object BuildingBlock = null, object Range = null, object Text = null)
        {
            PlaceholderText = Opt.Given(Text) ? Text.ToString() : (Range as Range)?.Text;
        }
    }

    public partial class Style
    {
        /// <summary>The level of the list template the style is linked to; 0 when it is not linked to one.</summary>
        public int ListLevelNumber { get; set; }

        public void set_BaseStyle(object style) => set_BaseStyle(ref style);
    }

    public partial class Selection
    {
        public Tables Tables => Range.Tables;
    }

    public partial class Rows
    {
        /// <summary>A row like the last one, with empty cells, at the end of the table.</summary>
        public Row Add(object BeforeRow = null)
        {
            Row last = Last;
            Range end = last.Range;
            int at = end.End;
            end.Story.Replace(at, at, new string(Story.CellEnd, last.Cells.Count) + Story.RowEnd);
            return table.Rows.Last;
        }
    }

    public partial class Column
    {
        /// <summary>The column's width in points; unset, the text width of a letter page parted evenly.</summary>
        public float Width { get => PreferredWidth > 0 ? PreferredWidth : 468f / table.Columns.Count; set { PreferredWidth = value; PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPoints; } }
    }

    public partial class Cell
    {
        public float Width { get => table.Columns[ColumnIndex].Width; set => table.Columns[ColumnIndex].Width = value; }
    }

    public partial class Font
    {
        public ColorFormat TextColor => new ColorFormat(this);
    }

    /// <summary>A colour as red + green * 256 + blue * 65536, read and set through the font's colour.</summary>
    public class ColorFormat
    {
        private readonly Font font;
        internal ColorFormat(Font font) { this.font = font; }
        public int RGB { get => (int)font.Color; set => font.Color = (WdColor)value; }
    }
}
