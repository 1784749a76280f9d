// Stands in for Word's Selection (Microsoft.Office.Interop.Word): typing over the selection.
namespace Microsoft.Office.Interop.Word
{
    public partial class Selection
    {
        /// <summary>Replaces the selected text with Text and leaves the insertion point after it.</summary>
        public void TypeText(string Text)
        {
            var range = Range;
            range.Text = Text;
            range.Collapse(WdCollapseDirection.wdCollapseEnd);
            range.Select();
        }
    }
}
