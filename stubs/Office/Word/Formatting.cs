// Stands in for more of Word's character and paragraph formatting (Microsoft.Office.Interop.Word): the
// font settings and outline level the add-in's own code reads and writes, held like the others.
namespace Microsoft.Office.Interop.Word
{
    public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1, wdUnderlineWords = 2, wdUnderlineDouble = 3, wdUnderlineDotted = 4, wdUnderlineThick = 6, wdUnderlineDash = 7, wdUnderlineDotDash = 9, wdUnderlineDotDotDash = 10, wdUnderlineWavy = 11 }
    public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0, wdColorGreen = 32768, wdColorBlue = 16711680 }
    public enum WdOutlineLevel { wdOutlineLevel1 = 1, wdOutlineLevel2, wdOutlineLevel3, wdOutlineLevel4, wdOutlineLevel5, wdOutlineLevel6, wdOutlineLevel7, wdOutlineLevel8, wdOutlineLevel9, wdOutlineLevelBodyText }

    public partial class Font
    {
        public int Bold { get => Get("Bold", 0); set => Set("Bold", value); }
        public int Italic { get => Get("Italic", 0); set => Set("Italic", value); }
        public int AllCaps { get => Get("AllCaps", 0); set => Set("AllCaps", value); }
        public int SmallCaps { get => Get("SmallCaps", 0); set => Set("SmallCaps", value); }
        public WdUnderline Underline { get => Get("Underline", WdUnderline.wdUnderlineNone); set => Set("Underline", value); }
        public string Name { get => Get("Name", "Calibri"); set => Set("Name", value); }
        public float Size { get => Get("Size", 11f); set => Set("Size", value); }
        public WdColor Color { get => Get("Color", WdColor.wdColorAutomatic); set => Set("Color", value); }
    }

    public partial class ParagraphFormat
    {
        public WdOutlineLevel OutlineLevel { get => Get("OutlineLevel", WdOutlineLevel.wdOutlineLevelBodyText); set => Set("OutlineLevel", value); }
    }
}
