// Stands in for Word's built-in dialogs (Microsoft.Office.Interop.Word: Dialogs, Dialog), run without
// showing them: the style dialog applies its Name to the selection; the borders-and-shading dialog keeps
// the settings as they stand.
namespace Microsoft.Office.Interop.Word
{
    public enum WdWordDialogTab { wdDialogFormatBordersAndShadingTabBorders = 700, wdDialogFormatBordersAndShadingTabPageBorder = 701, wdDialogFormatBordersAndShadingTabShading = 702 }
    public enum WdWordDialog { wdDialogFormatStyle = 180, wdDialogFormatBordersAndShading = 189 }

    /// <summary>A built-in dialog run without showing it: the style dialog applies Name to the selection.</summary>
    public class Dialog
    {
        private readonly Application application;
        private readonly WdWordDialog type;
        internal Dialog(Application application, WdWordDialog type) { this.application = application; this.type = type; }
        public string Name { get; set; }
        public int Execute()
        {
            if (type == WdWordDialog.wdDialogFormatStyle) application.Selection.Range.set_Style(Name);
            return -1;
        }

        public WdWordDialogTab DefaultTab { get; set; }

        /// <summary>Nobody answers a dialog here: it closes as with OK (-1), the settings as they stand.</summary>
        public int Show(ref object TimeOut) => Execute();
    }

    public class Dialogs
    {
        private readonly Application application;
        internal Dialogs(Application application) { this.application = application; }
        public Dialog this[WdWordDialog Type] => new Dialog(application, Type);
    }
}
