using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// What the keep together window's OK does: writes keep lines together and keep with next
        /// to the paragraphs of the selection.
        /// </summary>
        public static void SetKeepTogether(bool? keepLinesTogether, bool? keepWithNext)
        {
            Word.Range r = Globals.ThisAddIn.Application.Selection.Range;
            // Both settings are written to the whole current selection, replacing mixed values. An
            // indeterminate box counts as off.
            r.ParagraphFormat.KeepTogether = keepLinesTogether.GetValueOrDefault() ? -1 : 0;
            r.ParagraphFormat.KeepWithNext = keepWithNext.GetValueOrDefault() ? -1 : 0;
        }
    }
}
