using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common.Models;
using SoldeTo.Util;

namespace SoldeTo.Addenda
{
    public partial class AddendaInsert
    {
        /// <summary>
        /// Worked out from the selection when the window opens.
        /// </summary>
        private AddendaOptionConfiguration addendaOptionConfiguration;

        /// <summary>
        /// The types typed in by hand for the addenda already in the document (the Tag of each
        /// "Addenda title" control), so they are offered again.
        /// </summary>
        private void LoadManualCustomAddendaType()
        {
            ManualAddendaType = ThisAddIn.Instance.Application.ActiveDocument.Content.ContentControls.Cast<ContentControl>()
                .Where(cc => cc.Title == "Addenda title" && !string.IsNullOrWhiteSpace(cc.Tag))
                .Select(cc => cc.Tag)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// A cross-reference to the new addendum at the cursor: its type and number, linked to
        /// the addendum's bookmark; the number is set by UpdateAddendaCrossReferences.
        /// </summary>
        private void InsertXRef(string type, string bookmarkName)
        {
            if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(bookmarkName)) return;

            var range = ThisAddIn.Instance.Application.Selection.Range;
            range.Collapse(WdCollapseDirection.wdCollapseEnd);
            range.Text = $"{type} 1";
            var oldSize = range.Font.Size;
            ThisAddIn.Instance.Application.ActiveDocument.Hyperlinks.Add(range, $"#{bookmarkName}");
            range.Style = Utils.GetOrCreateAddendaCrossReferenceCharacterStyle();
            range.Font.Size = oldSize;
        }
    }
}
