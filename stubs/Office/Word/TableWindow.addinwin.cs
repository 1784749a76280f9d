// Stands in for the table settings of Word's object model (Microsoft.Office.Interop.Word) that the
// table-insertion window reads and writes: row shading, repeated heading rows, breaking across pages,
// autofit, preferred width, table style, cell alignment, fonts for other scripts, a style's language.
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdTextureIndex { wdTextureNone = 0, wdTextureSolid = 1000 }
    public enum WdCellVerticalAlignment { wdCellAlignVerticalTop = 0, wdCellAlignVerticalCenter = 1, wdCellAlignVerticalBottom = 3 }
    public enum WdAutoFitBehavior { wdAutoFitFixed = 0, wdAutoFitContent = 1, wdAutoFitWindow = 2 }

    public partial class Shading
    {
        public WdColor ForegroundPatternColor { get => props.TryGetValue("Shading.Foreground", out var v) ? (WdColor)v : WdColor.wdColorAutomatic; set => props["Shading.Foreground"] = value; }
        public WdTextureIndex Texture { get => props.TryGetValue("Shading.Texture", out var v) ? (WdTextureIndex)v : WdTextureIndex.wdTextureNone; set => props["Shading.Texture"] = value; }
    }

    public partial class Row
    {
        /// <summary>The row's settings, held on its first character.</summary>
        private Props RowProps => Range.Story.Fmt[Range.Start];
        public Shading Shading => new Shading(RowProps);
        /// <summary>-1 when the row repeats at the top of each page.</summary>
        public int HeadingFormat { get => RowProps.TryGetValue("r.HeadingFormat", out var v) ? (int)v : 0; set => RowProps["r.HeadingFormat"] = value; }
        public int AllowBreakAcrossPages { get => RowProps.TryGetValue("r.AllowBreak", out var v) ? (int)v : -1; set => RowProps["r.AllowBreak"] = value; }
    }

    public partial class Table
    {
        public bool AllowAutoFit { get => (bool)Get("AllowAutoFit", true); set => Set("AllowAutoFit", value); }
        public void AutoFitBehavior(WdAutoFitBehavior Behavior) { Set("AutoFitBehavior", Behavior); AllowAutoFit = Behavior != WdAutoFitBehavior.wdAutoFitFixed; }
        public WdPreferredWidthType PreferredWidthType { get => (WdPreferredWidthType)Get("PreferredWidthType", WdPreferredWidthType.wdPreferredWidthAuto); set => Set("PreferredWidthType", value); }
        public float PreferredWidth { get => (float)Get("PreferredWidth", 0f); set => Set("PreferredWidth", value); }

        /// <summary>The table style; tables start without one.</summary>
        public object get_Style() => Get("Style", null) is string name ? Range.Document.Styles.Find(name) : null;
        public void set_Style(ref object Style) => Set("Style", Range.Document.Styles.Resolve(Style).NameLocal);
    }

    public partial class Cells
    {
        public WdCellVerticalAlignment VerticalAlignment
        {
            get => items.Select(c => c.VerticalAlignment).FirstOrDefault();
            set { foreach (var cell in items) cell.VerticalAlignment = value; }
        }

        /// <summary>Gives the cells the same width, their widths' total shared evenly.</summary>
        public void DistributeWidth()
        {
            float total = items.Sum(c => c.Width);
            foreach (var cell in items) cell.Width = total / items.Count;
        }
    }

    public partial class Cell
    {
        public WdCellVerticalAlignment VerticalAlignment { get => (WdCellVerticalAlignment)span.Story.Get(span.End - 1, "c.VerticalAlignment", WdCellVerticalAlignment.wdCellAlignVerticalTop); set => span.Story.Fmt[span.End - 1]["c.VerticalAlignment"] = value; }
    }

    public partial class Font
    {
        public string NameOther { get => Get("NameOther", Name); set => Set("NameOther", value); }
    }

    public partial class Style
    {
        public WdLanguageID LanguageID { get => FontProps.TryGetValue("LanguageID", out var v) ? (WdLanguageID)v : WdLanguageID.wdEnglishUS; set => FontProps["LanguageID"] = value; }
        public WdLanguageID LanguageIDFarEast { get => FontProps.TryGetValue("LanguageIDFarEast", out var v) ? (WdLanguageID)v : WdLanguageID.wdEnglishUS; set => FontProps["LanguageIDFarEast"] = value; }
    }
}
