// Stands in for Word's Styles and Style (Microsoft.Office.Interop.Word): the named styles of a document,
// each with its own font and paragraph settings. Built-in styles, always there in Word, come into being when first asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class Styles : IEnumerable
    {
        private readonly List<Style> items = new List<Style>();
        /// <summary>
        /// A new collection holds just these three styles and Count starts at 3. In Word, a
        /// document lists its built-in styles from the start.
        /// </summary>
        internal Styles() { Add("Normal"); Add("Default Paragraph Font", WdStyleType.wdStyleTypeCharacter); Add("Table Normal", WdStyleType.wdStyleTypeTable); }

        public int Count => items.Count;
        public Style this[object Index] => Resolve(Index);

        public Style Add(string Name, object Type = null)
        {
            if (Find(Name) != null) throw new COMException("A style with this name already exists.");
            var s = new Style(this, Name, Opt.Get(Type, WdStyleType.wdStyleTypeParagraph));
            items.Add(s);
            return s;
        }

        internal Style Find(string name) => items.FirstOrDefault(s => string.Equals(s.NameLocal, name, StringComparison.OrdinalIgnoreCase));

        internal Style Resolve(object style)
        {
            if (style is Style s) return s;
            if (style is int i && i < 0) style = (WdBuiltinStyle)i;
            if (style is WdBuiltinStyle b) { string name = BuiltinName(b); return Find(name) ?? Add(name); }
            // An index past the end, or 0, throws ArgumentOutOfRangeException from the list here,
            // where Word throws a COMException.
            if (style is int n) return items[n - 1];
            return Find(style as string) ?? throw new COMException("The requested member of the collection does not exist.");
        }

        private static string BuiltinName(WdBuiltinStyle b)
        {
            switch (b)
            {
                case WdBuiltinStyle.wdStyleNormal: return "Normal";
                case WdBuiltinStyle.wdStyleNormalTable: return "Table Normal";
                case WdBuiltinStyle.wdStyleDefaultParagraphFont: return "Default Paragraph Font";
                // The name is the enum name without its "wdStyle" prefix, with a space added only
                // before a final digit. wdStyleHeading1 gives "Heading 1", but wdStyleBodyText
                // gives "BodyText", where Word's style is named "Body Text".
                default: return System.Text.RegularExpressions.Regex.Replace(b.ToString().Substring(7), @"(\d)$", " $1");
            }
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public Style Add(string Name, ref object Type) => Add(Name, Type);

        internal void Remove(Style style) => items.Remove(style);
    }

    /// <summary>Gives the Style property next to the get_Style/set_Style methods that Word's interop offers both of.</summary>
    public abstract class StyleHolder
    {
        public object Style { get => ReadStyle(); set => WriteStyle(value); }
        internal abstract object ReadStyle();
        internal abstract void WriteStyle(object style);
    }

    public class Style
    {
        private readonly Styles styles;
        internal readonly Props FontProps = new Props();
        private readonly Props paraProps = new Props();
        private object baseStyle;

        internal Style(Styles styles, string name, WdStyleType type) { this.styles = styles; NameLocal = name; Type = type; }

        public string NameLocal { get; set; }
        public WdStyleType Type { get; }
        public Font Font => new Font(FontProps);
        public ParagraphFormat ParagraphFormat { get => new ParagraphFormat(paraProps); set => value?.CopyTo(new ParagraphFormat(paraProps)); }
        internal bool HasParagraphValue(string key) => paraProps.ContainsKey(key);

        public object get_BaseStyle() => baseStyle == null ? "" : (object)styles.Resolve(baseStyle);
        public void set_BaseStyle(ref object style) => baseStyle = style is string s && s.Length == 0 ? null : styles.Resolve(style);
        public override string ToString() => NameLocal;

        public int Priority { get; set; } = 99;
        /// <summary>True hides the style from the gallery and styles pane.</summary>
        public bool Visibility { get; set; }

        private readonly Props borderProps = new Props();
        private object nextParagraphStyle;

        public Borders Borders => new Borders(borderProps);

        /// <summary>Removes the style; its paragraphs read as Normal.</summary>
        public void Delete() => styles.Remove(this);
        public bool NoSpaceBetweenParagraphsOfSameStyle { get; set; }

        /// <summary>The style of the paragraph Word starts after one of this style; the style itself until set.</summary>
        public object NextParagraphStyle => nextParagraphStyle == null ? this : styles.Resolve(nextParagraphStyle);
        public void set_NextParagraphStyle(ref object style) => nextParagraphStyle = style;

        internal void CopyFrom(Style other)
        {
            foreach (var p in other.FontProps) FontProps[p.Key] = p.Value;
            foreach (var p in other.paraProps) paraProps[p.Key] = p.Value;
            foreach (var p in other.borderProps) borderProps[p.Key] = p.Value;
            NoSpaceBetweenParagraphsOfSameStyle = other.NoSpaceBetweenParagraphsOfSameStyle;
            if (other.baseStyle != null && styles.Find(other.baseStyle.ToString()) is Style b) baseStyle = b;
        }

        public WdLanguageID LanguageID { get => FontProps.TryGetValue("LanguageID", out var v) ? (WdLanguageID)v : WdLanguageID.wdEnglishUS; set => FontProps["LanguageID"] = value; }
        public WdLanguageID LanguageIDFarEast { get => FontProps.TryGetValue("LanguageIDFarEast", out var v) ? (WdLanguageID)v : WdLanguageID.wdEnglishUS; set => FontProps["LanguageIDFarEast"] = value; }

        /// <summary>The level of the list template the style is linked to; 0 when it is not linked to one.</summary>
        public int ListLevelNumber { get; set; }

        public void set_BaseStyle(object style) => set_BaseStyle(ref style);
    }
}
