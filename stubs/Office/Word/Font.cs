// Stands in for Word's Font (Microsoft.Office.Interop.Word.Font): character formatting held per character
// of a range, or on a style. Word's true is -1; a range whose characters differ reads wdUndefined.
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
            if (own != null) return own.TryGetValue(key, out var v) ? (T)v : dflt;
            int end = Math.Max(range.End, range.Start + 1);
            var values = Enumerable.Range(range.Start, Math.Min(end, range.Story.Length) - range.Start)
                .Where(i => !Story.IsMark(range.Story.Chars[i])).Select(i => range.Story.Get(i, "F." + key, null) ?? StyleValue(i, key) ?? dflt).Distinct().ToList();
            if (values.Count > 1) return Opt.Get<T>((int)WdConstants.wdUndefined, dflt);
            return values.Count == 0 || values[0] == null ? dflt : (T)values[0];
        }

        private object StyleValue(int i, string key)
        {
            var style = new Range(range.Story, i, i).Paragraphs.First?.get_Style() as Style;
            return style != null && style.FontProps.TryGetValue(key, out var v) ? v : null;
        }

        private void Set(string key, object value)
        {
            if (own != null) own[key] = value; else range.Story.Set(range.Start, range.End, "F." + key, value);
        }

        public int Hidden { get => Get("Hidden", 0); set => Set("Hidden", value); }
    }
}
