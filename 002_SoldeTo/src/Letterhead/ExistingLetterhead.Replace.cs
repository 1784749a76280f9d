using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Util;

namespace SoldeTo.Letterhead
{
    public partial class ExistingLetterhead
    {
        /// <summary>
        /// Puts the letterhead design (WordprocessingML) in place of each control's content, then
        /// fills the letterhead's fields for the office the pane answers name.
        /// </summary>
        private void ReplaceLetterheadContent(List<ContentControl> letterheadControls, string xml)
        {
            foreach (ContentControl cc in letterheadControls)
            {
                cc.Range.Text = string.Empty;
                DocumentUtils.InsertXMLWithoutExtraParagraphOriginal(cc, xml);
            }
            PaneDTO answers = TaskPaneUtil.LoadAnswers();
            PaneUtils.PopulateLetterheadContentControls(ThisAddIn.Instance.Application.ActiveDocument, answers?.OfficeLocationId, answers?.OriginalOfficeLocationId);
        }
    }
}
