// Stands in for Word's borders per side (Microsoft.Office.Interop.Word.Border): each side of a table row
// keeps its own visibility, line style, width and colour on the row's text.
namespace Microsoft.Office.Interop.Word
{
    public enum WdBorderType { wdBorderTop = -1, wdBorderLeft = -2, wdBorderBottom = -3, wdBorderRight = -4, wdBorderHorizontal = -5, wdBorderVertical = -6 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1, wdLineStyleDot = 2, wdLineStyleDashSmallGap = 3, wdLineStyleDouble = 7 }
    public enum WdLineWidth { wdLineWidth025pt = 2, wdLineWidth050pt = 4, wdLineWidth075pt = 6, wdLineWidth100pt = 8, wdLineWidth150pt = 12, wdLineWidth225pt = 18 }

    public partial class Row
    {
        public Borders Borders => new Borders(Range);
    }

    public partial class Borders
    {
        private readonly Range range;

        internal Borders(Range range) : this(v => SetAll(range, v), () => GetAll(range)) { this.range = range; }

        private static readonly WdBorderType[] Sides = { WdBorderType.wdBorderTop, WdBorderType.wdBorderLeft, WdBorderType.wdBorderBottom, WdBorderType.wdBorderRight };

        private static void SetAll(Range range, int value)
        {
            foreach (var side in Sides) new Border(range, side).Visible = value != 0;
        }

        private static int GetAll(Range range)
        {
            foreach (var side in Sides) if (!new Border(range, side).Visible) return 0;
            return -1;
        }

        public Border this[WdBorderType Index] => new Border(range, Index);
    }

    public class Border
    {
        private readonly Range range;
        private readonly string key;
        internal Border(Range range, WdBorderType side) { this.range = range; key = "Border." + side + "."; }

        private T Get<T>(string name, T dflt) => (T)range.Story.Get(range.Start, key + name, dflt);
        private void Set(string name, object value) => range.Story.Set(range.Start, range.End, key + name, value);

        public bool Visible { get => Get("Visible", true); set => Set("Visible", value); }
        public WdLineStyle LineStyle { get => Get("LineStyle", WdLineStyle.wdLineStyleSingle); set => Set("LineStyle", value); }
        public WdLineWidth LineWidth { get => Get("LineWidth", WdLineWidth.wdLineWidth050pt); set => Set("LineWidth", value); }
        public WdColor Color { get => Get("Color", WdColor.wdColorAutomatic); set => Set("Color", value); }
    }

    public partial class Font
    {
        public string NameAscii { get => Get("NameAscii", Name); set => Set("NameAscii", value); }
        public string NameBi { get => Get("NameBi", Name); set => Set("NameBi", value); }
    }
}
