// Stands in for Word's Borders, Border and Shading (Microsoft.Office.Interop.Word): each side of a table
// row or range keeps its own visibility, line style, width and colour on the text; a paragraph's borders
// and shading are held on its paragraph mark, a section's and a style's with the section or style.
using System;
using System.Collections;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// These enums hold only some of Word's members; WdBorderType lacks the diagonal sides, for
    /// one.
    /// </summary>
    public enum WdBorderType { wdBorderTop = -1, wdBorderLeft = -2, wdBorderBottom = -3, wdBorderRight = -4, wdBorderHorizontal = -5, wdBorderVertical = -6 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1, wdLineStyleDot = 2, wdLineStyleDashSmallGap = 3, wdLineStyleDouble = 7 }
    public enum WdLineWidth { wdLineWidth025pt = 2, wdLineWidth050pt = 4, wdLineWidth075pt = 6, wdLineWidth100pt = 8, wdLineWidth150pt = 12, wdLineWidth225pt = 18 }
    public enum WdTextureIndex { wdTextureNone = 0, wdTextureSolid = 1000 }

    public class Borders : IEnumerable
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

        public Border this[WdBorderType Index] => props != null ? new Border(props, Index) : new Border(range, Index);

        private readonly Action<int> set; private readonly Func<int> get;
        internal Borders(Action<int> set, Func<int> get) { this.set = set; this.get = get; }
        public int Enable { get => get(); set => set(value); }

        // A style's borders, held with the style: Enable, Shadow, the distances and its sides.
        private readonly Props props;

        internal Borders(Props props) : this(v => props["Enable"] = v, () => props.TryGetValue("Enable", out var v) ? (int)v : 0)
        {
            this.props = props;
        }

        /// <summary>
        /// Only a style's Borders has props. On a range's Borders, these getters give fixed
        /// defaults and the setters throw NullReferenceException, where Word sets the shadow and
        /// distances on the range.
        /// </summary>
        private T Get<T>(string key, T dflt) => props != null && props.TryGetValue(key, out var v) ? (T)v : dflt;

        public bool Shadow { get => Get("Shadow", false); set => props["Shadow"] = value; }
        public int DistanceFromLeft { get => Get("DistanceFromLeft", 4); set => props["DistanceFromLeft"] = value; }
        public int DistanceFromTop { get => Get("DistanceFromTop", 1); set => props["DistanceFromTop"] = value; }
        public int DistanceFromRight { get => Get("DistanceFromRight", 4); set => props["DistanceFromRight"] = value; }
        public int DistanceFromBottom { get => Get("DistanceFromBottom", 1); set => props["DistanceFromBottom"] = value; }

        public IEnumerator GetEnumerator() => new[] { WdBorderType.wdBorderTop, WdBorderType.wdBorderLeft, WdBorderType.wdBorderBottom, WdBorderType.wdBorderRight }.Select(t => this[t]).GetEnumerator();
    }

    public class Border
    {
        private readonly Range range;
        private readonly Props props;
        private readonly string key;
        internal Border(Range range, WdBorderType side) { this.range = range; key = "Border." + side + "."; }
        /// <summary>A side of a style's borders, held with the style.</summary>
        internal Border(Props props, WdBorderType side) { this.props = props; key = "Border." + side + "."; }

        private T Get<T>(string name, T dflt) => props != null ? (props.TryGetValue(key + name, out var v) ? (T)v : dflt) : (T)range.Story.Get(range.Start, key + name, dflt);
        private void Set(string name, object value) { if (props != null) props[key + name] = value; else range.Story.Set(range.Start, range.End, key + name, value); }

        /// <summary>
        /// With nothing set, a side reads as visible with a single line here. In Word, a range with
        /// no borders reads Visible false and wdLineStyleNone.
        /// </summary>
        public bool Visible { get => Get("Visible", true); set => Set("Visible", value); }
        public WdLineStyle LineStyle { get => Get("LineStyle", WdLineStyle.wdLineStyleSingle); set => Set("LineStyle", value); }
        public WdLineWidth LineWidth { get => Get("LineWidth", WdLineWidth.wdLineWidth050pt); set => Set("LineWidth", value); }
        public WdColor Color { get => Get("Color", WdColor.wdColorAutomatic); set => Set("Color", value); }
    }

    public class Shading
    {
        private readonly Props props;
        internal Shading(Props props) { this.props = props; }
        public WdColor BackgroundPatternColor { get => props.TryGetValue("Shading.Background", out var v) ? (WdColor)v : WdColor.wdColorAutomatic; set => props["Shading.Background"] = value; }

        public WdColor ForegroundPatternColor { get => props.TryGetValue("Shading.Foreground", out var v) ? (WdColor)v : WdColor.wdColorAutomatic; set => props["Shading.Foreground"] = value; }
        public WdTextureIndex Texture { get => props.TryGetValue("Shading.Texture", out var v) ? (WdTextureIndex)v : WdTextureIndex.wdTextureNone; set => props["Shading.Texture"] = value; }
    }
}
