// Stands in for the parts of Word's object model (Microsoft.Office.Interop.Word) that paragraph
// numbering reads and writes on styles and list levels: complex-script font settings, widow control
// and page break before, a style's borders, its next style and same-style spacing, and the
// application's inch/point conversion.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1, wdLineStyleDot = 2, wdLineStyleDashSmallGap = 3, wdLineStyleDashLargeGap = 4, wdLineStyleDashDot = 5, wdLineStyleDouble = 7, wdLineStyleThinThickSmallGap = 10 }
    public enum WdLineWidth { wdLineWidth025pt = 2, wdLineWidth050pt = 4, wdLineWidth075pt = 6, wdLineWidth100pt = 8, wdLineWidth150pt = 12, wdLineWidth225pt = 18, wdLineWidth300pt = 24, wdLineWidth450pt = 36, wdLineWidth600pt = 48 }
    public enum WdBorderType { wdBorderTop = -1, wdBorderLeft = -2, wdBorderBottom = -3, wdBorderRight = -4 }

    public partial class Application
    {
        /// <summary>72 points to the inch.</summary>
        public float PointsToInches(float Points) => Points / 72f;
        public float InchesToPoints(float Inches) => Inches * 72f;
    }

    public partial class Font
    {
        public string NameBi { get => Get("NameBi", "Times New Roman"); set => Set("NameBi", value); }
        public float SizeBi { get => Get("SizeBi", 11f); set => Set("SizeBi", value); }
        public int BoldBi { get => Get("BoldBi", 0); set => Set("BoldBi", value); }
        public int ItalicBi { get => Get("ItalicBi", 0); set => Set("ItalicBi", value); }
    }

    public partial class ParagraphFormat
    {
        public int WidowControl { get => Get("WidowControl", -1); set => Set("WidowControl", value); }
        public int PageBreakBefore { get => Get("PageBreakBefore", 0); set => Set("PageBreakBefore", value); }
    }

    public partial class Style
    {
        private readonly Props borderProps = new Props();
        private object nextParagraphStyle;

        public Borders Borders => new Borders(borderProps);
        public bool NoSpaceBetweenParagraphsOfSameStyle { get; set; }

        /// <summary>The style of the paragraph Word starts after one of this style; the style itself until set.</summary>
        public object NextParagraphStyle
        {
            get => nextParagraphStyle == null ? this : styles.Resolve(nextParagraphStyle);
            set => nextParagraphStyle = value;
        }
    }

    /// <summary>Borders held in a property set: Enable, Shadow, the distances and one Border per side.</summary>
    public partial class Borders : IEnumerable
    {
        private readonly Props props;

        internal Borders(Props props) : this(v => props["Enable"] = v, () => props.TryGetValue("Enable", out var v) ? (int)v : 0)
        {
            this.props = props;
        }

        private T Get<T>(string key, T dflt) => props != null && props.TryGetValue(key, out var v) ? (T)v : dflt;

        public bool Shadow { get => Get("Shadow", false); set => props["Shadow"] = value; }
        public int DistanceFromLeft { get => Get("DistanceFromLeft", 4); set => props["DistanceFromLeft"] = value; }
        public int DistanceFromTop { get => Get("DistanceFromTop", 1); set => props["DistanceFromTop"] = value; }
        public int DistanceFromRight { get => Get("DistanceFromRight", 4); set => props["DistanceFromRight"] = value; }
        public int DistanceFromBottom { get => Get("DistanceFromBottom", 1); set => props["DistanceFromBottom"] = value; }

        public Border this[WdBorderType Index]
        {
            get
            {
                string key = "Border" + (int)Index;
                if (!props.TryGetValue(key, out var side)) props[key] = side = new Props();
                return new Border((Props)side, () => Enable = -1);
            }
        }

        public IEnumerator GetEnumerator() => new[] { WdBorderType.wdBorderTop, WdBorderType.wdBorderLeft, WdBorderType.wdBorderBottom, WdBorderType.wdBorderRight }.Select(t => this[t]).GetEnumerator();
    }

    /// <summary>One side of a border; giving it a line turns the borders on.</summary>
    public class Border
    {
        private readonly Props props;
        private readonly System.Action enable;
        internal Border(Props props, System.Action enable) { this.props = props; this.enable = enable; }

        private T Get<T>(string key, T dflt) => props.TryGetValue(key, out var v) ? (T)v : dflt;

        public WdLineStyle LineStyle
        {
            get => Get("LineStyle", WdLineStyle.wdLineStyleNone);
            set { props["LineStyle"] = value; if (value != WdLineStyle.wdLineStyleNone) enable(); }
        }
        public WdLineWidth LineWidth { get => Get("LineWidth", WdLineWidth.wdLineWidth050pt); set => props["LineWidth"] = value; }
        public WdColor Color { get => Get("Color", WdColor.wdColorAutomatic); set => props["Color"] = value; }
    }
}
