/*
 * Swaps the letterhead content in the active document's headers for templates fetched from the
 * admin web API. GetLetterheads first collects the content controls tagged as letterheads in the
 * first-page and primary headers, and ChangeLetterhead fills those lists before it decides
 * anything. Template lists are requested per office location and per active document language. If
 * no side offers more than one template, the content is replaced directly; otherwise a dialog lets
 * the user pick. Track changes stay off for the whole operation.
 */
using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.MultiLanguage;
using SoldeTo.Util;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Letterhead
{
    public partial class ExistingLetterhead
    {
        public List<ContentControl> FirstPageLetterheadContentControls { get; set; }

        public List<ContentControl> PrimaryLetterheadContentControls { get; set; }

        /// <summary>
        /// Refills both public lists on every call, keeping only controls whose Tag equals the
        /// letterhead tag, so other controls in the same headers are never touched.
        /// </summary>
        private void GetLetterheads()
        {
            LetterheadToggler letterheadToggler = new LetterheadToggler();

            PrimaryLetterheadContentControls = letterheadToggler.GetHeaderContentControls(WdHeaderFooterIndex.wdHeaderFooterPrimary)
                .Where(x => x.Tag == Constant.LxLetterhead)
                .ToList();

            FirstPageLetterheadContentControls = letterheadToggler.GetHeaderContentControls(WdHeaderFooterIndex.wdHeaderFooterFirstPage)
                .Where(x => x.Tag == Constant.LxLetterhead)
                .ToList();
        }

        /// <summary>
        /// Returns true only when the selection dialog was shown and cancelled. It returns false
        /// when the document has no letterhead controls, when no templates exist, or when a
        /// replacement was done.
        /// </summary>
        public bool ChangeLetterhead(int officeLocationId)
        {
            bool isCanceled = false;
            // The using block ensures the disabler is disposed even on the early return below. It
            // is created before any header is read or replaced.
            using (TrackChangesDisabler trackChangesDisabler = new TrackChangesDisabler(ThisAddIn.Instance.Application.ActiveDocument))
            {
                trackChangesDisabler.DisableTrackChanges();

                GetLetterheads();

                bool firstPageExists = FirstPageLetterheadContentControls.Count > 0;
                bool primaryExists = PrimaryLetterheadContentControls.Count > 0;

                // A document without letterhead controls in either header skips every web call and
                // falls through to return false.
                if (firstPageExists || primaryExists)
                {
                    List<TemplateListModel> firstPageLetterheads = AdminPanelWebApi.GetTemplateList(TemplateType.LETTERHEAD,
                                                                                                        null,
                                                                                       (int)MLanguageUtil.ActiveDocumentLanguage,
                                                                                                    officeLocationId,
                                                                                              LetterheadType.FirstPages);
                    List<TemplateListModel> primaryLetterheads = AdminPanelWebApi.GetTemplateList(TemplateType.LETTERHEAD,
                                                                                                        null,
                                                                                       (int)MLanguageUtil.ActiveDocumentLanguage,
                                                                                                    officeLocationId,
                                                                                                 LetterheadType.Primary);

                    // Returning here still leaves the using block, so the disabler is disposed.
                    if (firstPageLetterheads.Count == 0 && primaryLetterheads.Count == 0)
                    {
                        return false;
                    }

                    // No choice is needed when each side has zero or one template. For example,
                    // counts 1 and 0 fetch only the first-page XML and replace only the first-page
                    // controls. Counts 1 and 2 go to the dialog instead.
                    if (firstPageLetterheads.Count <= 1 && primaryLetterheads.Count <= 1)
                    {
                        string firstPageXml = firstPageLetterheads.Count > 0 ? AdminPanelWebApi.GetTemplateAsXml(firstPageLetterheads[0].Id) : null;
                        string primaryXml = primaryLetterheads.Count > 0 ? AdminPanelWebApi.GetTemplateAsXml(primaryLetterheads[0].Id) : null;
                        if (firstPageXml != null)
                        {
                            ReplaceLetterheadContent(FirstPageLetterheadContentControls, firstPageXml);
                        }
                        if (primaryXml != null)
                        {
                            ReplaceLetterheadContent(PrimaryLetterheadContentControls, primaryXml);
                        }
                    }
                    else
                    {
                        LetterheadDialog letterheadDialog = new LetterheadDialog();
                        letterheadDialog.PopulateTemplates(firstPageLetterheads, primaryLetterheads);
                        // Passes which header kinds actually hold letterhead controls, so the
                        // dialog can restrict the check boxes to those kinds.
                        letterheadDialog.DisableCheckBoxes(firstPageExists, primaryExists);

                        letterheadDialog.ShowDialog();

                        if (letterheadDialog.ResultOk)
                        {
                            // Replacement is driven by which controls exist in the document, not
                            // by which lists had templates. The ids come from the dialog's
                            // selection.
                            if (firstPageExists)
                            {
                                string firstPageXml = AdminPanelWebApi.GetTemplateAsXml(letterheadDialog.FirstPageId);
                                ReplaceLetterheadContent(FirstPageLetterheadContentControls, firstPageXml);
                            }
                            if (primaryExists)
                            {
                                string primaryXml = AdminPanelWebApi.GetTemplateAsXml(letterheadDialog.PrimaryId);
                                ReplaceLetterheadContent(PrimaryLetterheadContentControls, primaryXml);
                            }
                        }
                        else
                        {
                            isCanceled = true;
                        }
                    }
                }
            }

            return isCanceled;
        }
    }
}
