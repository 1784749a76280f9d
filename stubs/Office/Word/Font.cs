// Stands in for Word's Font (Microsoft.Office.Interop.Word.Font): character formatting held per character
// of a range, or on a style. Word's true is -1; a range whose characters differ reads wdUndefined.
// ColorFormat gives the font's colour as RGB.
using System;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Font
    {
        private readonly Range range;
        private readonly Props own;
        internal Font(Range range) { this.range = range; }
        internal Font(Props own) { this.own = own; }

        private T Get<T>(string key, T dflt)
        {
            // A style's font gives the fallback for a key it does not set, not the value of its
            // base style, as Word's style inheritance would.
            if (own != null) return own.TryGetValue(key, out var v) ? (T)v : dflt;
            int end = Math.Max(range.End, range.Start + 1);
            var values = Enumerable.Range(range.Start, Math.Min(end, range.Story.Length) - range.Start)
                .Where(i => !Story.IsMark(range.Story.Chars[i])).Select(i => range.Story.Get(i, "F." + key, null) ?? StyleValue(i, key) ?? dflt).Distinct().ToList();
            if (values.Count > 1) return Opt.Get<T>((int)WdConstants.wdUndefined, dflt);
            return values.Count == 0 || values[0] == null ? dflt : (T)values[0];
        }

        private object StyleValue(int i, string key)
        {
            // Only the paragraph style is consulted; Word also applies character styles set on the
            // text.
            var style = new Range(range.Story, i, i).Paragraphs.First?.get_Style() as Style;
            return style != null && style.FontProps.TryGetValue(key, out var v) ? v : null;
        }

        private void Set(string key, object value)
        {
            if (own != null) own[key] = value; else range.Story.Set(range.Start, range.End, "F." + key, value);
        }

        public int Hidden { get => Get("Hidden", 0); set => Set("Hidden", value); }

        public string NameAscii { get => Get("NameAscii", Name); set => Set("NameAscii", value); }
        public string NameBi { get => Get("NameBi", Name); set => Set("NameBi", value); }

        /// <summary>Removes the range's own character formatting, leaving its style's.</summary>
        public void Reset()
        {
            if (own != null) { own.Clear(); return; }
            for (int i = range.Start; i < System.Math.Min(range.End, range.Story.Fmt.Count); i++)
                foreach (var key in range.Story.Fmt[i].Keys.Where(k => k.StartsWith("F.")).ToList()) range.Story.Fmt[i].Remove(key);
        }

        public int Bold { get => Get("Bold", 0); set => Set("Bold", value); }
        public int Italic { get => Get("Italic", 0); set => Set("Italic", value); }
        public int AllCaps { get => Get("AllCaps", 0); set => Set("AllCaps", value); }
        public int SmallCaps { get => Get("SmallCaps", 0); set => Set("SmallCaps", value); }
        public WdUnderline Underline { get => Get("Underline", WdUnderline.wdUnderlineNone); set => Set("Underline", value); }
        /// <summary>
        /// Calibri at 11 points is a fixed fallback here, where Word takes the font from the Normal
        /// style and the document defaults.
        /// </summary>
        public string Name { get => Get("Name", "Calibri"); set => Set("Name", value); }
        public float Size { get => Get("Size", 11f); set => Set("Size", value); }
        public WdColor Color { get => Get("Color", WdColor.wdColorAutomatic); set => Set("Color", value); }

        public float SizeBi { get => Get("SizeBi", 11f); set => Set("SizeBi", value); }
        public int BoldBi { get => Get("BoldBi", 0); set => Set("BoldBi", value); }
        public int ItalicBi { get => Get("ItalicBi", 0); set => Set("ItalicBi", value); }

        public string NameOther { get => Get("NameOther", Name); set => Set("NameOther", value); }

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
