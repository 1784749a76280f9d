/*
 * Turns a letterhead on or off in the active Word document and keeps the LX-LETTERHEAD-ON document
 * property and the PaperType and PreOverlayPaperType variables in step. ToggleLetterhead
 * unprotects the document, disables track changes, calls RemoveLegacyLetterhead, and then reads
 * the property to choose between RemoveLetterhead and AddLetterhead. Adding fetches first-page and
 * primary template lists and lets the dialog choose. InsertLetterhead then wraps each template's
 * XML in a rich-text content control tagged LX-LETTERHEAD at the end of each eligible section
 * header. Removal finds the tagged controls through GetHeaderContentControls and deletes them.
 * AddSectionLetterhead rewrites one section's headers from a template cached per instance by id.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;
using SoldeTo.MultiLanguage;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows.ParagraphNumbering;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeTo.Letterhead
{
    using Common = SoldeTo.Common.General;

    public partial class LetterheadToggler
    {
        /// <summary>
        /// Captured once from the active document when the toggler is built, so a toggler created
        /// before the user switches documents keeps working on the earlier one;
        /// AddSectionLetterhead and the static methods do not use it.
        /// </summary>
        private Document document;
        /// <summary>
        /// The exact strings stored in LX-LETTERHEAD-ON; any other stored value, or no value,
        /// counts as neither on nor off.
        /// </summary>
        public const string TRUE = "true";
        private const string FALSE = "false";

        /// <summary>
        /// Template XML keyed by template id, filled by AddSectionLetterhead so repeated calls on
        /// this instance for the same template fetch it from AdminPanelWebApi only once.
        /// </summary>
        private Dictionary<int, string> letterheadTemplates;

        public LetterheadToggler()
        {
            letterheadTemplates = new Dictionary<int, string>();
            this.document = ThisAddIn.Instance.Application.ActiveDocument;
        }

        /// <summary>
        /// Toggle letterhead
        /// </summary>
        /// <param name="saveProperty">Whether to save this property to the document</param>
        public void ToggleLetterhead(bool saveProperty = true, bool isMultiPrint = false, ProtectionManager protectionManager = null)
        {
            // In a multi-print run the caller's ProtectionManager is reused and left for the
            // caller to reprotect; otherwise a fresh one is made here and reprotected at the end.
            // With isMultiPrint true but no manager passed, a fresh one is made and not
            // reprotected.
            ProtectionManager protection = null;

            if (isMultiPrint == true && protectionManager != null)
            {
                protection = protectionManager;
            }
            else
            {
                protection = new ProtectionManager(this.document, false);
            }

            // Must come first: InsertLetterhead only touches headers when ProtectionType is
            // wdNoProtection, so a document left protected would get no letterhead at all.
            protection.UnprotectIfNeeded(true);

            // Read before anything is changed, so the direction of the toggle follows the saved
            // property rather than what the headers currently hold.
            string letterheadProperty = DocumentPropertyUtil.ReadProperty("LX-LETTERHEAD-ON");

            // Track changes stay off for the whole removal or insert, and the disabler is disposed
            // even if either throws; in multi-print it receives the shared ProtectionManager.
            using (var trDisabler = new TrackChangesDisabler(this.document, isMultiPrint == true ? protectionManager : null))
            {
                trDisabler.DisableTrackChanges();

                // When RemoveLegacyLetterhead returns true, this call never adds a letterhead:
                // PaperType is restored from PreOverlayPaperType (empty when unset), and any
                // current letterhead is removed only if the property says it is on.
                bool isLegacy = RemoveLegacyLetterhead();

                if (isLegacy == true)
                {
                    Utils.SetDocumentVariable(document, "PaperType",
                        Utils.GetDocumentVariable(document, "PreOverlayPaperType") ?? string.Empty);
                    if (letterheadProperty == TRUE)
                    {
                        RemoveLetterhead(saveProperty);
                    }
                }
                else
                {
                    // The property alone sets the direction: "true" removes, while "false", a
                    // missing property or any other value adds.
                    if (letterheadProperty == TRUE)
                        RemoveLetterhead(saveProperty);
                    else
                        AddLetterhead(saveProperty);
                }
            }

            if (isMultiPrint == false)
            {
                protection.ReProtectIfNeeded();
            }
        }

        private void AddLetterhead(bool saveProperty)
        {
            CurrentAuthorSettings curAuth = CurrentAuthorSettings.Current;

            // Both lists are fetched for the current author's company and the active document
            // language, one per letterhead type, before any window appears.
            List<TemplateListModel> firstTemplatesSource = AdminPanelWebApi.GetTemplateList(TemplateType.Letterhead, curAuth.CompanyId, (int)MLanguageUtil.ActiveDocumentLanguage, letterheadType: LetterheadType.FirstPage);
            List<TemplateListModel> primaryTemplatesSource = AdminPanelWebApi.GetTemplateList(TemplateType.Letterhead, curAuth.CompanyId, (int)MLanguageUtil.ActiveDocumentLanguage, letterheadType: LetterheadType.Primary);
            ChooseAndInsertLetterhead(saveProperty, firstTemplatesSource, primaryTemplatesSource);
        }

        /// <summary>
        /// The letterhead window and the insert of what it picks; a method of its own, so that a
        /// host that cannot load the window (WPF) still fetches the lists.
        /// </summary>
        private void ChooseAndInsertLetterhead(bool saveProperty, List<TemplateListModel> firstTemplatesSource, List<TemplateListModel> primaryTemplatesSource)
        {
            // The dialog is always created and filled, but shown only when a list offers a real
            // choice. For example, 1 first-page and 3 primary templates show the window, 1 and 0
            // accept at once through OnOkButtonClick, and 0 and 0 do neither, leaving ResultOk as
            // the dialog had it on creation.
            LetterheadDialog letterheadDialog = new LetterheadDialog();
            letterheadDialog.PopulateTemplates(firstTemplatesSource, primaryTemplatesSource);

            if (firstTemplatesSource.Count > 1 || primaryTemplatesSource.Count > 1)
                letterheadDialog.ShowDialog();
            else if (firstTemplatesSource.Count == 1 || primaryTemplatesSource.Count == 1)
                letterheadDialog.OnOkButtonClick(null, null);

            // Runs whether the window was shown, skipped or cancelled, and before the insert.
            ParagraphNumberingToolbarManager.Instance.RestoreWindowIfNecessary();
            if (letterheadDialog.ResultOk == true)
            {
                InsertLetterhead(saveProperty, letterheadDialog.FirstPageId, letterheadDialog.PrimaryId, letterheadDialog.AddToFirstPage, letterheadDialog.AddToPrimary);
            }
        }

        internal void InsertLetterhead(bool saveProperty, int firstPageId, int primaryId, bool addToFirstPage, bool addToPrimary)
        {
            try
            {
                // An id of zero or less means no template for that header: its XML stays null and
                // the matching branch below is skipped, as is one whose XML is blank. Each
                // template is fetched once and reused for every section.
                string firstPageLetterhead = (firstPageId > 0) ? AdminPanelWebApi.GetTemplateAsXml(firstPageId) : null;
                string primaryPageLetterhead = (primaryId > 0) ? AdminPanelWebApi.GetTemplateAsXml(primaryId) : null;
                // Gathers the controls nested in every inserted letterhead across all sections, so
                // that they are filled in one pass after the loop.
                List<ContentControl> letterheadCCs = new List<ContentControl>();

                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Disabled Screen Updating (LetterheadToggler.cs > InsertLetterhead)");
                }
                // If any protection remains, nothing happens here: no insert, no property change
                // and no PaperType change.
                if (document.ProtectionType == WdProtectionType.wdNoProtection)
                {
                    // Screen updating is off only for the section loop; the finally turns it back
                    // on even when an insert fails.
                    ThisAddIn.Instance.Application.ScreenUpdating = false;
                    if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                    {
                        Logger.Log("Disabled Screen Updating (LetterheadToggler.cs > InsertLetterhead)");
                    }
                    try
                    {
                        foreach (Section section in document.Sections)
                        {
                            // Skip continuous sections, sections with .Skip Letterhead set
                            if (Utils.IsSectionContinous(section, document) == false && Utils.SkipLetterheadOnThisSection(section) == false)
                            {
                                // The first-page header is used only when it was requested and its
                                // template XML is not blank.
                                if (addToFirstPage && !string.IsNullOrWhiteSpace(firstPageLetterhead))
                                {
                                    // Set DifferentFirstPageHeaderFooter property to true.
                                    section.PageSetup.DifferentFirstPageHeaderFooter = -1;

                                    // A header still linked to the previous section shares that
                                    // section's content, so only unlinked headers get their own
                                    // control. DifferentFirstPageHeaderFooter above is set either
                                    // way.
                                    if (section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious == false)
                                    {
                                        Range hRange = section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range;
                                        // The header's first paragraph format is captured here and
                                        // reapplied after the insert, so any change the template
                                        // XML makes to its indents, spacing, alignment or tabs is
                                        // undone.
                                        Paragraph firstParagraph = hRange.Paragraphs.First;
                                        LetterheadParagraphFormat fpLpFormat = new LetterheadParagraphFormat
                                        {
                                            LeftIndent = firstParagraph.Format.LeftIndent,
                                            RightIndent = firstParagraph.Format.RightIndent,
                                            SpaceBefore = firstParagraph.Format.SpaceBefore,
                                            SpaceAfter = firstParagraph.Format.SpaceAfter,
                                            Aligment = firstParagraph.Format.Alignment,
                                            FirstLineIndent = firstParagraph.Format.FirstLineIndent,
                                            TabStops = firstParagraph.Format.TabStops,
                                        };
                                        // Collapsing to the end places the new control after the
                                        // header's existing text instead of replacing it.
                                        hRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                                        ContentControl fplContentControl = document.ContentControls
                                            .Add(WdContentControlType.wdContentControlRichText, hRange);
                                        // RemoveLetterhead and AddSectionLetterhead find the
                                        // controls to delete by this tag.
                                        fplContentControl.Tag = "LX-LETTERHEAD";
                                        Common.DocumentUtils.InsertXMLWithoutExtraParagraphOriginal(fplContentControl, firstPageLetterhead);
                                        // Adds the controls nested in the letterhead, including
                                        // those inside its text-box shapes, not the letterhead
                                        // control itself.
                                        letterheadCCs.AddRange(GetContentControls(fplContentControl));
                                        firstParagraph.Format.LeftIndent = fpLpFormat.LeftIndent;
                                        firstParagraph.Format.RightIndent = fpLpFormat.RightIndent;
                                        firstParagraph.Format.SpaceBefore = fpLpFormat.SpaceBefore;
                                        firstParagraph.Format.SpaceAfter = fpLpFormat.SpaceAfter;
                                        firstParagraph.Format.Alignment = fpLpFormat.Aligment;
                                        firstParagraph.Format.FirstLineIndent = fpLpFormat.FirstLineIndent;
                                        firstParagraph.Format.TabStops = fpLpFormat.TabStops;
                                    }
                                }
                                // The primary header has no different-first-page switch to set, so
                                // its link check is part of the condition.
                                if (addToPrimary && !string.IsNullOrWhiteSpace(primaryPageLetterhead)
                                    && !section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious)
                                {
                                    Range hRange = section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                                    Paragraph firstParagraph = hRange.Paragraphs.First;
                                    LetterheadParagraphFormat pLpFormat = new LetterheadParagraphFormat
                                    {
                                        LeftIndent = firstParagraph.Format.LeftIndent,
                                        RightIndent = firstParagraph.Format.RightIndent,
                                        SpaceBefore = firstParagraph.Format.SpaceBefore,
                                        SpaceAfter = firstParagraph.Format.SpaceAfter,
                                        Aligment = firstParagraph.Format.Alignment,
                                        FirstLineIndent = firstParagraph.Format.FirstLineIndent,
                                        TabStops = firstParagraph.Format.TabStops,
                                    };
                                    hRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                                    ContentControl plContentControl = document.ContentControls
                                        .Add(WdContentControlType.wdContentControlRichText, hRange);
                                    plContentControl.Tag = "LX-LETTERHEAD";
                                    Common.DocumentUtils.InsertXMLWithoutExtraParagraphOriginal(plContentControl, primaryPageLetterhead);
                                    letterheadCCs.AddRange(GetContentControls(plContentControl));
                                    firstParagraph.Format.LeftIndent = pLpFormat.LeftIndent;
                                    firstParagraph.Format.RightIndent = pLpFormat.RightIndent;
                                    firstParagraph.Format.SpaceBefore = pLpFormat.SpaceBefore;
                                    firstParagraph.Format.SpaceAfter = pLpFormat.SpaceAfter;
                                    firstParagraph.Format.Alignment = pLpFormat.Aligment;
                                    firstParagraph.Format.FirstLineIndent = pLpFormat.FirstLineIndent;
                                    firstParagraph.Format.TabStops = pLpFormat.TabStops;
                                }                            
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged; the compatibility-mode error goes on to its handler below, and
                        // any other failure leaves before the letterhead is marked as on.
                        Logger.LogException(ex);
                        if (ex is NotImplementedException)
                            throw;
                        return;
                    }
                    finally
                    {
                        ThisAddIn.Instance.Application.ScreenUpdating = true;
                        if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                        {
                            Logger.Log("Enabled Screen Updating (LetterheadToggler.cs > InsertLetterhead)");
                        }
                    }
                    // BaseUtils.UndoNotAllowed stays true while the nested controls are filled,
                    // the property is saved and the pane answers are applied; the outer finally
                    // clears it again on every exit.
                    BaseUtils.UndoNotAllowed = true;

                    // Filling runs only when the letterheads brought nested controls; a letterhead
                    // of plain content skips it.
                    if (letterheadCCs.Count > 0)
                    {
                        FillLetterheadContentControls(letterheadCCs);
                    }

                    // With saveProperty false, LX-LETTERHEAD-ON keeps its old value, so the next
                    // ToggleLetterhead makes the same choice as this one.
                    if (saveProperty)
                    {
                        DocumentPropertyUtil.SaveShortProperty("LX-LETTERHEAD-ON", TRUE, true);
                    }

                    // Both office location ids are null when no pane answers are loaded.
                    // Population works on the application's active document, not on the captured
                    // field.
                    PaneDTO panelDTO = TaskPaneUtil.LoadAnswers();
                    int? originalOfficeLocationId = panelDTO?.OriginalOfficeLocationId;
                    int? productionOfficeLocationId = panelDTO?.OfficeLocationId;
                    Common.PaneUtils.PopulateLetterheadContentControls(
                        ThisAddIn.Instance.Application.ActiveDocument,
                        productionOfficeLocationId,
                        originalOfficeLocationId);

                    BaseUtils.UndoNotAllowed = false;

                    // Set PaperType document variable
                    Utils.SetDocumentVariable(document, "PreOverlayPaperType",
                        Utils.GetDocumentVariable(document, "PaperType") ?? "plain");
                    Utils.SetDocumentVariable(document, "PaperType", "letterhead");
                }
            }
            catch (NotImplementedException)
            {
                // A NotImplementedException, whether rethrown from the loop or raised elsewhere in
                // the try, hands ShowCompatibilityModeError an unstarted task that repeats this
                // insert with the same arguments.
                DocumentUtil.ShowCompatibilityModeError(new System.Threading.Tasks.Task(() => { InsertLetterhead(saveProperty, firstPageId, primaryId, addToFirstPage, addToPrimary); }));
            }
            finally
            {
                // Runs on every exit, including the early return after a logged failure and the
                // compatibility-mode path.
                BaseUtils.UndoNotAllowed = false;
            }
        }

        /// <summary>
        /// The letter pane's OK run on the letterhead's own content controls; a method of its own,
        /// as the pane is WPF.
        /// </summary>
        private static void FillLetterheadContentControls(List<ContentControl> letterheadCCs)
        {
            // A fresh TemplateLetterUserControl is created on each call. The controls are
            // published through the static Common.PaneUtils.UsedContentControls only while
            // OKHandler runs and are reset to null afterwards; if OKHandler throws, the reset does
            // not run.
            TemplateLetterUserControl templateLetterUserControl = new TemplateLetterUserControl();
            Common.PaneUtils.UsedContentControls = letterheadCCs.ToList<object>();
            templateLetterUserControl.OKHandler();
            Common.PaneUtils.UsedContentControls = null;
        }

        /// <summary>
        /// Returns the controls inside the letterhead's range plus those in the text frames of
        /// shapes within it. A shape whose text frame cannot be read throws and is skipped, so one
        /// odd shape does not stop the rest.
        /// </summary>
        private List<ContentControl> GetContentControls(ContentControl letterheadCc)
        {
            List<ContentControl> ccs = new List<ContentControl>();
            ccs.AddRange(letterheadCc.Range.ContentControls.Cast<ContentControl>());

            foreach (Microsoft.Office.Interop.Word.Shape shape in letterheadCc.Range.ShapeRange)
            {
                try
                {
                    ccs.AddRange(shape.TextFrame.TextRange.ContentControls.Cast<ContentControl>());
                }
                catch (Exception) { }
            }
            return ccs;
        }

        private void RemoveLetterhead(bool saveProperty)
        {
            // Checks every control in the unlinked primary and first-page headers of
            // non-continuous sections, but deletes only those tagged LX-LETTERHEAD in sections not
            // marked to skip; all other controls stay.
            List<ContentControl> ccs = GetHeaderContentControls(WdHeaderFooterIndex.wdHeaderFooterPrimary);
            ccs.AddRange(GetHeaderContentControls(WdHeaderFooterIndex.wdHeaderFooterFirstPage));

            // Cache based on section index
            Dictionary<int, bool> skipSectionLetterheadCache = new Dictionary<int, bool>();

            if (ccs.Count > 0)
            {
                foreach (ContentControl cc in ccs)
                {
                    if (cc.Tag == "LX-LETTERHEAD")
                    {
                        Section section = cc.Range.Sections[1];

                        // Get cached 'Skip Letterhead' flag else evaluate & cache for this section
                        if (skipSectionLetterheadCache.TryGetValue(section.Index, out bool skipLetterhead) == false)
                        {
                            skipLetterhead = Utils.SkipLetterheadOnThisSection(section);
                            skipSectionLetterheadCache[section.Index] = skipLetterhead;
                        }

                        // Delete the CC if Skip Letterhead = false
                        if (skipLetterhead == false)
                        {
                            // Delete(true) removes the control together with its contents.
                            cc.Delete(true);
                        }
                    }
                }
            }

            // The property is written as off even when skipped sections still hold letterhead
            // controls.
            if (saveProperty)
            {
                DocumentPropertyUtil.SaveShortProperty("LX-LETTERHEAD-ON", FALSE, true);
            }

            // PaperType returns to the value saved at insert time, or to empty when none was
            // saved; PreOverlayPaperType itself is left in place.
            Utils.SetDocumentVariable(document, "PaperType",
                Utils.GetDocumentVariable(document, "PreOverlayPaperType") ?? string.Empty);
        }

        /// <summary>
        /// Saves the document property that marks the letterhead as added
        /// </summary>
        /// <param name="state">true - forcibly true, false - forcibly false, null - remove</param>
        public static void SetLetterheadProperty(bool? state)
        {
            // Once the property is removed, GetLetterheadProperty returns null and the next
            // ToggleLetterhead adds a letterhead.
            if (state != null)
            {
                DocumentPropertyUtil.SaveShortProperty("LX-LETTERHEAD-ON", state == true ? TRUE : FALSE, true);
            }
            else
            {
                DocumentPropertyUtil.RemoveShortProperty("LX-LETTERHEAD-ON");
            }
        }

        public static bool? GetLetterheadProperty()
        {
            // There are three states: true and false only for the exact stored strings, and null
            // for a missing or unrecognised value.
            string letterheadProperty = DocumentPropertyUtil.ReadProperty("LX-LETTERHEAD-ON");

            if (letterheadProperty == TRUE)
                return true;
            else if (letterheadProperty == FALSE)
                return false;

            return null;
        }
        public List<ContentControl> GetHeaderContentControls(WdHeaderFooterIndex headerIndex)
        {
            // Returns every control in the given header of each non-continuous section, untagged
            // ones included. Linked headers are left out because their content belongs to an
            // earlier section.
            List<ContentControl> ccs = new List<ContentControl>();

            foreach (Section section in document.Sections)
            {
                if (Utils.IsSectionContinous(section, document) == false)
                {
                    HeaderFooter hf = section.Headers[headerIndex];
                    // there is content here
                    if (hf.LinkToPrevious == false)
                    {
                        foreach (ContentControl cc in hf.Range.ContentControls)
                        {
                            ccs.Add(cc);
                        }
                    }
                }
            }

            return ccs;
        }

        /// <summary>
        /// Unlike the public overload, this one reads a single section's header without checking
        /// link state or continuity; AddSectionLetterhead unlinks both headers before calling it.
        /// </summary>
        private List<ContentControl> GetHeaderContentControls(WdHeaderFooterIndex headerIndex, Section section)
        {
            List<ContentControl> ccs = new List<ContentControl>();
            foreach (ContentControl cc in section.Headers[headerIndex].Range.ContentControls)
            {
                ccs.Add(cc);
            }

            return ccs;
        }

        /// <summary>
        /// Works on the document passed in rather than the captured field. It writes the same
        /// template into both the first-page and the primary header of one section, with
        /// sectionIndex as Word's 1-based section index. It does not touch the property, PaperType
        /// or DifferentFirstPageHeaderFooter.
        /// </summary>
        internal void AddSectionLetterhead(Document document, int sectionIndex, int letterheadTemplateId)
        {
            using (var trDisabler = new TrackChangesDisabler(document))
            {
                trDisabler.DisableTrackChanges();

                Section section = document.Sections[sectionIndex];

                string xml;
                // On a cache miss the XML is fetched once and stored, so later sections using this
                // template id reuse it.
                if (letterheadTemplates.TryGetValue(letterheadTemplateId, out xml) == false)
                {
                    xml = AdminPanelWebApi.GetTemplateAsXml(letterheadTemplateId);
                    letterheadTemplates[letterheadTemplateId] = xml;
                }

                // Both headers are unlinked before their controls are read, so the delete and
                // insert below affect only this section; any letterhead control copied in by
                // unlinking is removed next.
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious = false;
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious = false;

                List<ContentControl> ccs = GetHeaderContentControls(WdHeaderFooterIndex.wdHeaderFooterPrimary, section);
                ccs.AddRange(GetHeaderContentControls(WdHeaderFooterIndex.wdHeaderFooterFirstPage, section));

                if (ccs.Count > 0)
                {
                    foreach (ContentControl cc in ccs)
                    {
                        // Only controls tagged as letterheads are deleted with their contents; the
                        // header's other controls stay.
                        if (cc.Tag == "LX-LETTERHEAD")
                        {
                            cc.Delete(true);
                        }
                    }
                }

                // The first-page header gets the same capture, insert and restore of its first
                // paragraph format as in InsertLetterhead, even if the section does not show a
                // separate first page.
                Range hRange = section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range;
                Paragraph firstParagraph = hRange.Paragraphs.First;
                LetterheadParagraphFormat fpLpFormat = new LetterheadParagraphFormat
                {
                    LeftIndent = firstParagraph.Format.LeftIndent,
                    RightIndent = firstParagraph.Format.RightIndent,
                    SpaceBefore = firstParagraph.Format.SpaceBefore,
                    SpaceAfter = firstParagraph.Format.SpaceAfter,
                    Aligment = firstParagraph.Format.Alignment,
                    FirstLineIndent = firstParagraph.Format.FirstLineIndent,
                    TabStops = firstParagraph.Format.TabStops,
                };
                hRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                ContentControl fplContentControl = document.ContentControls
                    .Add(WdContentControlType.wdContentControlRichText, hRange);
                fplContentControl.Tag = "LX-LETTERHEAD";
                Common.DocumentUtils.InsertXMLWithoutExtraParagraph(fplContentControl, xml);
                firstParagraph.Format.LeftIndent = fpLpFormat.LeftIndent;
                firstParagraph.Format.RightIndent = fpLpFormat.RightIndent;
                firstParagraph.Format.SpaceBefore = fpLpFormat.SpaceBefore;
                firstParagraph.Format.SpaceAfter = fpLpFormat.SpaceAfter;
                firstParagraph.Format.Alignment = fpLpFormat.Aligment;
                firstParagraph.Format.FirstLineIndent = fpLpFormat.FirstLineIndent;
                firstParagraph.Format.TabStops = fpLpFormat.TabStops;


                // The primary header receives the same template XML, with its own first-paragraph
                // format captured and restored.
                hRange = section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                firstParagraph = hRange.Paragraphs.First;
                LetterheadParagraphFormat pLpFormat = new LetterheadParagraphFormat
                {
                    LeftIndent = firstParagraph.Format.LeftIndent,
                    RightIndent = firstParagraph.Format.RightIndent,
                    SpaceBefore = firstParagraph.Format.SpaceBefore,
                    SpaceAfter = firstParagraph.Format.SpaceAfter,
                    Aligment = firstParagraph.Format.Alignment,
                    FirstLineIndent = firstParagraph.Format.FirstLineIndent,
                    TabStops = firstParagraph.Format.TabStops,
                };
                hRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                ContentControl plContentControl = document.ContentControls
                    .Add(WdContentControlType.wdContentControlRichText, hRange);
                plContentControl.Tag = "LX-LETTERHEAD";
                Common.DocumentUtils.InsertXMLWithoutExtraParagraph(plContentControl, xml);
                firstParagraph.Format.LeftIndent = pLpFormat.LeftIndent;
                firstParagraph.Format.RightIndent = pLpFormat.RightIndent;
                firstParagraph.Format.SpaceBefore = pLpFormat.SpaceBefore;
                firstParagraph.Format.SpaceAfter = pLpFormat.SpaceAfter;
                firstParagraph.Format.Alignment = pLpFormat.Aligment;
                firstParagraph.Format.FirstLineIndent = pLpFormat.FirstLineIndent;
                firstParagraph.Format.TabStops = pLpFormat.TabStops;
            }
        }
    }
}
