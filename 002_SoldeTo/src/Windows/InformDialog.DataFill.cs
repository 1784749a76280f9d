using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Windows.Inform;

namespace SoldeTo.Windows
{
    public partial class InformDialog
    {
        /// <summary>
        /// Fills the affidavit-of-service controls (tag LX-INFORM-AOS) whose title names a field of
        /// the dialog's result.
        /// </summary>
        public static void FillAOSPlaceholders(Document document, AOSDialogResult result)
        {
            var values = new Dictionary<string, string>
            {
                ["Documents Served"] = result.DocumentsServed,
                ["Served By"] = result.ServedBy,
                ["City"] = result.City,
                ["Region"] = result.Region,
            };
            foreach (var cc in document.GetAllContentControls("LX-INFORM-AOS").ToList())
            {
                if (cc.Title != null && values.TryGetValue(cc.Title, out var value) && !cc.IsContentControlDeleted())
                    cc.UpdateContentControl(value.SpaceIfEmpty());
            }
        }

        /// <summary>
        /// Without a client lawyer from the matter, the "Our Lawyers" controls (tag
        /// LX-INFORMLAWYER) list the authors' names, one a line.
        /// </summary>
        public static void FillOurLawyersWithAuthors(Document document, IEnumerable<AuthorDTO> authors)
        {
            var options = InformOptionsDialog.GetOptions();
            string names = string.Join("\u000B", (authors ?? Enumerable.Empty<AuthorDTO>()).Select(a => a.FullName));
            foreach (var cc in document.GetAllContentControls("LX-INFORMLAWYER").ToList())
            {
                if (cc.Title?.ToLower() == "our lawyers" && !cc.IsContentControlDeleted())
                {
                    cc.UpdateContentControl(names.SpaceIfEmpty());
                    if (options?.LawyerNameBoldface == true)
                        cc.Range.Font.Bold = -1;
                }
            }
        }
    }
}
