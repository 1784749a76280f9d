// Stands in for the parts of Word's object model (Microsoft.Office.Interop.Word) that paragraph
// numbering reads and writes on styles and list levels: complex-script font settings, widow control
// and page break before, a style's borders, its next style and same-style spacing, and the
// application's inch/point conversion.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class Application
    {
        /// <summary>72 points to the inch.</summary>
        public float PointsToInches(float Points) => Points / 72f;
        public float InchesToPoints(float Inches) => Inches * 72f;
    }

    public partial class Font
    {
        public float SizeBi { get => Get("SizeBi", 11f); set => Set("SizeBi", value); }
        public int BoldBi { get => Get("BoldBi", 0); set => Set("BoldBi", value); }
        public int ItalicBi { get => Get("ItalicBi", 0); set => Set("ItalicBi", value); }
    }

    public partial class ParagraphFormat
    {
        public float LeftIndent { get => Get("LeftIndent", 0f); set => Set("LeftIndent", value); }
        public float RightIndent { get => Get("RightIndent", 0f); set => Set("RightIndent", value); }
        /// <summary>Negative for a hanging indent.</summary>
        public float FirstLineIndent { get => Get("FirstLineIndent", 0f); set => Set("FirstLineIndent", value); }
        public int KeepWithNext { get => Get("KeepWithNext", 0); set => Set("KeepWithNext", value); }
        public int KeepTogether { get => Get("KeepTogether", 0); set => Set("KeepTogether", value); }
        public int WidowControl { get => Get("WidowControl", -1); set => Set("WidowControl", value); }
        public int PageBreakBefore { get => Get("PageBreakBefore", 0); set => Set("PageBreakBefore", value); }
    }

    public partial class Styles
    {
        internal void Remove(Style style) => items.Remove(style);
    }

    public partial class Style
    {
        private readonly Props borderProps = new Props();
        private object nextParagraphStyle;

        public Borders Borders => new Borders(borderProps);

        /// <summary>Removes the style; its paragraphs read as Normal.</summary>
        public void Delete() => styles.Remove(this);
        public bool NoSpaceBetweenParagraphsOfSameStyle { get; set; }

        /// <summary>The style of the paragraph Word starts after one of this style; the style itself until set.</summary>
        public object NextParagraphStyle => nextParagraphStyle == null ? this : styles.Resolve(nextParagraphStyle);
        public void set_NextParagraphStyle(ref object style) => nextParagraphStyle = style;
    }

    /// <summary>A style's borders, held with the style: Enable, Shadow, the distances and its sides.</summary>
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

        public IEnumerator GetEnumerator() => new[] { WdBorderType.wdBorderTop, WdBorderType.wdBorderLeft, WdBorderType.wdBorderBottom, WdBorderType.wdBorderRight }.Select(t => this[t]).GetEnumerator();
    }
}
