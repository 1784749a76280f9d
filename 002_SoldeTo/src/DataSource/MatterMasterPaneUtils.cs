/*
 * Fills placeholders in a Word document with data from the loaded matter. Content controls tagged
 * LX-MATTERMASTER are matched by title, repeating bookmark blocks whose names start with MM_ERB
 * are copied once per matching entity, and each control gets its value from DataSourceManager
 * queries. Switch markers in a control's title then hide empty lines or swap in boolean text.
 * FillMatterMasterPlaceholders drives a run and first stores the document, matter id and
 * short-style flag in static fields that the helpers read, so those fields must be set before any
 * helper runs. The short style of cause row, the "other lawyers" block and its signing-line
 * variant are built from EntityXref rows grouped into LawyerCompany objects.
 * FillInformLawyerFields separately fills LX-INFORMLAWYER controls with the details of the lawyer
 * who represents our client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using SoldeTo.Util;
using System.Globalization;
using Microsoft.Office.Core;
using System.Windows;
using SoldeTo.MultiLanguage;
using System.Threading.Tasks;
using Word = Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using static SoldeTo.Common.General.DocumentUtils;
using static SoldeTo.Common.BaseUtils;

namespace SoldeTo.DataSource
{
    /// <summary>
    /// Every member is static, so the state of a fill (document, matterId, shortStyleOnlastSection,
    /// CustomRange) lives in shared fields that each run overwrites. Code that calls a helper
    /// directly works with whatever values the last run left there.
    /// </summary>
    public class MatterMasterPaneUtils
    {
        /// <summary>
        /// Tag that marks the content controls FillMatterMasterPlaceholders collects; it leaves
        /// controls with any other tag alone.
        /// </summary>
        public static string MATTER_MASTER_TAG { get { return "LX-MATTERMASTER"; } }
        /// <summary>
        /// When set, a fill is limited to this range. Only its controls and bookmarks are used, the
        /// entity dialog is not shown (AllEntities is used instead), and a control that comes out
        /// as a single space is undone at the end of each field fill.
        /// </summary>
        public static Word.Range CustomRange { get; set; }
        /// <summary>
        /// Matter key taken from DataSourceManager.LoadedMatter.Id at the start of
        /// FillMatterMasterPlaceholders and FillInformLawyerFields. It is inserted as text into the
        /// filter strings of the queries below, so helpers that read it must run after one of those
        /// two methods has set it.
        /// </summary>
        private static string matterId;
        /// <summary>
        /// Marker that may follow a control's title, as in "reline &lt;\DelIfEmpty&gt;".
        /// ApplySwitches looks for it, and TrimSwitch cuts the title at the first "&lt;" before the
        /// field name is matched.
        /// </summary>
        public const string DELIFEMPTY_SWITCH = @"<\DelIfEmpty>";
        public const string DELLINEIFNOVALUE_SWITCH = @"<\DelLineIfNoValue>";
        /// <summary>
        /// Literal prompt text that GetOtherLawyersRange searches for; FillOtherLawyersPlaceholder
        /// replaces it with the lawyer blocks it builds.
        /// </summary>
        public const string OTHER_LAWYERS_FIELD = @"«name, address of other lawyers»";
        /// <summary>
        /// Paragraph style name that GetSigningLineOtherLawyersRange searches for. If the style
        /// exists in the document, the other-lawyers output switches to the signing-line layout.
        /// </summary>
        private const string SIGNING_LINE_STYLE = "SignOP";
        /// <summary>
        /// Passed for the optional COM arguments of Range.Delete so Word applies its defaults.
        /// </summary>
        private static object missing = Type.Missing;

        /// <summary>
        /// Document being filled. FillMatterMasterPlaceholders assigns it, and IsInBackPage,
        /// MergeSSOC, FillERBs, AddRecipientContentControl and the undo steps all read it.
        /// </summary>
        public static Word.Document document;

        /// <summary>
        /// True only when a matter is loaded and the data source is one of the two MatterMaster
        /// kinds, SQL or XML. Both public fill methods and MergeSSOC's database lookup check it
        /// first.
        /// </summary>
        public static bool HasMatterMasterMatterLoaded
        {
            get
            {
                return DataSourceManager.LoadedMatter != null && (DataSourceManager.DataSourceType == Common.DataSourceType.MatterMasterSQL || DataSourceManager.DataSourceType == Common.DataSourceType.MatterMasterXML);
            }
        }

        /// <summary>
        /// Returns the entities the user picked in the selection dialog, or null when the dialog
        /// was not shown. With a matter loaded it collects the tagged controls, merges the short
        /// style of cause row, fills repeating blocks and then every other control, and optionally
        /// builds the other-lawyers block. Without a matter it only inserts a Date line and prompt
        /// text where the SignOP style is found.
        /// </summary>
        public static List<SelectedEntityModel> FillMatterMasterPlaceholders(Word.Document document, bool shortStyleOnlastSection = true, SoldeTo.Common.DTOs.InformOptions informOptions = null, string lawSocietyNumberLabel = "LS#:", List<SelectedEntityModel> prePopulateEntities = null)
        {
            // Stays null unless the selection dialog is shown below.
            List<SelectedEntityModel> entities = null;
            if (document != null && HasMatterMasterMatterLoaded)
            {
                // The whole fill runs between StartCaching and StopCaching, so the many repeated
                // GetData calls below all happen inside that window.
                DataSourceManager.StartCaching();
                // These static assignments must come before any helper runs, because IsInBackPage,
                // MergeSSOC and the shortstyleofcause case read the fields instead of taking
                // parameters.
                MatterMasterPaneUtils.document = document;
                MatterMasterPaneUtils.shortStyleOnlastSection = shortStyleOnlastSection;
                // With CustomRange set, only that range's controls carrying the Matter Master tag
                // are taken. Otherwise every control with the tag in the document is collected
                // through GetAllContentControls, whose result may be null.
                var contentControls = CustomRange != null ? CustomRange.ContentControls.Cast<Word.ContentControl>().Where(x => x.Tag == MATTER_MASTER_TAG).ToList() : document.GetAllContentControls(MATTER_MASTER_TAG, null)?.ToList();
                // matterId is assigned before MergeSSOC runs, because its InForm query filters on
                // it.
                matterId = DataSourceManager.LoadedMatter.Id;
                // MergeSSOC removes from the list any controls it already filled in the merged
                // short style row, so the loop below does not fill them a second time.
                contentControls = MergeSSOC(contentControls);
                if (contentControls != null && contentControls.Count > 0)
                {
                    List<SelectedEntityModel> allEntities = null;
                    // Entities are needed only when some control title starts with "@". Otherwise
                    // allEntities stays null, and both the repeating-block step and the
                    // entity-field fill are skipped.
                    if (contentControls.Where(x => x.Title?.StartsWith("@") == true).FirstOrDefault() != null)
                    {
                        // A title beginning "@*" takes whichever entities are selected, and that
                        // is the case in which the user is asked.
                        bool additional = contentControls.Where(x => x.Title?.StartsWith("@*") == true).FirstOrDefault() != null;
                        // The dialog object is created in both branches; when it is not shown, its
                        // AllEntities list is used directly.
                        var frm = new SelectEntitiesDialog(matterId);
                        // The dialog is shown only for a full-document fill. With CustomRange set,
                        // all entities are used without asking.
                        if (additional && CustomRange == null)
                        {
                            if (prePopulateEntities != null)
                            {
                                // Entities passed in by the caller are handed to the dialog before
                                // it opens.
                                frm.PopulateWithEntities(prePopulateEntities);
                            }
                            // ShowDialog blocks until the user closes the dialog. Its
                            // SelectedEntities become both the entities used here and the method's
                            // return value.
                            frm.ShowDialog();     // fill entities
                            allEntities = frm.SelectedEntities;
                            entities = allEntities;
                        }
                        else
                        {
                            allEntities = frm.AllEntities;
                        }
                    }
                    // Repeating blocks are filled first. FillERBs returns every control it found
                    // inside a block, and those are dropped from the list so the general loop does
                    // not overwrite the values it assigned per entity.
                    if (allEntities != null)
                    {
                        var erbccs = FillERBs(FindERBs(document), contentControls, allEntities);  // fill phrases
                        foreach (var erb in erbccs)
                        {
                            contentControls.Remove(erb);
                        }
                    }
                    // Each remaining control is first passed to FillNonEntityFields, even "@"
                    // controls, whose titles fall through to its default branch. Entity controls
                    // then get their entity value, and switches run last so they see the final
                    // text.
                    foreach (var cc in contentControls)
                    {
                        FillNonEntityFields(cc);
                        if (cc.Title?.StartsWith("@") == true)
                            FillEntityField(cc, allEntities);
                        ApplySwitches(cc);
                    }
                }
                // The other-lawyers block is built only when options are passed. Whether the
                // SignOP style exists decides which of the two layouts is produced.
                if (informOptions != null)
                {
                    if (!SoldeTo.Util.DocumentStyleManager.CheckStyleExists(SIGNING_LINE_STYLE))
                    {
                        FillOtherLawyersPlaceholder(informOptions, lawSocietyNumberLabel);    
                    }
                    else
                    {
                        FillSigningLineOtherLawyersPlaceholder(informOptions, lawSocietyNumberLabel);
                    }
                }
                // Closes the caching window opened by StartCaching at the top of this branch.
                DataSourceManager.StopCaching();
            }
            else if (document != null)
            {
                // The range returned is document.Content narrowed to the first SignOP text, or
                // null when the style is absent or unused.
                var range = GetSigningLineOtherLawyersRange(document.Content);
                if (range != null)
                {
                    AddSigningLine(range);
                    // If the found text ends in a paragraph mark or line feed, the range end is
                    // pulled back one character. The inserted text then lands before that mark and
                    // stays in the same paragraph.
                    if (new char[] { '\r', '\n' }.Contains(range.Text[range.Text.Length - 1]))
                    {
                        range.MoveEnd(Word.WdUnits.wdCharacter, -1);
                    }
                    range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    range.Text = "\u000B«name & address of other parties, include lawyer's name»\u000B\u000BLawyers for the »";
                    range.Font.Reset();
                    var lawyerRange = range.Duplicate;
                    lawyerRange.MoveStart(Word.WdUnits.wdCharacter, 1);
                    lawyerRange.MoveEnd(Word.WdUnits.wdCharacter, -("\u000B\u000BLawyers for the »".Length));
                    // The prompt style from Utils.GetOrCreatePromptStyle is applied to the whole
                    // inserted range. lawyerRange is then collapsed to just after the prompt and
                    // extended back one character, so the closing "»" is styled again on its own.
                    object styleName = Utils.GetOrCreatePromptStyle();
                    range.set_Style(ref styleName);
                    lawyerRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    lawyerRange.MoveStart(Word.WdUnits.wdCharacter, -1);
                    lawyerRange.set_Style(ref styleName);
                }
            }
            // Null unless the selection dialog was shown.
            return entities;
        }

        /// <summary>
        /// Deletes the content of every earlier copy of a repeating block, found by the
        /// "&lt;name&gt;_C" bookmark prefix that FillERBs gives each copy, so a new fill starts
        /// again from the single original block. Bookmarks are collected first and deleted
        /// afterwards so the Bookmarks collection is not changed while it is being enumerated.
        /// Failures on any single bookmark are ignored.
        /// </summary>
        public static void DeleteERBCopies(Word.Bookmark original)
        {
            List<Word.Bookmark> copies = new List<Word.Bookmark>();
            foreach (Word.Bookmark bm in original.Range.Document.Bookmarks)
            {
                try
                {
                    var name = bm.Name;
                    // Because "_C" follows the full original name, copies of MM_ERB10, whose names
                    // begin "MM_ERB10_C", do not match MM_ERB1.
                    if (name.StartsWith(original.Name + "_C"))
                    {
                        copies.Add(bm);
                    }
                }
                catch (Exception)
                {
                }
            }
            foreach (var copy in copies)
            {
                try
                {
                    var range = copy.Range;
                    // Deleting the bookmark's range removes the copied text together with the
                    // copy's bookmark.
                    range.Delete(missing, missing);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Merges the short style of cause into the back-page table row. When party1, party2 and
        /// shortstyleofcause controls all sit in one row of the last section, their cells are
        /// merged, the short style is written in and the party controls are blanked. Controls it
        /// handles are removed from the list, and the list is returned. dataFillSSOC supplies the
        /// text directly instead of reading InForm.IN_ShortStyle. With useSSOC false no merge
        /// happens and only the shortstyleofcause control is dropped.
        /// </summary>
        public static List<Word.ContentControl> MergeSSOC(List<Word.ContentControl> contentControls, string dataFillSSOC = null, bool useSSOC = true)
        {
            bool found = false;
            string value = null;
            // Without a supplied value, the short style comes from the matter's InForm row. found
            // is true only when that value has non-blank text, so an empty IN_ShortStyle leaves
            // the document untouched.
            if (string.IsNullOrWhiteSpace(dataFillSSOC))
            {
                if (HasMatterMasterMatterLoaded)
                {
                    // Reads the static matterId, so it must already be set;
                    // FillMatterMasterPlaceholders sets it just before calling here.
                    var data = DataSourceManager.GetData("InForm", "IN_MM_Key = " + matterId, "IN_ShortStyle");
                    if (data.Rows.Count > 0)
                    {
                        found = !string.IsNullOrWhiteSpace(data.Rows[0].ItemArray[0]?.ToString());
                        value = data.Rows[0].ItemArray[0].ToString().SpaceIfEmpty();
                    }
                }
            }
            else
            {
                value = dataFillSSOC;
                found = true;
            }

            if (found)
            {
                // All three title prefixes must be present. A title matches by StartsWith on its
                // lower-cased form, so "party1<\DelIfEmpty>" counts while "myparty1" does not.
                var ccNames = new List<string>() { "shortstyleofcause", "party1", "party2" };
                // Only controls in the document's last section are candidates; IsInBackPage
                // compares section starts using the static document.
                var ccs = contentControls.Where(x => ccNames.Where(y => x.Title?.ToLower().StartsWith(y) == true).Count() > 0 && IsInBackPage(x)).ToList();
                // Counts the prefixes that matched no control. The merge goes ahead only when that
                // count is zero, that is, when each of the three prefixes matched at least one
                // control.
                if (ccNames.Where(x => ccs.Where(y => y.Title?.ToLower().StartsWith(x) == true).Count() == 0).Count() == 0)
                {
                    // GetCell returns null when the first control is not in a table.
                    var firstCell = GetCell(ccs.FirstOrDefault());
                    // Controls outside a table have no cells to merge, so with SSOC in use they
                    // are filled as usual.
                    bool parties = firstCell != null || !useSSOC;
                    // Every candidate must share the first control's table row, compared by the
                    // start of the row range. A control in another row, or one outside any table
                    // (null cell), cancels the merge.
                    if (firstCell != null)
                    {
                        foreach (var cc in ccs.Skip(1))
                        {
                            if (firstCell.Row.Range.Start != GetCell(cc)?.Row.Range.Start)
                            {
                                parties = false;
                            }
                        }
                    }


                    // After the row check, parties is true only when every candidate shares one
                    // row, or when useSSOC is false and the first control is outside a table.
                    if (parties)
                    {
                        if (useSSOC)
                        {
                            // Merges from the first control's cell to the last control's cell, so
                            // the row's cells between them become one cell holding all three
                            // controls.
                            firstCell.Merge(GetCell(ccs.Last()));
                            Word.ContentControl ssocCC = null;
                            foreach (var cc in ccs)
                            {
                                // Switch markers are stripped so "party1 <\DelLineIfNoValue>"
                                // still matches "party1"; ApplySwitches afterwards still reads the
                                // full title.
                                var title = TrimSwitch(cc.Title)?.ToLower();
                                switch (title)
                                {
                                    // The party controls are blanked because the short style of
                                    // cause takes their place in the merged cell.
                                    case "party1":
                                    case "party2":
                                        cc.UpdateContentControl(cc.Range.Text = " ");
                                        break;
                                    case "shortstyleofcause":
                                        // Paragraph marks in the stored short style become manual
                                        // line breaks, so the multi-line text stays within one
                                        // paragraph.
                                        cc.UpdateContentControl(ReplaceParagraphMarks(value));
                                        ssocCC = cc;
                                        break;
                                }
                                ApplySwitches(cc);
                                // Removing the handled control from the caller's list keeps
                                // FillMatterMasterPlaceholders from filling it again.
                                contentControls.Remove(cc);
                            }
                            {
                                Word.Range otherRange;
                                try
                                {
                                    // Deletes the merged cell's text before the short style
                                    // control. The range runs from the cell start to one position
                                    // before the control's range start, so the control itself is
                                    // kept.
                                    otherRange = document.Range(GetCell(ssocCC).Range.Start, ssocCC.Range.Start - 1);
                                    if ((otherRange.End - otherRange.Start) > 0)
                                    {
                                        otherRange.Delete(missing, missing);
                                    }
                                    // Then deletes what follows the control, up to one position
                                    // short of the cell end so the end-of-cell mark stays. Each
                                    // deletion runs only when the range is non-empty, and any
                                    // failure is ignored.
                                    otherRange = document.Range(ssocCC.Range.End, GetCell(ssocCC).Range.End - 1);
                                    if ((otherRange.End - otherRange.Start) > 0)
                                    {
                                        otherRange.Delete(missing, missing);
                                    }
                                    otherRange = document.Range(ssocCC.Range.End, GetCell(ssocCC).Range.End - 1);
                                    if ((otherRange.End - otherRange.Start) > 0)
                                    {
                                        otherRange.Delete(missing, missing);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                try
                                {
                                    // Centres the short style with the BoilerPlateCentre paragraph
                                    // style; if that style is missing, the error is ignored.
                                    ssocCC.Range.Paragraphs.set_Style("BoilerPlateCentre");
                                }
                                catch (Exception)
                                {
                                }
                                // Records in a document property that the row was expanded, then
                                // asks the ribbon to refresh its controls.
                                DocumentPropertyUtil.SaveShortProperty("LX-INFORM-ROWEXPANDED", "True", fromDocument: document);
                                ThisAddIn.Instance.Ribbon.Invalidate();
                            }
                        }
                        else
                        {
                            // With useSSOC false, only the shortstyleofcause control leaves the
                            // list. The party controls stay and are filled with names as usual.
                            contentControls.Remove(ccs.Where(x => x.Title?.ToLower() == "shortstyleofcause").First());
                        }
                    }
                }
            }

            // Returns the same list instance that was passed in, minus the controls handled here.
            return contentControls;
        }

        /// <summary>
        /// Counts the EntityXref rows of the loaded matter, that is, the entities linked to it.
        /// Returns 0 when no Matter Master matter is loaded or the query yields no table.
        /// </summary>
        public static int GetEntityCount()
        {
            if (HasMatterMasterMatterLoaded)
            {
                var dt = DataSourceManager.GetData("EntityXref", "EX_MM_Key = " + DataSourceManager.LoadedMatter.Id, "EX_EN_Key");
                return dt?.Rows?.Count ?? 0;
            }
            return 0;
        }

        /// <summary>
        /// Returns the first table cell of the control's range, or null. Word throws when a range
        /// outside a table is asked for Cells[1], and a null control throws too; both are caught
        /// here.
        /// </summary>
        private static Word.Cell GetCell(Word.ContentControl cc)
        {
            try
            {
                return cc.Range.Cells[1];
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// True when the control's first section starts where the document's last section starts,
        /// that is, when the control is in the final section. Uses the static document field.
        /// </summary>
        private static bool IsInBackPage(Word.ContentControl cc)
        {
            return (cc.Range.Sections.First.Range.Start == document.Sections.Last.Range.Start);
        }

        /// <summary>
        /// Replaces the «name, address of other lawyers» placeholder with one paragraph per
        /// opposing firm. The placeholder paragraph is copied after itself for every further firm
        /// with an "AND " prefix, then each paragraph's placeholder is replaced by the firm block
        /// and a "Lawyer(s) for the ..." line. Does nothing when the placeholder is missing or no
        /// firms were found.
        /// </summary>
        private static void FillOtherLawyersPlaceholder(Common.DTOs.InformOptions options, string lawSocietyNumberLabel)
        {
            // Firms come back ordered by their lowest party number, or null if the queries failed.
            var companies = GetAllLawyersAndParties(options);
            // Party titles of our own clients, or null when the matter has no client rows.
            var partyTypesWeRep = GetPartyTypesWeRep();
            var fieldRange = GetOtherLawyersRange(document.Content);
            var lawyerPargraphs = new List<KeyValuePair<LawyerCompany, Word.Paragraph>>();
            if (fieldRange != null && companies?.Count > 0)
            {
                // When the placeholder paragraph is the document's last, an empty paragraph is
                // added after it, so the copies have a position after that paragraph to go to.
                if (fieldRange.Paragraphs.First.Range.End == fieldRange.Document.Paragraphs.Last.Range.End)
                {
                    fieldRange.Paragraphs.First.Range.InsertParagraphAfter();
                }
                // The first firm reuses the original paragraph. Each pairing stores the Paragraph
                // object, so the placeholder can be found inside it later even after copies shift
                // positions.
                lawyerPargraphs.Add(new KeyValuePair<LawyerCompany, Word.Paragraph>(companies.First(), fieldRange.Paragraphs.First));
                // copyRange starts collapsed at the end of the placeholder paragraph and moves
                // past each copy as it is inserted, so the copies follow in firm order.
                var copyRange = fieldRange.Paragraphs.First.Range;
                copyRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                foreach (var company in companies)
                {
                    // Skips the first firm by reference comparison, since it already owns the
                    // original paragraph.
                    if (company != companies.FirstOrDefault())
                    {
                        // Inserts a formatted copy of the original paragraph, placeholder text
                        // included; copyRange then covers the copy.
                        copyRange.FormattedText = fieldRange.Paragraphs.First.Range.FormattedText;
                        var andRange = copyRange.Duplicate;
                        andRange.Collapse(Word.WdCollapseDirection.wdCollapseStart);
                        // "AND " goes in front of each copy unless the paragraph already starts
                        // with "and " in any case, so a template that carries its own "AND" is not
                        // doubled.
                        if (!andRange.Paragraphs[1].Range.Text.ToLower().StartsWith("and "))
                        {
                            andRange.Text = "AND ";
                        }

                        lawyerPargraphs.Add(new KeyValuePair<LawyerCompany, Word.Paragraph>(company, copyRange.Paragraphs.First));
                        copyRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }
                }
                // Second pass: each paragraph's own placeholder is searched for inside that
                // paragraph only, so one firm's text never lands in another firm's paragraph.
                foreach (var para in lawyerPargraphs)
                {
                    var para2 = para.Value;
                    var company2 = para.Key;
                    // GetOtherLawyersRange returns the paragraph range redefined to the
                    // placeholder text, which was copied into every paragraph.
                    var fieldRange2 = GetOtherLawyersRange(para2.Range);
                    // Resets character formatting, so the placeholder's formatting does not carry
                    // into the firm text.
                    fieldRange2.Font.Reset();
                    // Firms linked through NextCompany are written one after another into the same
                    // paragraph. The callee collapses the Range object it is given, so after the
                    // loop fieldRange2 sits at the end of the last block.
                    for (var company = company2; company != null; company = company.NextCompany)
                    {
                        AddOtherLawyersLawyerCompanyToDocument(options, lawSocietyNumberLabel, company, fieldRange2);
                    }

                    // The closing line is written only when the firm has recorded party names.
                    if (company2.PartyNames?.Count > 0)
                    {
                        fieldRange2.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        fieldRange2.Text = "\u000B";
                        fieldRange2.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        // A self-represented firm gets "Self represented " followed by its first
                        // party title, which is the first key of PartyNames. A herein party gets
                        // that title plus " herein". All other firms get the "Lawyer(s) for the"
                        // line built below.
                        if (company2.SelfRepresented == true)
                        {
                            fieldRange2.Text = "Self represented " + company2.PartyNames.First().Key;
                        }
                        else if (company2.Herein == true)
                        {
                            fieldRange2.Text = company2.PartyNames.First().Key + " herein";
                        }
                        else
                        {
                            var lawyerFor = "Lawyer for the ";
                            // "Lawyers" is plural when the firm has more than one lawyer entry or
                            // is chained to a next firm.
                            if (company2.Lawyers.Count > 1 || company2.NextCompany != null)
                            {
                                lawyerFor = "Lawyers for the ";
                            }
                            // Each title the firm acts for is made plural when the firm holds more
                            // than one name under it. For example, titles ["Plaintiff", "Third
                            // Party"] with two plaintiff names give "Plaintiffs and Third Party".
                            var partyTypes = new List<string>();
                            foreach (var pt in company2.PartyTitles)
                            {
                                if (company2.PartyNames[pt].Count > 1)
                                {
                                    partyTypes.Add(GetPluralPartyTitle(pt));
                                }
                                else
                                {
                                    partyTypes.Add(pt);
                                }
                            }
                            lawyerFor += CommaAnd(partyTypes);
                            // Names are added only for the first title, and only when another firm
                            // also acts for parties of that title or our client holds that title
                            // too. Example: a firm with one lawyer and defendants A and B, while
                            // another firm also acts for Defendants, gives "Lawyer for the
                            // Defendants, A and B".
                            if (!CompanyRepsAllPartiesOfType(company2.PartyTitles[0], company2, companies) || partyTypesWeRep?.Contains(company2.PartyTitles[0]) == true)
                            {
                                lawyerFor += ", ";
                                lawyerFor += CommaAnd(company2.PartyNames[company2.PartyTitles[0]]);
                            }
                            fieldRange2.Text = lawyerFor;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Writes one firm's block at fieldRange and leaves fieldRange collapsed after the last
        /// text written, so the caller continues from there. The block is the name, the address,
        /// then for each lawyer the name and law society number, phone, fax and email, separated by
        /// manual line breaks. Bold and AllCaps use Word's -1 for on and 0 for off.
        /// </summary>
        private static void AddOtherLawyersLawyerCompanyToDocument(Common.DTOs.InformOptions options, string lawSocietyNumberLabel, LawyerCompany company, Word.Range fieldRange)
        {
            // Add company name
            fieldRange.Text = company.CompanyName;
            // The formatting applies to the range just assigned, which covers only the firm name.
            if (options.CompanyNameBoldface == true)
            {
                fieldRange.Font.Bold = -1;
            }
            if (options.CompanyNameAllCaps == true)
            {
                fieldRange.Font.AllCaps = -1;
            }
            // Collapsing to the end moves the insertion point past the text just written; every
            // piece below follows the same write, format, collapse pattern.
            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);

            // Add address block
            fieldRange.Text = GetAddressBlock(company);
            // The address is forced to normal weight and case, so the name's bold and caps do not
            // spread into it.
            fieldRange.Font.Bold = 0;
            fieldRange.Font.AllCaps = 0;
            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);

            // Add blank line after company
            fieldRange.Text = "\u000B";
            // The optional blank line between address and lawyers is added only when at least one
            // lawyer has an entity id above zero and a name. A firm found only as a company entity
            // carries a null lawyer entry and gets no extra line.
            if (options.IncludeBlankLineCompanyAddressLawyer == true)
            {
                if (company.Lawyers.Where(x => x != null && x.LawyerEntityId > 0 && !string.IsNullOrWhiteSpace(x.FullName)).Count() > 0)
                {
                    fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    fieldRange.Text = "\u000B";
                }
            }
            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
            // Null entries come from AddLawyerCompany when the entity was a firm rather than a
            // person; they produce no output.
            foreach (var lawyer in company.Lawyers)
            {
                if (lawyer != null)
                {
                    // Add full name
                    if (!string.IsNullOrWhiteSpace(lawyer.FullName))
                    {
                        // The trailing space separates the name from the law society label written
                        // next; only the name is bolded.
                        fieldRange.Text = lawyer.FullName + " ";
                        if (options.LawyerNameBoldface == true)
                        {
                            fieldRange.Font.Bold = -1;
                        }
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        // Add law society number
                        if (!string.IsNullOrWhiteSpace(lawyer.LSNr))
                        {
                            // lawSocietyNumberLabel comes from the caller ("LS#:" by default) and
                            // is written directly before the number, for example "LS#:12345".
                            fieldRange.Text = lawSocietyNumberLabel + lawyer.LSNr;
                            fieldRange.Font.Bold = 0;
                            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        }
                        // Add new line
                        fieldRange.Text = "\u000B";
                    }
                    // An optional blank line goes before the contact lines when the lawyer has a
                    // phone or a fax.
                    if (options.IncludeBlankLineLawyerPhoneNumber == true)
                    {
                        if (!string.IsNullOrWhiteSpace(lawyer.Phone) || !string.IsNullOrWhiteSpace(lawyer.Fax))
                        {
                            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                            fieldRange.Text = "\u000B";
                        }
                    }
                    // Add phone/fax numbers
                    fieldRange.Font.Bold = 0;
                    // Clears any bold and caps left from the name before the contact lines are
                    // written.
                    fieldRange.Font.AllCaps = 0;
                    fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    if (!string.IsNullOrWhiteSpace(lawyer.Phone))
                    {
                        var text = "\u000B";
                        // With PhoneAndFaxNumberOnOneLine on and a fax present, phone and fax
                        // share one line, as in "Tel: 555-0100 Fax: 555-0101" followed by a line
                        // break. Otherwise each ends its own line.
                        if (options.PhoneAndFaxNumberOnOneLine == true && !string.IsNullOrWhiteSpace(lawyer.Fax))
                        {
                            text = " ";
                        }
                        fieldRange.Text = "Tel: " + lawyer.Phone + text;
                        fieldRange.Font.Bold = 0;
                        fieldRange.Font.AllCaps = 0;
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }
                    if (!string.IsNullOrWhiteSpace(lawyer.Fax))
                    {
                        fieldRange.Text = "Fax: " + lawyer.Fax + "\u000B";
                        fieldRange.Font.Bold = 0;
                        fieldRange.Font.AllCaps = 0;
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }

                    // Add email
                    if (!string.IsNullOrWhiteSpace(lawyer.Email) && options.IncludeEmailAddress == true)
                    {
                        fieldRange.Text = "Email: " + lawyer.Email + "\u000B";
                        fieldRange.Font.Bold = 0;
                        fieldRange.Font.AllCaps = 0;
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }

                    // Add another blank line if there is another lawyer from the same company
                    if (lawyer != company.Lawyers.Last() && options.IncludeBlankLinesSameFirmLawyer == true)
                    {
                        // Adds a blank line between lawyers of the same firm, but not after the
                        // last one; the comparison is by reference against company.Lawyers.Last().
                        fieldRange.Text = "\u000B";
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }
                }
            }

            // A line break separates this block from the next chained firm's block.
            if (company.NextCompany != null)
            {
                fieldRange.Text = "\u000B";
                fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
            }
        }

        /// <summary>
        /// Signing-line counterpart of FillOtherLawyersPlaceholder. Starting from the first text in
        /// the SignOP style, one paragraph per opposing firm is created by clipboard copy and
        /// paste, and each gets a Date line from AddSigningLine. The firm block and the "Lawyer(s)
        /// for the ..." line are then appended at the end of each paragraph.
        /// </summary>
        private static void FillSigningLineOtherLawyersPlaceholder(Common.DTOs.InformOptions options, string lawSocietyNumberLabel)
        {
            // Same firm list as the other layout: sorted by lowest party number, or null after a
            // query failure.
            var companies = GetAllLawyersAndParties(options);
            var partyTypesWeRep = GetPartyTypesWeRep();
            var fieldRange = GetSigningLineOtherLawyersRange(document.Content);
            var lawyerPargraphs = new List<KeyValuePair<LawyerCompany, Word.Paragraph>>();
            if (fieldRange != null && companies?.Count > 0)
            {
                // The first firm keeps the paragraph that holds the SignOP text.
                lawyerPargraphs.Add(new KeyValuePair<LawyerCompany, Word.Paragraph>(companies.First(), fieldRange.Paragraphs.First));
                // The paragraph goes to the system clipboard before AddSigningLine changes it, so
                // every pasted copy starts from the same unmodified paragraph. The Paste calls
                // below depend on the clipboard still holding it.
                fieldRange.Paragraphs.First.Range.Copy();
                // Only the original paragraph gets its Date line here; each copy gets its own
                // right after it is pasted.
                AddSigningLine(fieldRange.Paragraphs.First.Range);
                // copyRange is collapsed after the now-modified first paragraph and moves past
                // each pasted copy, so the copies follow in firm order.
                var copyRange = fieldRange.Paragraphs.First.Range;
                copyRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                foreach (var company in companies)
                {
                    if (company != companies.FirstOrDefault())
                    {
                        copyRange.Paste();
                        // AddSigningLine writes at the start of copyRange, giving the copy its own
                        // Date line.
                        AddSigningLine(copyRange);
                        lawyerPargraphs.Add(new KeyValuePair<LawyerCompany, Word.Paragraph>(company, copyRange.Paragraphs.First));
                        copyRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }
                }
                foreach (var para in lawyerPargraphs)
                {
                    var para2 = para.Value;
                    var company2 = para.Key;
                    // A duplicate is taken so that moving it does not move the paragraph's own
                    // range.
                    var fieldRange2 = para2.Range.Duplicate;
                    fieldRange2.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    // Collapsing to the paragraph end and moving back one character puts the
                    // insertion point before the paragraph mark, so the block is appended to the
                    // paragraph instead of starting a new one.
                    fieldRange2.Move(Word.WdUnits.wdCharacter, -1);
                    // A manual line break first separates the existing paragraph text from the
                    // firm block.
                    fieldRange2.Text = "\u000B";
                    fieldRange2.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    // Resets character formatting so the SignOP text's formatting does not carry
                    // into the block.
                    fieldRange2.Font.Reset();
                    for (var company = company2; company != null; company = company.NextCompany)
                    {
                        AddSigningLinesLawyerCompanyToDocument(options, lawSocietyNumberLabel, company, fieldRange2);
                    }

                    // Same closing line as the other-lawyers layout: self represented, herein, or
                    // "Lawyer(s) for the" with titles made plural and names added when the first
                    // title is shared or is one of ours.
                    if (company2.PartyNames?.Count > 0)
                    {
                        fieldRange2.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        fieldRange2.Text = "\u000B";
                        fieldRange2.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        if (company2.SelfRepresented == true)
                        {
                            fieldRange2.Text = "Self represented " + company2.PartyNames.First().Key;
                        }
                        else if (company2.Herein == true)
                        {
                            fieldRange2.Text = company2.PartyNames.First().Key + " herein";
                        }
                        else
                        {
                            var lawyerFor = "Lawyer for the ";
                            if (company2.Lawyers.Count > 1 || company2.NextCompany != null)
                            {
                                lawyerFor = "Lawyers for the ";
                            }
                            var partyTypes = new List<string>();
                            foreach (var pt in company2.PartyTitles)
                            {
                                if (company2.PartyNames[pt].Count > 1)
                                {
                                    partyTypes.Add(GetPluralPartyTitle(pt));
                                }
                                else
                                {
                                    partyTypes.Add(pt);
                                }
                            }
                            lawyerFor += CommaAnd(partyTypes);
                            if (!CompanyRepsAllPartiesOfType(company2.PartyTitles[0], company2, companies) || partyTypesWeRep?.Contains(company2.PartyTitles[0]) == true)
                            {
                                lawyerFor += ", ";
                                lawyerFor += CommaAnd(company2.PartyNames[company2.PartyTitles[0]]);
                            }
                            fieldRange2.Text = lawyerFor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one firm's block for the signing-line layout, in the same order and with the same
        /// options as AddOtherLawyersLawyerCompanyToDocument. Leaves fieldRange collapsed after its
        /// last text for the caller.
        /// </summary>
        private static void AddSigningLinesLawyerCompanyToDocument(Common.DTOs.InformOptions options, string lawSocietyNumberLabel, LawyerCompany company, Word.Range fieldRange)
        {
            // Add company name
            fieldRange.Text = company.CompanyName;
            // In Word's COM model -1 switches the property on; the formatting covers only the name
            // just written.
            if (options.CompanyNameBoldface == true)
            {
                fieldRange.Font.Bold = -1;
            }
            if (options.CompanyNameAllCaps == true)
            {
                fieldRange.Font.AllCaps = -1;
            }
            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);

            // Add address block
            fieldRange.Text = GetAddressBlock(company);
            fieldRange.Font.Bold = 0;
            fieldRange.Font.AllCaps = 0;
            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);

            // Add blank line after company
            fieldRange.Text = "\u000B";
            // Adds an extra blank line after the address only when some lawyer has a positive
            // entity id and a name.
            if (options.IncludeBlankLineCompanyAddressLawyer == true)
            {
                if (company.Lawyers.Where(x => x != null && x.LawyerEntityId > 0 && !string.IsNullOrWhiteSpace(x.FullName)).Count() > 0)
                {
                    fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    fieldRange.Text = "\u000B";
                }
            }
            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
            foreach (var lawyer in company.Lawyers)
            {
                // A null lawyer stands for a firm found as a company entity and writes nothing.
                if (lawyer != null)
                {
                    // Add full name
                    if (!string.IsNullOrWhiteSpace(lawyer.FullName))
                    {
                        // The name is followed by a space; the label and number written next are
                        // set back to normal weight.
                        fieldRange.Text = lawyer.FullName + " ";
                        if (options.LawyerNameBoldface == true)
                        {
                            fieldRange.Font.Bold = -1;
                        }
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        // Add law society number
                        if (!string.IsNullOrWhiteSpace(lawyer.LSNr))
                        {
                            // For example, with the default label and number 12345, this writes
                            // "LS#:12345" right after the name's trailing space.
                            fieldRange.Text = lawSocietyNumberLabel + lawyer.LSNr;
                            fieldRange.Font.Bold = 0;
                            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        }
                        // Add new line
                        fieldRange.Text = "\u000B";
                    }
                    // Optional blank line before the phone and fax lines.
                    if (options.IncludeBlankLineLawyerPhoneNumber == true)
                    {
                        if (!string.IsNullOrWhiteSpace(lawyer.Phone) || !string.IsNullOrWhiteSpace(lawyer.Fax))
                        {
                            fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                            fieldRange.Text = "\u000B";
                        }
                    }
                    // Add phone/fax numbers
                    fieldRange.Font.Bold = 0;
                    fieldRange.Font.AllCaps = 0;
                    fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    if (!string.IsNullOrWhiteSpace(lawyer.Phone))
                    {
                        var text = "\u000B";
                        // Phone and fax share one line, separated by a space, only when the option
                        // is on and a fax exists.
                        if (options.PhoneAndFaxNumberOnOneLine == true && !string.IsNullOrWhiteSpace(lawyer.Fax))
                        {
                            text = " ";
                        }
                        fieldRange.Text = "Tel: " + lawyer.Phone + text;
                        fieldRange.Font.Bold = 0;
                        fieldRange.Font.AllCaps = 0;
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }
                    if (!string.IsNullOrWhiteSpace(lawyer.Fax))
                    {
                        fieldRange.Text = "Fax: " + lawyer.Fax + "\u000B";
                        fieldRange.Font.Bold = 0;
                        fieldRange.Font.AllCaps = 0;
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }

                    // Add email
                    if (!string.IsNullOrWhiteSpace(lawyer.Email) && options.IncludeEmailAddress == true)
                    {
                        fieldRange.Text = "Email: " + lawyer.Email + "\u000B";
                        fieldRange.Font.Bold = 0;
                        fieldRange.Font.AllCaps = 0;
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }

                    // Add another blank line if there is another lawyer from the same company
                    if (lawyer != company.Lawyers.Last() && options.IncludeBlankLinesSameFirmLawyer == true)
                    {
                        // Blank line between lawyers of one firm when
                        // IncludeBlankLinesSameFirmLawyer is on, never after the last lawyer.
                        fieldRange.Text = "\u000B";
                        fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                    }
                }
            }

            // Line break before a chained firm's block.
            if (company.NextCompany != null)
            {
                fieldRange.Text = "\u000B";
                fieldRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
            }
        }

        /// <summary>
        /// Inserts "Date:" and three tabs at the start of copyTarget, then gives two of the tabs
        /// the character style "Underline".
        /// </summary>
        private static void AddSigningLine(Word.Range copyTarget)
        {
            var underlineRange = copyTarget.Duplicate;
            underlineRange.Collapse(Word.WdCollapseDirection.wdCollapseStart);
            underlineRange.Text = "Date:\t\t\t";
            // Trace: the inserted range covers 8 characters. Moving the start by 5 leaves the
            // three tabs, and pulling the end back by 2 leaves only the first tab, which is
            // styled.
            underlineRange.MoveStart(Word.WdUnits.wdCharacter, 5);
            underlineRange.MoveEnd(Word.WdUnits.wdCharacter, -2);
            // The style is fetched once and wrapped as an object before each set_Style call, which
            // takes its argument by reference.
            var style = GetOrCreateUnderlineStyle();
            object stylename = style;
            underlineRange.set_Style(ref stylename);
            // Extending the end by 2 and moving the start by 2 leaves only the third tab, which
            // gets the same style.
            underlineRange.MoveEnd(Word.WdUnits.wdCharacter, 2);
            underlineRange.MoveStart(Word.WdUnits.wdCharacter, 2);
            stylename = style;
            underlineRange.set_Style(ref stylename);
        }

        /// <summary>
        /// Returns the distinct party titles of the matter's client rows (EX_IsClient = 1), using
        /// the title set of the current form collection. Returns null when there are no client
        /// rows. Unparsable party numbers are skipped, so the list can be empty but non-null.
        /// </summary>
        private static List<string> GetPartyTypesWeRep()
        {
            var partyTypesWeRepDataTable = DataSourceManager.GetData(
                "EntityXref",
                "EX_MM_Key = " + matterId + " AND EX_IsClient = 1",
                "EX_PartyNo");
            if (partyTypesWeRepDataTable.Rows.Count > 0)
            {
                var styleCodeList = new List<string>();
                foreach (DataRow dsr in partyTypesWeRepDataTable.Rows)
                {
                    int partyNumber;
                    if (int.TryParse(dsr.ItemArray[0]?.ToString(), out partyNumber))
                    {
                        // GetPartyTitle returns null for numbers without a title (6, 7, or
                        // anything above 9), so the list can contain null.
                        styleCodeList.Add(GetPartyTitle(partyNumber, SoldeTo.Windows.InformDialog.CurrentFormCollection));
                    }
                }
                styleCodeList = styleCodeList.Distinct().ToList();
                return styleCodeList;
            }
            return null;
        }

        /// <summary>
        /// Returns the "Underline" style. When Utils.GetStyleByName does not find it, the style is
        /// created in the active document as a character style with a single underline.
        /// </summary>
        private static Word.Style GetOrCreateUnderlineStyle()
        {
            var style = Utils.GetStyleByName("Underline", null);
            if (style == null)
            {
                var styles = ThisAddIn.Instance.Application.ActiveDocument.Styles;
                object styleType = Word.WdStyleType.wdStyleTypeCharacter;
                style = styles.Add("Underline", ref styleType);
                style.Font.Underline = Word.WdUnderline.wdUnderlineSingle;
            }
            return style;
        }

        /// <summary>
        /// Returns the given range redefined to the first text in the SignOP paragraph style, or
        /// null when the style does not exist or no text uses it. A successful search changes the
        /// passed range itself, so callers pass a fresh document.Content.
        /// </summary>
        private static Word.Range GetSigningLineOtherLawyersRange(Word.Range range)
        {
            if (SoldeTo.Util.DocumentStyleManager.CheckStyleExists(SIGNING_LINE_STYLE))
            {
                var findObj = range.Find;
                findObj.ClearFormatting();
                findObj.ClearFormatting();
                object styleCenter = SIGNING_LINE_STYLE;
                // Only formatting is searched: the find text stays empty, and Format = true makes
                // the style the only criterion.
                findObj.set_Style(ref styleCenter);
                findObj.Format = true;
                findObj.Forward = true;
                // Run find method.
                SoldeTo.Common.BaseUtils.InvokeMissing = System.Type.Missing;
                // All fifteen Execute arguments are passed by reference as Missing, so Word uses
                // the Find object's own settings. On a match, the Range that owns the Find object
                // is redefined to the found text.
                findObj.Execute(
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing,
                        ref SoldeTo.Common.BaseUtils.InvokeMissing);
                if (findObj.Found)
                {
                    return range;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a singular party title to its plural through the fixed dictionary, for example
        /// "Third Party" to "Third Parties". Null or unknown titles come back unchanged.
        /// </summary>
        private static string GetPluralPartyTitle(string key)
        {
            var dictionary = GetPluralPartyTitleDictionary();
            if (key != null && dictionary.TryGetValue(key, out string value))
            {
                return value;
            }
            return key;
        }

        /// <summary>
        /// A new dictionary is built on every call. Its keys cover every title GetPartyTitles
        /// produces, including both the Appellant/Respondent and the Plaintiff/Defendant pairs, so
        /// either form collection works.
        /// </summary>
        private static Dictionary<string, string> GetPluralPartyTitleDictionary()
        {
            return new Dictionary<string, string>()
            {
                ["Appellant"] = "Appellants",
                ["Respondent"] = "Respondents",
                ["Plaintiff"] = "Plaintiffs",
                ["Defendant"] = "Defendants",
                ["Third Party"] = "Third Parties",
                ["Fourth Party"] = "Fourth Parties",
                ["Intervener"] = "Interveners",
                ["Plaintiff by Counterclaim"] = "Plaintiffs by Counterclaim",
                ["Defendant by Counterclaim"] = "Defendants by Counterclaim"
            };
        }

        /// <summary>
        /// True when every firm acting for partyType equals thisCompany, that is, when no other
        /// firm shares that title. Example: Defendants represented by firms A and B gives two firms
        /// of that type with one equal to A, so the result is false for A.
        /// </summary>
        private static bool CompanyRepsAllPartiesOfType(string partyType, LawyerCompany thisCompany, List<LawyerCompany> companies)
        {
            var companiesOfType = companies.Where(co => co.PartyTitles.Contains(partyType)).ToList();
            var companiesOfType2 = companiesOfType.Where(co => co.Equals(thisCompany));
            if (companiesOfType2.Count() == companiesOfType.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins items as "A, B and C"; a single item is returned alone. The input must hold at
        /// least one item, because with none RemoveAt(-1) throws. When every item except the last
        /// is blank, only the last is returned.
        /// </summary>
        private static string CommaAnd(IEnumerable<string> input)
        {
            var list = input.ToList();
            var last = list.LastOrDefault();
            list.RemoveAt(list.Count - 1);
            if (list.Count > 0)
            {
                var front = String.Join(", ", list);
                if (!string.IsNullOrWhiteSpace(front))
                {
                    return front + " and " + last;
                }
            }
            return last;
        }

        private static string GetAddressBlock(LawyerCompany company)
        {
            var returnValue = new List<string>();
            if (!string.IsNullOrWhiteSpace(company.Street))
            {
                returnValue.Add(ReplaceParagraphMarks(company.Street));
            }
            var cityLine = new List<string>();
            if (!string.IsNullOrWhiteSpace(company.City))
            {
                cityLine.Add(company.City);
            }
            if (!string.IsNullOrWhiteSpace(company.Province))
            {
                cityLine.Add(company.Province);
            }
            if (!string.IsNullOrWhiteSpace(company.PostalCode))
            {
                cityLine.Add(company.PostalCode);
            }
            var cityJoined = string.Join(" ", cityLine);
            if (!string.IsNullOrWhiteSpace(cityJoined))
            {
                returnValue.Add(cityJoined);
            }
            var returnString = string.Join("\u000B", returnValue);
            if (!string.IsNullOrWhiteSpace(returnString))
            {
                if (company.CompanyName.Length > 0)
                {
                    return "\u000B" + returnString;
                }
                else
                {
                    return returnString;
                }
            }
            return "";
        }

        /// <summary>
        /// Searches the given range for the literal «name, address of other lawyers» text. Returns
        /// that range redefined to the match, or null when the text is absent; a successful search
        /// changes the passed range itself.
        /// </summary>
        public static Word.Range GetOtherLawyersRange(Word.Range range)
        {
            var findObj = range.Find;
            findObj.Text = OTHER_LAWYERS_FIELD;
            // Run find method.
            SoldeTo.Common.BaseUtils.InvokeMissing = System.Type.Missing;
            findObj.Execute(
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing,
                    ref SoldeTo.Common.BaseUtils.InvokeMissing);
            if (findObj.Found)
            {
                return range;
            }
            return null;
        }

        /// <summary>
        /// Collects the opposing side's firms for the matter from two queries and returns them
        /// sorted by lowest party number. Returns null if a query throws, after logging the error.
        /// Each firm carries its lawyers, party titles, party numbers and party names.
        /// </summary>
        private static List<LawyerCompany> GetAllLawyersAndParties(Common.DTOs.InformOptions options)
        {
            var companies = new List<LawyerCompany>();
            // Titles depend on the current form collection: parties 1 and 2 become Appellant and
            // Respondent for the two federal court collections, and Plaintiff and Defendant
            // otherwise.
            var partyTitles = GetPartyTitles(SoldeTo.Windows.InformDialog.CurrentFormCollection);

            try
            {
                // Non-client parties that have a party number, each joined to its own entity
                // (columns 3 to 7 give the name parts) and to every entity named as its
                // representative in EX_EN_Rep or EX_Rep1 to EX_Rep4. A party with two
                // representatives yields two rows. Column 8 is the representative's key.
                var dtClient_Lawyer = DataSourceManager.GetData(
                    "EntityXref",
                    "EX_MM_Key = " + matterId + " AND EX_PartyNo IS NOT NULL AND EX_IsClient = 0",
                    "EX_EN_Key, EX_PartyNo, EX_IsClient," +
                    "Client.EN_Name_First, Client.EN_Name_Middle, Client.EN_Name_Last, Client.EN_Is_Company, Client.EN_Company_Name," +
                    "Lawyer.EN_Key",
                    "Entities as Client",
                    "Client.EN_Key = EX_EN_Key",
                    "Entities as Lawyer",
                    "Lawyer.EN_Key IN (EX_EN_Rep, EX_Rep1, EX_Rep2, EX_Rep3, EX_Rep4)");
                // Non-client parties that have no representative entity and are not themselves
                // listed as a representative. Such a party stands for itself, so below its own key
                // is used in place of a lawyer key.
                var dtClient = DataSourceManager.GetData(
                    "EntityXref as ClientXref",
                    "EX_MM_Key = " + matterId + " AND EX_PartyNo IS NOT NULL AND EX_IsClient = 0 AND NOT EXISTS (select * from EntityXref as b where " +
                    " b.EX_MM_Key = " + matterId + " and b.EX_EN_Rep = ClientXref.EX_EN_Key or b.EX_Rep1 = ClientXref.EX_EN_Key or b.EX_Rep2 = ClientXref.EX_EN_Key or b.EX_Rep3 = ClientXref.EX_EN_Key or b.EX_Rep4 = ClientXref.EX_EN_Key)" +
                    " AND NOT EXISTS (select * from Entities as Lawyer where Lawyer.EN_Key in (EX_EN_Rep, EX_Rep1, EX_Rep2, EX_Rep3, EX_Rep4))",
                    "EX_EN_Key, EX_PartyNo, EX_IsClient," +
                    "Client.EN_Name_First, Client.EN_Name_Middle, Client.EN_Name_Last, Client.EN_Is_Company, Client.EN_Company_Name",
                    "Entities as Client",
                    "Client.EN_Key = EX_EN_Key");

                if (dtClient_Lawyer.Rows.Count > 0)
                {
                    foreach (DataRow entryRow in dtClient_Lawyer.Rows)
                    {
                        // Rows whose EX_IsClient text reads "true" are skipped, in line with the
                        // query's filter.
                        if (entryRow.ItemArray[2]?.ToString().ToLower() != bool.TrueString.ToLower())
                        {
                            int lawyerEntityId;
                            // The representative key in column 8 is what AddLawyerCompany looks
                            // up; rows where it does not parse as an integer are skipped.
                            if (int.TryParse(entryRow.ItemArray[8]?.ToString(), out lawyerEntityId))
                            {
                                AddLawyerCompany(options, companies, partyTitles, entryRow, lawyerEntityId, false);
                            }
                        }
                    }
                }

                if (dtClient.Rows.Count > 0)
                {
                    foreach (DataRow entryRow in dtClient.Rows)
                    {
                        if (entryRow.ItemArray[2]?.ToString().ToLower() != bool.TrueString.ToLower())
                        {
                            int lawyerEntityId;
                            // For an unrepresented party, the party's own key (column 0) is passed
                            // and herein is true, which produces the "<title> herein" line.
                            if (int.TryParse(entryRow.ItemArray[0]?.ToString(), out lawyerEntityId))
                            {
                                AddLawyerCompany(options, companies, partyTitles, entryRow, lawyerEntityId, true);
                            }
                        }
                    }
                }

                // Sorting by each firm's smallest party number puts firms for party 1 before those
                // for party 2, and so on.
                return companies.OrderBy(x => Utils.Min(x.PartyNumbers)).ToList();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            // null is reached only after an exception.
            return null;
        }

        /// <summary>
        /// Finds or creates the LawyerCompany for one representative and adds the lawyer plus the
        /// party's title, number and name to it. Lawyer data is tried first; when there is none and
        /// the entity is a company, company data is used and a null lawyer entry stands in. Returns
        /// the DataTable used, or null when nothing was found, in which case the lists are left
        /// untouched.
        /// </summary>
        private static DataTable AddLawyerCompany(Common.DTOs.InformOptions options, List<LawyerCompany> lawyerCompanies, Dictionary<int, string> partyTitles, DataRow partyRow, int lawyerEntityId, bool herein)
        {
            var dtLawyer = GetLawyerInfo(lawyerEntityId);
            var companyNotFound = false;
            if (dtLawyer == null && IsCompany(lawyerEntityId))
            {
                companyNotFound = true;
                dtLawyer = GetCompanyInfo(lawyerEntityId);
            }
            // The lookup rows share one column layout: 0 to 2 name parts, 3 law society number, 4
            // firm key, 5 firm name, 6 to 9 street, city, province and postal code, 10 to 12
            // direct phone, fax and email. Some queries add 13 and 14, the firm's phone and fax.
            if (dtLawyer != null && dtLawyer.Rows.Count > 0)
            {
                int companyId;
                string companyName;
                DataRow lawyerRow = dtLawyer.Rows[0];
                // Rows without a numeric firm key are ignored entirely.
                if (int.TryParse(lawyerRow.ItemArray[4]?.ToString(), out companyId))
                {
                    companyName = lawyerRow.ItemArray[5]?.ToString();
                    // Firms are matched on both key and name, so one firm key that appears with
                    // two different names gives two entries.
                    var lawyerCompany = lawyerCompanies.Where(co => co.CompanyId == companyId && co.CompanyName == companyName).FirstOrDefault();
                    if (lawyerCompany == null)
                    {
                        lawyerCompany = new LawyerCompany();
                        lawyerCompany.CompanyId = companyId;
                        lawyerCompany.CompanyName = companyName;
                        lawyerCompany.Street = lawyerRow.ItemArray[6]?.ToString();
                        lawyerCompany.City = lawyerRow.ItemArray[7]?.ToString();
                        lawyerCompany.Province = lawyerRow.ItemArray[8]?.ToString();
                        lawyerCompany.PostalCode = lawyerRow.ItemArray[9]?.ToString();
                        // These settings come from the row that creates the firm. A non-herein
                        // firm is self represented when the party and its representative are the
                        // same entity; a herein firm is marked as such.
                        if (!herein)
                        {
                            int clientEntityId;
                            if (int.TryParse(partyRow.ItemArray[0]?.ToString(), out clientEntityId))
                            {
                                lawyerCompany.SelfRepresented = (clientEntityId == lawyerEntityId);
                            }
                            else
                            {
                                lawyerCompany.SelfRepresented = false;
                            }
                        }
                        else
                        {
                            lawyerCompany.Herein = true;
                        }
                        lawyerCompany.Lawyers = new List<Lawyer>();
                        lawyerCompany.PartyNames = new Dictionary<string, List<string>>();
                        lawyerCompany.PartyTitles = new List<string>();
                        lawyerCompany.PartyNumbers = new List<int>();
                        lawyerCompanies.Add(lawyerCompany);
                    }
                    // Each lawyer is added once per entity id; further parties represented by the
                    // same lawyer only add titles and names.
                    if (!companyNotFound)
                    {
                        var lawyer = lawyerCompany.Lawyers.Where(lyr => lyr.LawyerEntityId == lawyerEntityId).FirstOrDefault();
                        if (lawyer == null)
                        {
                            lawyer = new Lawyer();
                            lawyer.LawyerEntityId = lawyerEntityId;
                            // Columns 0, 1 and 2 give the first, middle and last name, with no
                            // suffix and no company check.
                            lawyer.FullName = GetEntityFullName(lawyerRow, 0, 1, 2, null);
                            lawyer.LSNr = lawyerRow.ItemArray[3]?.ToString();
                            // Firm numbers exist only when the row has 15 columns, which the
                            // mailing-address and no-address queries return. Rows from the
                            // company-address or address-xref queries stop at column 12, so they
                            // fall back to the lawyer's own numbers.
                            if (options.UseCompanyPhoneAndFax == true)
                            {
                                if (lawyerRow.ItemArray.Length > 13)
                                {
                                    lawyer.Phone = lawyerRow.ItemArray[13]?.ToString();
                                    lawyer.Fax = lawyerRow.ItemArray[14].ToString();
                                }
                                else
                                {
                                    lawyer.Phone = lawyerRow.ItemArray[10]?.ToString();
                                    lawyer.Fax = lawyerRow.ItemArray[11]?.ToString();
                                }
                            }
                            else if (options.UseOnlyCompanyFax == true)
                            {
                                // Here the lawyer's own phone is kept, and only the fax switches
                                // to the firm's when the row has that column.
                                lawyer.Phone = lawyerRow.ItemArray[10]?.ToString();
                                if (lawyerRow.ItemArray.Length > 13)
                                {
                                    lawyer.Fax = lawyerRow.ItemArray[14]?.ToString();
                                }
                                else
                                {
                                    lawyer.Fax = lawyerRow.ItemArray[11]?.ToString();
                                }
                            }
                            else
                            {
                                lawyer.Phone = lawyerRow.ItemArray[10]?.ToString();
                                lawyer.Fax = lawyerRow.ItemArray[11]?.ToString();
                            }
                            lawyer.Email = lawyerRow.ItemArray[12]?.ToString();
                            lawyerCompany.Lawyers.Add(lawyer);
                        }
                    }
                    else
                    {
                        // A null entry marks a firm found as a company entity; the output code
                        // writes nothing for it.
                        lawyerCompany.Lawyers.Add(null);
                    }

                    string partyTitle = "";
                    int partyNumber;
                    // The title is recorded only when the party number parses and has a title.
                    // Titles and numbers are kept without duplicates.
                    if (int.TryParse(partyRow.ItemArray[1]?.ToString(), out partyNumber) && partyTitles.TryGetValue(partyNumber, out partyTitle))
                    {
                        if (!lawyerCompany.PartyTitles.Contains(partyTitle))
                        {
                            lawyerCompany.PartyTitles.Add(partyTitle);
                        }
                        if (!lawyerCompany.PartyNumbers.Contains(partyNumber))
                        {
                            lawyerCompany.PartyNumbers.Add(partyNumber);
                        }
                    }

                    // The party's name comes from columns 3 to 7, using the company name when
                    // column 6 is a true bool.
                    var clientFullName = GetEntityFullName(partyRow, 3, 4, 5, null, 6, 7);
                    List<string> namesList;
                    // Names are grouped under their title, each name once. For example, two
                    // defendants of one firm end up as {"Defendant": ["A", "B"]}.
                    if (lawyerCompany.PartyNames.TryGetValue(partyTitle ?? "", out namesList))
                    {
                        if (!namesList.Contains(clientFullName))
                        {
                            namesList.Add(clientFullName);
                            lawyerCompany.PartyNames[partyTitle] = namesList;
                        }
                    }
                    else
                    {
                        lawyerCompany.PartyNames.Add(partyTitle, new List<string>() { clientFullName });
                    }
                }
            }
            return dtLawyer;
        }

        /// <summary>
        /// Reads EN_Is_Company for the entity and parses its text with bool.TryParse, which accepts
        /// only "True" or "False" in any case. Any other value, or no row, gives false.
        /// </summary>
        private static bool IsCompany(int lawyerEntityId)
        {
            var dtCompany = SoldeTo.DataSource.DataSourceManager.GetData("Entities", string.Format("EN_Key = {0}", lawyerEntityId), "EN_Is_Company");
            if (dtCompany.Rows.Count > 0)
            {
                bool isCompany;
                if (bool.TryParse(dtCompany.Rows[0].ItemArray[0].ToString(), out isCompany))
                {
                    return isCompany;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries three sources for a company entity, in order: its mailing or company address, an
        /// address linked through AddressXref, then no address. The first non-empty result is
        /// returned, or null when all are empty. The name and lawyer contact columns are NULL so
        /// the layout matches the lawyer queries.
        /// </summary>
        private static DataTable GetCompanyInfo(int companyEntityId)
        {
            var dtLawyer = GetCompanyInfoFromMailingAddress(companyEntityId);
            if (dtLawyer.Rows.Count > 0)
            {
                return dtLawyer;
            }

            dtLawyer = GetCompanyInfoFromAddressXref(companyEntityId);
            if (dtLawyer.Rows.Count > 0)
            {
                return dtLawyer;
            }

            dtLawyer = GetCompanyInfoWithoutAddress(companyEntityId);
            if (dtLawyer.Rows.Count > 0)
            {
                return dtLawyer;
            }
            return null;
        }

        /// <summary>
        /// Tries four sources for a lawyer, in order: the firm's mailing or company address, the
        /// lawyer's own company address, an AddressXref address, then no address. The first
        /// non-empty table is returned, or null when none has rows. Each table uses the column
        /// layout AddLawyerCompany reads by index.
        /// </summary>
        private static DataTable GetLawyerInfo(int lawyerEntityId)
        {
            var dtLawyer = GetLawyerInfoFromMailingAddress(lawyerEntityId);
            if (dtLawyer.Rows.Count > 0)
            {
                return dtLawyer;
            }

            dtLawyer = GetLawyerInfoFromCompanyAddress(lawyerEntityId);
            if (dtLawyer.Rows.Count > 0)
            {
                return dtLawyer;
            }

            dtLawyer = GetLawyerInfoFromAddressXref(lawyerEntityId);
            if (dtLawyer.Rows.Count > 0)
            {
                return dtLawyer;
            }

            dtLawyer = GetLawyerInfoWithoutAddress(lawyerEntityId);
            if (dtLawyer.Rows.Count > 0)
            {
                return dtLawyer;
            }
            return null;
        }

        /// <summary>
        /// Lawyer and firm data with the four address columns as NULL; returns the 15-column
        /// layout, including the firm's phone and fax.
        /// </summary>
        private static DataTable GetLawyerInfoWithoutAddress(int lawyerEntityId)
        {
            return SoldeTo.DataSource.DataSourceManager.GetData(
                        "Entities as Company",
                        $"Lawyer.EN_Key = {lawyerEntityId}",
                        "Lawyer.EN_Name_First, Lawyer.EN_Name_Middle, Lawyer.EN_Name_Last, Lawyer.EN_LSN," +
                        "Company.EN_Key, Company.EN_Company_Name," +
                        "NULL, NULL, NULL, NULL," +
                        "Lawyer.EN_DirectPhone, Lawyer.EN_DirectFax, Lawyer.EN_Email," +
                        "Company.EN_DirectPhone, Company.EN_DirectFax",
                        "Entities as Lawyer",
                        "Lawyer.EN_Company_Key = Company.EN_Key");
        }

        /// <summary>
        /// Company-only fallback with no address: name, lawyer and address columns are NULL, and
        /// the firm's phone and fax sit in columns 13 and 14.
        /// </summary>
        private static DataTable GetCompanyInfoWithoutAddress(int companyEntityId)
        {
            return SoldeTo.DataSource.DataSourceManager.GetData(
                        "Entities as Company",
                        $"Company.EN_Key = {companyEntityId}",
                        "NULL, NULL, NULL, NULL," +
                        "Company.EN_Key, Company.EN_Company_Name," +
                        "NULL, NULL, NULL, NULL," +
                        "NULL, NULL, NULL," +
                        "Company.EN_DirectPhone, Company.EN_DirectFax",
                        countCommand: true);
        }

        /// <summary>
        /// The address comes from the lawyer's firm, through either its mailing address or its
        /// company address; 15 columns with the firm's phone and fax at the end.
        /// </summary>
        private static DataTable GetLawyerInfoFromMailingAddress(int lawyerEntityId)
        {
            return SoldeTo.DataSource.DataSourceManager.GetData(
                        "Addresses",
                        $"Lawyer.EN_Key = {lawyerEntityId}",
                        "Lawyer.EN_Name_First, Lawyer.EN_Name_Middle, Lawyer.EN_Name_Last, Lawyer.EN_LSN," +
                        "Company.EN_Key, Company.EN_Company_Name," +
                        "Addresses.AD_Street, Addresses.AD_City, Addresses.AD_Prov, Addresses.AD_Postal," +
                        "Lawyer.EN_DirectPhone, Lawyer.EN_DirectFax, Lawyer.EN_Email," +
                        "Company.EN_DirectPhone, Company.EN_DirectFax",
                        "Entities as Company",
                        "(Company.EN_MailingAddress = AD_Key OR Company.EN_Company_Address = AD_Key)",
                        "Entities as Lawyer",
                        "Lawyer.EN_Company_Key = Company.EN_Key");
        }

        /// <summary>
        /// Company data with its mailing or company address; the name and lawyer contact columns
        /// are NULL.
        /// </summary>
        private static DataTable GetCompanyInfoFromMailingAddress(int companyEntityId)
        {
            return SoldeTo.DataSource.DataSourceManager.GetData(
                        "Addresses",
                        $"Company.EN_Key = {companyEntityId}",
                        "NULL, NULL, NULL, NULL," +
                        "Company.EN_Key, Company.EN_Company_Name," +
                        "Addresses.AD_Street, Addresses.AD_City, Addresses.AD_Prov, Addresses.AD_Postal," +
                        "NULL, NULL, NULL," +
                        "Company.EN_DirectPhone, Company.EN_DirectFax",
                        "Entities as Company",
                        "(Company.EN_MailingAddress = AD_Key OR Company.EN_Company_Address = AD_Key)");
        }

        /// <summary>
        /// Address taken from the lawyer entity's own EN_Company_Address, with the firm key and
        /// name from the lawyer's record. Only 13 columns, so there is no firm phone or fax.
        /// </summary>
        private static DataTable GetLawyerInfoFromCompanyAddress(int lawyerEntityId)
        {
            return SoldeTo.DataSource.DataSourceManager.GetData(
                        "Addresses",
                        $"Lawyer.EN_Key = {lawyerEntityId}",
                        "Lawyer.EN_Name_First, Lawyer.EN_Name_Middle, Lawyer.EN_Name_Last, Lawyer.EN_LSN," +
                        "Lawyer.EN_Company_Key, Lawyer.EN_Company_Name," +
                        "Addresses.AD_Street, Addresses.AD_City, Addresses.AD_Prov, Addresses.AD_Postal," +
                        "Lawyer.EN_DirectPhone, Lawyer.EN_DirectFax, Lawyer.EN_Email",
                        "Entities as Lawyer",
                        "Lawyer.EN_Company_Address = AD_Key");
        }

        /// <summary>
        /// Address linked to the lawyer through AddressXref; 13 columns, so no firm phone or fax.
        /// </summary>
        private static DataTable GetLawyerInfoFromAddressXref(int lawyerEntityId)
        {
            return SoldeTo.DataSource.DataSourceManager.GetData(
                        "Addresses",
                        $"Lawyer.EN_Key = {lawyerEntityId}",
                        "Lawyer.EN_Name_First, Lawyer.EN_Name_Middle, Lawyer.EN_Name_Last, Lawyer.EN_LSN," +
                        "Lawyer.EN_Company_Key, Lawyer.EN_Company_Name," +
                        "Addresses.AD_Street, Addresses.AD_City, Addresses.AD_Prov, Addresses.AD_Postal," +
                        "Lawyer.EN_DirectPhone, Lawyer.EN_DirectFax, Lawyer.EN_Email",
                        "AddressXref",
                        "AddressXref.AX_AD_Key = AD_Key",
                        "Entities as Lawyer",
                        "(Lawyer.EN_Key = AddressXref.AX_EN_Key OR Lawyer.EN_Key = AX_EN_Key)");
        }

        /// <summary>
        /// Address linked to the company through AddressXref; 13 columns, so this source provides
        /// no firm phone or fax.
        /// </summary>
        private static DataTable GetCompanyInfoFromAddressXref(int companyEntityId)
        {
            return SoldeTo.DataSource.DataSourceManager.GetData(
                        "Addresses",
                        $"Company.EN_Key = {companyEntityId}",
                        "NULL, NULL, NULL, NULL," +
                        "Company.EN_Key, Company.EN_Company_Name," +
                        "Addresses.AD_Street, Addresses.AD_City, Addresses.AD_Prov, Addresses.AD_Postal," +
                        "NULL, NULL, NULL",
                        "AddressXref",
                        "AddressXref.AX_AD_Key = AD_Key",
                        "Entities as Company",
                        "(Company.EN_Key = AddressXref.AX_EN_Key OR Company.EN_Key = AX_EN_Key)");
        }

        /// <summary>
        /// Looks up the title of a party number in the form collection's table; returns null for
        /// numbers that have no title, such as 6.
        /// </summary>
        public static string GetPartyTitle(int partyNo, string formCollection = null)
        {
            string partyTitle;
            var partyTitles = GetPartyTitles(formCollection);
            if (partyTitles.TryGetValue(partyNo, out partyTitle))
            {
                return partyTitle;
            }
            return null;
        }

        /// <summary>
        /// Builds the number-to-title table. Titles 1 and 2 depend on the form collection, 3, 4, 5,
        /// 8 and 9 are fixed, and 6 and 7 have no title. A new dictionary is built on each call.
        /// </summary>
        private static Dictionary<int, string> GetPartyTitles(string formCollection)
        {
            var partyTitles = new Dictionary<int, string>();
            // The two federal court collections name parties 1 and 2 Appellant and Respondent; any
            // other value, null included, gives Plaintiff and Defendant.
            if (formCollection == "Federal Tax Court" || formCollection == "Federal Appeal Court")
            {
                partyTitles[1] = "Appellant";
                partyTitles[2] = "Respondent";
            }
            else
            {
                partyTitles[1] = "Plaintiff";
                partyTitles[2] = "Defendant";
            }
            partyTitles[3] = "Third Party";
            partyTitles[4] = "Fourth Party";
            partyTitles[5] = "Intervener";
            partyTitles[8] = "Plaintiff by Counterclaim";
            partyTitles[9] = "Defendant by Counterclaim";
            return partyTitles;
        }

        /// <summary>
        /// Fills one control with matter-level data, chosen by its lower-cased title without
        /// switches, inside an undo transaction named "Fill Matter Master Field". Most cases read
        /// one column for the static matterId and write a single space when no row exists; unknown
        /// titles are looked up as custom fields. Any exception is logged, and the control is left
        /// in whatever state it had reached.
        /// </summary>
        private static void FillNonEntityFields(Word.ContentControl cc)
        {
            using (new SoldeTo.Util.DocumentUndoTransaction("Fill Matter Master Field"))
            {
                try
                {
                    var title = TrimSwitch(cc.Title);
                    var titleLower = title?.ToLower();

                    // Controls reported as deleted are skipped entirely.
                    if (cc.IsContentControlDeleted() == false)
                    {
                        switch (titleLower)
                        {
                            // Matter-level fields read one MatterMaster column for matterId; when
                            // no row exists, the control gets a single space.
                            case "fileno":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("MatterMaster", "MM_KEY = " + matterId, "MM_ClientMatterCode");
                                    if (dt.Rows.Count > 0)
                                    {
                                        cc.UpdateContentControl(dt.Rows[0].ItemArray.FirstOrDefault()?.ToString().SpaceIfEmpty());
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }
                            case "clientiscompany":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("MatterMaster", "MM_KEY = " + matterId, "MM_ClientIsCompany");
                                    if (dt.Rows.Count > 0)
                                    {
                                        cc.UpdateContentControl(dt.Rows[0].ItemArray.FirstOrDefault()?.ToString().SpaceIfEmpty());
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            // The matter name and the re: line may span several lines; their
                            // paragraph breaks become manual line breaks.
                            case "mattername":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("MatterMaster", "MM_KEY = " + matterId, "MM_MatterName");
                                    if (dt.Rows.Count > 0)
                                    {
                                        cc.UpdateContentControl(ReplaceParagraphMarks(dt.Rows[0].ItemArray.FirstOrDefault()?.ToString().SpaceIfEmpty()));
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            case "reline":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("MatterMaster", "MM_KEY = " + matterId, "MM_MatterReLine");
                                    if (dt.Rows.Count > 0)
                                    {
                                        cc.UpdateContentControl(ReplaceParagraphMarks(dt.Rows[0].ItemArray.FirstOrDefault()?.ToString().SpaceIfEmpty()));
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            // Unlike the other cases, nothing is written when the matter row is
                            // missing.
                            case "dateopened":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("MatterMaster", "MM_KEY = " + matterId, "MM_DateOpened");
                                    if (dt.Rows.Count > 0)
                                    {
                                        // The date uses the default format, in the culture from
                                        // the language resource when one is set and the current
                                        // culture otherwise.
                                        var format = Utils.GetDefaultDateFormat();
                                        var culture = MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID, null);
                                        // A value that is not a date, such as DBNull, gives null
                                        // here, so the control gets an empty value.
                                        var date = dt.Rows[0].ItemArray.FirstOrDefault() as DateTime?;
                                        string dataString = null;
                                        if (date != null)
                                        {
                                            if (culture.IsEmpty())
                                            {
                                                dataString = date.Value.ToString(format);
                                            }
                                            else
                                            {
                                                dataString = date.Value.ToString(format, CultureInfo.CreateSpecificCulture(culture));
                                            }
                                        }
                                        cc.UpdateContentControl(dataString.SpaceIfEmpty());
                                    }
                                    break;
                                }


                            case "client_name":
                                {
                                    // The client is found by joining the matter's client code to
                                    // the entity's client id; a company entity shows its company
                                    // name.
                                    System.Data.DataTable dt = DataSourceManager.GetData("MatterMaster", "MM_KEY = " + matterId, "EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name", "Entities", "MM_ClientCode = EN_ClientID");
                                    if (dt.Rows.Count > 0)
                                    {
                                        var row = dt.Rows[0];
                                        cc.UpdateContentControl(GetEntityFullName(row, 0, 1, 2, 3, 4, 5));
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            case "client_fileno":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("MatterMaster", "MM_KEY = " + matterId, "MM_ClientFileNumber");
                                    if (dt.Rows.Count > 0)
                                    {
                                        cc.UpdateContentControl(dt.Rows[0].ItemArray.FirstOrDefault()?.ToString().SpaceIfEmpty());
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }
                            // All client entities of the matter are listed in the form "A, B and
                            // C".
                            case "clientnamesall":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("MatterMaster", "MM_KEY = " + matterId + " and EX_IsClient = 1", "EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name", "EntityXref", "MM_Key = EX_MM_Key", "Entities", "EX_EN_Key = EN_Key");
                                    List<string> namesList = new List<string>();
                                    foreach (DataRow row in dt.Rows)
                                    {
                                        string Name = string.Empty;
                                        Name = GetEntityFullName(row, 0, 1, 2, 3, 4, 5);
                                        namesList.Add(Name);
                                    }
                                    cc.UpdateContentControl(ConcatenateAllNames(namesList).SpaceIfEmpty());
                                }
                                break;

                            // Each partyN control lists every entity with that party number in the
                            // same "A, B and C" form, through GetPartyXNames.
                            case "party1":
                                cc.UpdateContentControl(GetPartyXNames(1, matterId).SpaceIfEmpty());
                                break;
                            case "party2":
                                cc.UpdateContentControl(GetPartyXNames(2, matterId).SpaceIfEmpty());
                                break;
                            case "party3":
                                cc.UpdateContentControl(GetPartyXNames(3, matterId).SpaceIfEmpty());
                                break;
                            case "party4":
                                cc.UpdateContentControl(GetPartyXNames(4, matterId).SpaceIfEmpty());
                                break;
                            case "party5":
                                cc.UpdateContentControl(GetPartyXNames(5, matterId).SpaceIfEmpty());
                                break;
                            case "party6":
                                cc.UpdateContentControl(GetPartyXNames(6, matterId).SpaceIfEmpty());
                                break;
                            case "party7":
                                cc.UpdateContentControl(GetPartyXNames(7, matterId).SpaceIfEmpty());
                                break;
                            case "party8":
                                cc.UpdateContentControl(GetPartyXNames(8, matterId).SpaceIfEmpty());
                                break;
                            case "party9":
                                cc.UpdateContentControl(GetPartyXNames(9, matterId).SpaceIfEmpty());
                                break;
                            case "matterlawyername":
                            case "matterlawyerphone":
                            case "matterlawyerfax":
                            case "matterlawyeremail":
                            case "matterlawyerlsn":
                                {
                                    // The matter lawyer is the entity that a client row of this
                                    // matter names in EX_EN_Rep, provided that entity's own row in
                                    // this matter has a role flagged as a representative role.
                                    // Only the first such row is used. Columns: 0 direct phone, 1
                                    // home phone, 2 fax, 3 email, 4 to 9 name parts, 10 law
                                    // society number.
                                    System.Data.DataTable dt = DataSourceManager.GetData("Entities", $"XrefClient.EX_MM_Key = {matterId} and XrefLawyer.EX_MM_Key = {matterId} and EntityRoles.ER_IsRepRole = 1", "EN_DirectPhone, EN_HomePhone, EN_DirectFax, EN_Email, EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name, EN_LSN", "EntityXref as XrefClient", "XrefClient.EX_EN_Rep = EN_Key AND XrefClient.EX_IsClient = 1", "EntityXref as XrefLawyer", "Entities.EN_Key =  XrefLawyer.EX_EN_Key", "EntityRoles", "XrefLawyer.EX_ER_Code = ER_Code");
                                    if (dt.Rows.Count > 0)
                                    {
                                        var row = dt.Rows[0];
                                        switch (titleLower)
                                        {
                                            case "matterlawyername":
                                                cc.UpdateContentControl(GetEntityFullName(row, 4, 5, 6, 7, 8, 9));
                                                break;
                                            case "matterlawyerphone":
                                                // GetEntityPhone falls back to the home phone when
                                                // the direct phone is blank.
                                                cc.UpdateContentControl(GetEntityPhone(row, 0, 1).SpaceIfEmpty());
                                                break;
                                            case "matterlawyerfax":
                                                cc.UpdateContentControl((row.ItemArray[2]?.ToString()).SpaceIfEmpty());
                                                break;
                                            case "matterlawyeremail":
                                                cc.UpdateContentControl((row.ItemArray[3]?.ToString()).SpaceIfEmpty());
                                                break;
                                            case "matterlawyerlsn":
                                                cc.UpdateContentControl((row.ItemArray[10]?.ToString()).SpaceIfEmpty());
                                                break;

                                        }
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                }
                                break;

                            case "shortstyleofcause":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("InForm", "IN_MM_Key = " + matterId, "IN_ShortStyle");
                                    // The short style is written unless the control is in the last
                                    // section and this run was told not to fill it there
                                    // (shortStyleOnlastSection false); in that case the control
                                    // gets a single space.
                                    if (dt.Rows.Count > 0 && (cc.Range.Sections.First.Range.Start != document.Sections.Last.Range.Start || shortStyleOnlastSection))
                                    {
                                        var row = dt.Rows[0];
                                        cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            case "courtfilenumber":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("InForm", "IN_MM_Key = " + matterId, "IN_CourtFileNo");
                                    if (dt.Rows.Count > 0)
                                    {
                                        var row = dt.Rows[0];
                                        cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            case "courtname":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("InForm", "IN_MM_Key = " + matterId, "IN_CourtName");
                                    if (dt.Rows.Count > 0)
                                    {
                                        string courtName = dt.Rows[0].ItemArray[0]?.ToString().SpaceIfEmpty();
                                        // InsertCourtName turns known court names into formatted
                                        // headings and writes any other name as it is.
                                        InsertCourtName(cc, courtName);
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            case "placecommenced":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("InForm", "IN_MM_Key = " + matterId, "IN_PlaceCommenced");
                                    if (dt.Rows.Count > 0)
                                    {
                                        var row = dt.Rows[0];
                                        cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            // Only the titles of the parties we act for are written, for example
                            // "Plaintiffs and the Third Party".
                            case "actforparty":
                                {
                                    string actForParty;
                                    bool actForAllParties;
                                    GetActForParty(out actForParty, out actForAllParties);
                                    cc.UpdateContentControl(actForParty);
                                    break;
                                }

                            case "actfornames":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("InForm", "IN_MM_Key = " + matterId, "IN_ActForNames");
                                    if (dt.Rows.Count > 0)
                                    {
                                        var row = dt.Rows[0];
                                        cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            case "actforpartyandnames":
                                {
                                    string actForParty;
                                    bool actForAllParties;
                                    GetActForParty(out actForParty, out actForAllParties);
                                    // Names are added only when GetActForParty reports that we do
                                    // not act for all parties. Stored IN_ActForNames text is used
                                    // when present. When the stored value is blank, the names of
                                    // our client entities with party numbers are listed instead. A
                                    // DBNull value adds nothing.
                                    if (!actForAllParties)
                                    {
                                        System.Data.DataTable dt = DataSourceManager.GetData("InForm", "IN_MM_Key = " + matterId, "IN_ActForNames");
                                        if (dt.Rows.Count > 0 && dt.Rows[0].ItemArray[0] != System.DBNull.Value)
                                        {
                                            if(!string.IsNullOrWhiteSpace(dt.Rows[0].ItemArray[0]?.ToString()))
                                            {
                                                var row = dt.Rows[0];
                                                actForParty += "\u000B" + ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty();
                                            }
                                            else
                                            {
                                                dt = DataSourceManager.GetData("Entities",
                                                                               $"EX_MM_Key = {matterId} AND EX_IsClient = 1 AND EX_PartyNo IS NOT NULL",
                                                                               $"EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Is_Company,EN_Company_Name",
                                                                               $"EntityXref", "EX_EN_Key = EN_Key");
                                                if (dt.Rows.Count > 0)
                                                {
                                                    actForParty += "\u000B";
                                                    var names = new List<string>();
                                                    foreach (DataRow row in dt.Rows)
                                                    {
                                                        string name = GetEntityFullName(row, 0, 1, 2, null, 3, 4);
                                                        SoldeTo.Common.Logger.Log("    Add entity " + name);
                                                        names.Add(name);
                                                    }
                                                    actForParty += ConcatenateAllNames(names);
                                                }
                                                else
                                                {
                                                    // When no client entities are found, the control
                                                    // gets a single space.
                                                    actForParty = " ";
                                                }
                                            }
                                        }
                                    }
                                    cc.UpdateContentControl(actForParty);
                                    break;
                                }

                            // The long style of cause is stored as RTF. It is placed on the system
                            // clipboard and pasted into the control's range as RTF to keep its
                            // formatting, which replaces whatever the clipboard held.
                            case "longstyleofcause":
                                {
                                    System.Data.DataTable dt = DataSourceManager.GetData("InFormLSOC", "IL_IN_Key = " + matterId, "IL_LSOC");
                                    if (dt.Rows.Count > 0)
                                    {
                                        string rtf = dt.Rows[0].ItemArray[0]?.ToString().SpaceIfEmpty();
                                        if (string.IsNullOrWhiteSpace(rtf))
                                            cc.UpdateContentControl(" ");
                                        else
                                        {
                                            Word.Range rng = cc.Range;
                                            System.Windows.Forms.Clipboard.SetData(System.Windows.DataFormats.Rtf, rtf);
                                            object oMissing = System.Type.Missing;
                                            rng.PasteSpecial(ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                              Word.WdPasteDataType.wdPasteRTF, ref oMissing, ref oMissing);
                                        }
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                    break;
                                }

                            default:
                                {
                                    // A title counts as a custom field only when CustomFieldDefs
                                    // defines it. Other unknown titles, including the "@" entity
                                    // titles the main loop passes here, are left untouched.
                                    if (IsCustomField(title))
                                    {
                                        cc.UpdateContentControl(TryGetCustomFieldValue(title, matterId).SpaceIfEmpty());
                                    }
                                    break;
                                }

                        }
                    }
                }
                catch (Exception ex)
                {
                    SoldeTo.Common.Logger.LogException(ex);
                }
            }

            // When only CustomRange is being filled and the control ends up holding just a space,
            // document.Undo(1) reverses the latest undoable action. A value that came out blank is
            // thus taken back rather than left as a space.
            if (CustomRange != null && cc.Range.Text == " ")
            {
                document.Undo(1);
            }
        }

        /// <summary>
        /// Writes a formatted court heading for known court names, or the name as given otherwise,
        /// then centres the control's first paragraph. Each line pairs its text with flags, "b" for
        /// bold and "i" for italic. For example, "ON - Divisional Court" gives three bold lines
        /// separated by manual line breaks, the first also italic.
        /// </summary>
        public static void InsertCourtName(Word.ContentControl cc, string courtName)
        {
            var lines = new List<KeyValuePair<string, string>>();
            var range = cc.Range;
            switch (courtName)
            {
                case "ON - Superior Court":
                    lines.Add(new KeyValuePair<string, string>("ONTARIO\u000B", "ib"));
                    lines.Add(new KeyValuePair<string, string>("SUPERIOR COURT OF JUSTICE", "b"));
                    InsertCourtText(range, lines);
                    break;
                case "CA - Federal Court":
                    lines.Add(new KeyValuePair<string, string>("FEDERAL COURT", "b"));
                    InsertCourtText(range, lines);
                    break;
                case "CA - Federal Court of Appeal":
                    lines.Add(new KeyValuePair<string, string>("FEDERAL COURT OF APPEAL", "b"));
                    InsertCourtText(range, lines);
                    break;
                case "ON - Commercial List":
                    lines.Add(new KeyValuePair<string, string>("ONTARIO\u000B", "ib"));
                    lines.Add(new KeyValuePair<string, string>("SUPERIOR COURT OF JUSTICE - COMMERCIAL LIST", "b"));
                    InsertCourtText(range, lines);
                    break;
                case "ON - Court of Appeal":
                    lines.Add(new KeyValuePair<string, string>("COURT OF APPEAL FOR ONTARIO", "b"));
                    InsertCourtText(range, lines);
                    break;
                case "ON - Divisional Court":
                    lines.Add(new KeyValuePair<string, string>("ONTARIO\u000B", "ib"));
                    lines.Add(new KeyValuePair<string, string>("SUPERIOR COURT OF JUSTICE\u000B", "b"));
                    lines.Add(new KeyValuePair<string, string>("(Divisional Court)", "b"));
                    InsertCourtText(range, lines);
                    break;
                case "ON - Family Court":
                    lines.Add(new KeyValuePair<string, string>("Superior Court of Justice - Family Court", ""));
                    InsertCourtText(range, lines);
                    break;
                case "ON - Ontario Court":
                    lines.Add(new KeyValuePair<string, string>("Ontario Court of Justice", ""));
                    InsertCourtText(range, lines);
                    break;
                default:
                    cc.UpdateContentControl(courtName.SpaceIfEmpty());
                    break;
            }

            // Centring applies to every court name, including the fallback.
            cc.Range.Paragraphs.First.Format.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
        }

        /// <summary>
        /// Produces the titles of the parties we act for, joined with " and the " and made plural
        /// when more than one client row shares a number. For example, client rows for party 1
        /// twice and party 3 once give "Plaintiffs and the Third Party". The outputs start as a
        /// single space and false; errors are shown in a message box with the stack trace.
        /// </summary>
        private static void GetActForParty(out string actForParty, out bool actForAllParties)
        {
            actForParty = " ";
            actForAllParties = false;
            var actForPartyDataTable = DataSourceManager.GetData(
                    "InForm",
                    "IN_MM_Key = " + matterId,
                    "IN_ActForParty");
            // When the InForm row is missing or its IN_ActForParty is empty, party numbers and
            // client flags are read instead from the matter's EntityXref rows that have a party
            // number.
            if (actForPartyDataTable.Rows.Count == 0 || string.IsNullOrEmpty(actForPartyDataTable.Rows[0].ItemArray[0]?.ToString()))
            {
                actForPartyDataTable = DataSourceManager.GetData(
                    "EntityXref",
                    "EX_MM_Key = " + matterId + " AND EX_PartyNo IS NOT NULL",
                    "EX_PartyNo, EX_IsClient");
            }
            try
            {
                if (actForPartyDataTable.Rows.Count > 0)
                {
                    var clientPartyNumbers = new List<int>();
                    var lawyerPartyNumbers = new List<int>();
                    var actForPartyTitles = new List<string>();
                    Dictionary<int, string> partyTitles = GetPartyTitles(SoldeTo.Windows.InformDialog.CurrentFormCollection);
                    foreach (DataRow entryRow in actForPartyDataTable.Rows)
                    {
                        int parseTarget;
                        // Column 0 must parse as a party number, and column 1 is the client flag,
                        // compared with "true" in lower case. Clients go to one list and everyone
                        // else to the other.
                        if (int.TryParse(entryRow.ItemArray[0]?.ToString(), out parseTarget))
                        {
                            if (entryRow.ItemArray[1]?.ToString().ToLower() == bool.TrueString.ToLower())
                            {
                                clientPartyNumbers.Add(parseTarget);
                            }
                            else
                            {
                                lawyerPartyNumbers.Add(parseTarget);
                            }
                        }
                    }
                    // Numbers are deduplicated and sorted, so titles appear in party-number order;
                    // the original list keeps its duplicates for the plural count.
                    var clientPartyNumbers2 = clientPartyNumbers.Distinct().ToList();
                    clientPartyNumbers2.Sort();
                    foreach (var partyNumber in clientPartyNumbers2)
                    {
                        // The flag is reassigned for every number, so after the loop it reflects
                        // only the highest client party number: true when no non-client row shares
                        // that number.
                        actForAllParties = !lawyerPartyNumbers.Contains(partyNumber);
                        string key;
                        if (partyTitles.TryGetValue(partyNumber, out key))
                        {
                            // More than one client row with this number selects the plural title.
                            if (clientPartyNumbers.Where(x => x == partyNumber).Count() > 1)
                            {
                                actForPartyTitles.Add(GetPluralPartyTitle(key));
                            }
                            else
                            {
                                actForPartyTitles.Add(key);
                            }
                        }
                    }
                    actForParty = String.Join(" and the ", actForPartyTitles);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace, "Getting Act For Party from Matter", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Writes each line at range in order, sets bold and italic from the line's flag string,
        /// and collapses past the line so the next one follows. A flag string without "b" or "i"
        /// turns both off.
        /// </summary>
        private static void InsertCourtText(Word.Range range, List<KeyValuePair<string, string>> lines)
        {
            foreach (var line in lines)
            {
                range.Text = line.Key;
                range.Font.Bold = line.Value.Contains("b") ? -1 : 0;
                range.Font.Italic = line.Value.Contains("i") ? -1 : 0;
                range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
            }
        }

        /// <summary>
        /// Fills LX-INFORMLAWYER controls with the details of our own lawyers. The first lawyer
        /// named in EX_EN_Rep of a client row supplies the name, firm, address and contact fields,
        /// while "our lawyers" lists that lawyer and the others from EX_Rep1 to EX_Rep4. Returns
        /// false when no client has a representative or a representative key is not an int.
        /// Otherwise returns true, including when no document or Matter Master matter is present.
        /// </summary>
        internal static bool FillInformLawyerFields(Word.Document document)
        {
            if (document != null && HasMatterMasterMatterLoaded)
            {
                matterId = DataSourceManager.LoadedMatter.Id;
                var contentControls = document.GetAllContentControls("LX-INFORMLAWYER")?.ToList();
                var clientXrefs = new List<int>();
                // Keys of the entities that client rows of this matter name in EX_EN_Rep and that
                // also have their own row in this matter.
                var dtclientCLientXref = DataSourceManager.GetData("EntityXref as Client",
                                                                   $"Client.EX_MM_Key = {matterId} and Client.EX_IsClient = 1",
                                                                   "Lawyer.EX_EN_Key",
                                                                   "EntityXref as Lawyer",
                                                                   "(Client.EX_EN_Rep = Lawyer.EX_EN_Key and Client.EX_MM_Key = Lawyer.EX_MM_Key)");
                var firstSoicitorXref = 0;
                if (dtclientCLientXref.Rows.Count > 0)
                {
                    foreach (DataRow entryRow in dtclientCLientXref.Rows)
                    {
                        // Only values boxed as int are accepted. DBNull or another numeric type
                        // ends the method with false before any control is touched.
                        int? maybeInt = entryRow.ItemArray[0] as int?;
                        if (maybeInt.HasValue)
                        {
                            clientXrefs.Add(maybeInt.Value);
                            if (firstSoicitorXref == 0)
                            {
                                // The first key found becomes the lawyer used for every
                                // single-value field below.
                                firstSoicitorXref = maybeInt.Value;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                // Adds the keys from EX_Rep1 to EX_Rep4; here non-int values are simply skipped.
                var dtclientOtherLawyerXref = DataSourceManager.GetData("EntityXref as Client",
                                                                        $"Client.EX_MM_Key = {matterId} and Client.EX_IsClient = 1",
                                                                        "Lawyer.EX_EN_Key",
                                                                        "EntityXref as Lawyer",
                                                                        "Lawyer.EX_EN_Key IN (Client.EX_Rep1, Client.EX_Rep2, Client.EX_Rep3, Client.EX_Rep4) and Client.EX_MM_Key = Lawyer.EX_MM_Key");
                if (dtclientOtherLawyerXref.Rows.Count > 0)
                {
                    foreach (DataRow entryRow in dtclientOtherLawyerXref.Rows)
                    {
                        int? maybeInt = entryRow.ItemArray[0] as int?;
                        if (maybeInt.HasValue)
                        {
                            clientXrefs.Add(maybeInt.Value);
                        }
                    }
                }
                // Duplicates are removed in first-seen order, so the first representative stays
                // first in the "our lawyers" list.
                clientXrefs = clientXrefs.Distinct().ToList();
                var options = SoldeTo.Windows.InformOptionsDialog.GetOptions();
                foreach (var cc in contentControls)
                {
                    var title = cc.Title?.ToLower();

                    DataTable dt = null;
                    bool useCompanyAddress = false;

                    // The address lookup runs again for every control, always for the first
                    // lawyer. EN_Use_CompAddr equal to "1" selects the firm's mailing address;
                    // anything else selects the lawyer's own mailing address.
                    dt = DataSourceManager.GetData("Entities", $"EN_Key = {firstSoicitorXref}", "EN_Use_CompAddr");
                    if (dt.Rows.Count > 0)
                        useCompanyAddress = dt.Rows[0].ItemArray[0]?.ToString() == "1";

                    DataRow lawyerAddressRow = null;

                    if (useCompanyAddress)
                    {
                        dt = DataSourceManager.GetData("Entities as Lawyer", $"Lawyer.EN_Key = {firstSoicitorXref}", "AD_Street, AD_City, AD_Prov, AD_Postal, AD_Country", "Entities as Company", "(Lawyer.EN_Company_Key = Company.EN_Key)", "Addresses", "Company.EN_MailingAddress = Addresses.AD_Key");
                        if (dt.Rows.Count > 0)
                            lawyerAddressRow = dt.Rows[0];
                    }
                    else
                    {
                        dt = DataSourceManager.GetData("Entities", $"EN_Key = {firstSoicitorXref}", "AD_Street, AD_City, AD_Prov, AD_Postal, AD_Country", "Addresses", "Entities.EN_MailingAddress = Addresses.AD_Key");
                        if (dt.Rows.Count > 0)
                            lawyerAddressRow = dt.Rows[0];
                    }

                    // Titles are compared in lower case with no switch handling; deleted controls
                    // and unknown titles are skipped.
                    if (title != null && cc.IsContentControlDeleted() == false)
                    {
                        switch (title)
                        {
                            case "company name":
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {firstSoicitorXref}", "EN_Company_Name");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl((row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                    if (options.CompanyNameBoldface == true)
                                    {
                                        cc.Range.Font.Bold = -1;
                                    }
                                    if (options.CompanyNameAllCaps == true)
                                    {
                                        cc.Range.Font.AllCaps = -1;
                                    }
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            case "company address":
                                if (lawyerAddressRow != null)
                                {
                                    cc.UpdateContentControl((lawyerAddressRow.ItemArray[0]?.ToString().SpaceIfEmpty()));
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            case "company city":
                                if (lawyerAddressRow != null)
                                {
                                    cc.UpdateContentControl((lawyerAddressRow.ItemArray[1]?.ToString().SpaceIfEmpty()));
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            case "company province":
                                if (lawyerAddressRow != null)
                                {
                                    cc.UpdateContentControl((lawyerAddressRow.ItemArray[2]?.ToString().SpaceIfEmpty()));
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            case "company postal code":
                                if (lawyerAddressRow != null)
                                {
                                    cc.UpdateContentControl((lawyerAddressRow.ItemArray[3]?.ToString().SpaceIfEmpty()));
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            case "company country":
                                if (lawyerAddressRow != null)
                                {
                                    cc.UpdateContentControl((lawyerAddressRow.ItemArray[4]?.ToString().SpaceIfEmpty()));
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            // Writes one block per representative into the control: the name (bold
                            // per option), "  LSO#:" and the number, an optional blank line, a
                            // "Tel:" line, and the email when enabled. Lawyers are separated by
                            // one or two line breaks.
                            case "our lawyers":
                                if (dtclientCLientXref.Rows.Count > 0)
                                {
                                    // The control is first set to a single space, and the blocks
                                    // are then written from the start of its range.
                                    cc.UpdateContentControl(" ");
                                    var range = cc.Range;
                                    foreach (var entityId in clientXrefs)
                                    {
                                        // GetLawyerInfo returns the shared column layout; a
                                        // representative with no data still gets a separator.
                                        var entityInfo = GetLawyerInfo(entityId);
                                        if (entityInfo != null && entityInfo.Rows.Count > 0)
                                        {
                                            var row = entityInfo.Rows[0];
                                            range.Text = GetEntityFullName(row, 0, 1, 2, null);
                                            if (options.LawyerNameBoldface == true)
                                            {
                                                range.Font.Bold = -1;
                                            }
                                            range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                                            // The label is fixed as "LSO#:" here rather than taken
                                            // from a parameter. The Reset that follows clears the
                                            // name's bold from this text.
                                            range.Text = "  LSO#: " + row.ItemArray[3]?.ToString() + "\u000B";
                                            if (options.LawyerNameBoldface == true)
                                            {
                                                range.Font.Reset();
                                            }
                                            range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                                            if (options.IncludeBlankLineLawyerPhoneNumber == true)
                                            {
                                                range.Text = "\u000B";
                                                range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                                            }
                                            // The firm's phone is used only when the option is on
                                            // and the row includes columns 13 and 14, which only
                                            // the mailing-address and no-address queries return.
                                            if (options.UseCompanyPhoneAndFax == true && row.ItemArray.Count() > 13)
                                            {
                                                range.Text = "Tel: " + row.ItemArray[13]?.ToString() + "\u000B";
                                            }
                                            else
                                            {
                                                range.Text = "Tel: " + row.ItemArray[10]?.ToString() + "\u000B";
                                            }
                                            range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                                            if (options.IncludeEmailAddress == true)
                                            {
                                                // The email is written without a label or a trailing
                                                // line break.
                                                range.Text = row.ItemArray[12]?.ToString() + "";
                                            }
                                            range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                                        }
                                        // Separators go only between lawyers. The keys are unique
                                        // after Distinct, so only the last one is skipped.
                                        if (!entityId.Equals(clientXrefs.Last()))
                                        {
                                            if (options.IncludeBlankLinesSameFirmLawyer == true)
                                            {
                                                range.Text = "\u000B\u000B";
                                            }
                                            else
                                            {
                                                range.Text = "\u000B";
                                            }
                                            range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                                        }
                                    }
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            // A company entity shows its company name instead of a personal name.
                            case "full name":
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {firstSoicitorXref}", "EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(GetEntityFullName(row, 0, 1, 2, 3, 4, 5));
                                    if (options.LawyerNameBoldface == true)
                                    {
                                        cc.Range.Font.Bold = -1;
                                    }

                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            case "direct phone":
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {firstSoicitorXref}", "EN_DirectPhone");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl((row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            case "direct fax":
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {firstSoicitorXref}", "EN_DirectFax");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl((row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            case "email":
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {firstSoicitorXref}", "EN_Email");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl((row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            case "lawyer id":
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {firstSoicitorXref}", "EN_LSN");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl((row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // Reached after all controls are filled, and also when no document or matter is
            // available.
            return true;
        }

        private static void FillEntityField(Word.ContentControl cc, SelectedEntityModel entity)
        {
            using (new SoldeTo.Util.DocumentUndoTransaction("Fill Matter Master Entity Field"))
            {
                try
                {
                    var title = TrimSwitch(cc.Title)?.ToLower();

                    if (title != null && cc.IsContentControlDeleted() == false)
                    {
                        // Without an underscore, IndexOf gives -1, so the whole title is kept and
                        // matches no case. An underscore at the very end leaves null, and nothing
                        // is written.
                        var underscoreIdx = title.IndexOf("_");
                        title = title.Length > underscoreIdx + 1 ? title.Substring(underscoreIdx + 1) : null;
                    }
                    else
                    {
                        title = null;
                    }

                    System.Data.DataTable dt = null;

                    switch (title)
                    {
                        // The role name comes from the selection model, not from the database.
                        case "role":
                            cc.UpdateContentControl(entity.RoleName.SpaceIfEmpty());
                            break;
                        case "fullname":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(GetEntityFullName(row, 0, 1, 2, 3, 4, 5));
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "title":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Name_Title");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "firstname":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Name_First");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "middlename":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Name_Middle");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "lastname":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Name_Last");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "suffix":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Name_Suffix");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "alias":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Name_Alias");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "salutation":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Salutation");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "jobtitle":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_JobTitle");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "company":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Company_Name");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "division":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Company_Division");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        // "phone" prefers the direct phone and falls back to the home phone;
                        // "directphone" and "homephone" below each read a single column.
                        case "phone":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_DirectPhone, EN_HomePhone");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(GetEntityPhone(row, 0, 1).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "directphone":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_DirectPhone");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        // Both titles read the direct fax.
                        case "directfax":
                        case "fax":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_DirectFax");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "mobilephone":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Mobile");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        case "homephone":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_HomePhone");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "email":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Email");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        // Address fields use the address attached to this entity's EntityXref row
                        // for the matter.
                        case "streetaddress":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_EN_Key = {entity.Key} and EX_MM_Key = {matterId}", "AD_Street", "Addresses", "EX_AD_Key = AD_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "city":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_EN_Key = {entity.Key} and EX_MM_Key = {matterId}", "AD_City", "Addresses", "EX_AD_Key = AD_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "prov":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_EN_Key = {entity.Key} and EX_MM_Key = {matterId}", "AD_Prov", "Addresses", "EX_AD_Key = AD_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "postal":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_EN_Key = {entity.Key} and EX_MM_Key = {matterId}", "AD_Postal", "Addresses", "EX_AD_Key = AD_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "country":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_EN_Key = {entity.Key} and EX_MM_Key = {matterId}", "AD_Country", "Addresses", "EX_AD_Key = AD_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        // Street, "City Province Postal" and country go on separate lines, with
                        // blank parts dropped.
                        case "fulladdress":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_EN_Key = {entity.Key} and EX_MM_Key = {matterId}", "AD_Street, AD_City, AD_Prov, AD_Postal, AD_Country", "Addresses", "EX_AD_Key = AD_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(GetFullAddress(row, 0, 1, 2, 3, 4));
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        case "lawsocietynumber":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_LSN");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        // The entity's own re: line is tried first. When the control is left
                        // holding a single space, the matter's re: line is written instead.
                        case "reline":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EX_ReLine");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                if (cc.Range.Text == " ")
                                {
                                    dt = DataSourceManager.GetData("MatterMaster", "MM_KEY = " + matterId, "MM_MatterReLine");
                                    if (dt.Rows.Count > 0)
                                    {
                                        cc.UpdateContentControl(ReplaceParagraphMarks(dt.Rows[0].ItemArray.FirstOrDefault()?.ToString()).SpaceIfEmpty());
                                    }
                                    else
                                    {
                                        cc.UpdateContentControl(" ");
                                    }
                                }

                                break;
                            }
                        case "notes":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EX_Notes");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        case "user1":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_User1");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }

                                break;
                            }
                        case "user2":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_User2");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }

                                break;
                            }
                        case "user3":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_User3");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }

                                break;
                            }

                        case "user4":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_User4");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }

                                break;
                            }

                        case "user5":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_User5");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }

                                break;
                            }

                        case "ref1":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EX_Ref1");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "ref2":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EX_Ref2");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "partynumber":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EX_PartyNo");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "isminor":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EX_IsMinor");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        // Lawyer fields follow EX_EN_Rep of this entity's matter row to the
                        // representative's Entities record.
                        case "lawyername":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name", "Entities", "EX_EN_Rep = EN_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(GetEntityFullName(row, 0, 1, 2, 3, 4, 5));
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        case "lawyerlsn":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EN_LSN", "Entities", "EX_EN_Rep = EN_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        case "lawyerfirm":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EN_Company_Name", "Entities", "EX_EN_Rep = EN_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        case "lawyerphone":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EN_DirectPhone, EN_HomePhone", "Entities", "EX_EN_Rep = EN_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(GetEntityPhone(row, 0, 1).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        case "lawyerfax":
                            {
                                dt = DataSourceManager.GetData("EntityXref", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EN_DirectFax", "Entities", "EX_EN_Rep = EN_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        // The lawyer's address is the one on the representative's own EntityXref
                        // row in this matter.
                        case "lawyerfulladdress":
                            {
                                dt = DataSourceManager.GetData("EntityXref as Client", $"Client.EX_MM_Key = {matterId} and Lawyer.EX_MM_Key = {matterId} and Client.EX_EN_Key = {entity.Key}", "AD_Street, AD_City, AD_Prov, AD_Postal, AD_Country", "EntityXref as Lawyer ", "Client.EX_EN_Rep = Lawyer.EX_EN_Key", "Addresses", "AD_Key = Lawyer.EX_AD_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(GetFullAddress(row, 0, 1, 2, 3, 4));
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }
                        // Lists every entity whose EntityXref row names the same representative as
                        // this entity's matter row, this entity included. DISTINCT keeps each name
                        // once, and the result reads "A, B and C". An entity whose EX_EN_Rep is
                        // not above zero gets no names.
                        case "lawyerclientsall":
                            {
                                dt = DataSourceManager.GetData("EntityXref as a", $"a.EX_MM_Key = {matterId} and a.EX_EN_Key = {entity.Key} and a.EX_EN_Rep > 0", "DISTINCT EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name", "EntityXref as b", "a.EX_EN_Rep = b.EX_EN_Rep", "Entities", "b.EX_EN_Key = EN_Key");
                                List<string> namesList = new List<string>();
                                foreach (DataRow row in dt.Rows)
                                {
                                    string Name = string.Empty;
                                    Name = GetEntityFullName(row, 0, 1, 2, 3, 4, 5);
                                    namesList.Add(Name);
                                }
                                cc.UpdateContentControl(global::SoldeTo.Common.Extenders.SpaceIfEmpty(ConcatenateAllNames(namesList)));
                            }
                            break;
                        case "iscompany":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EN_Key = {entity.Key}", "EN_Is_Company");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl(" ");
                                }
                                break;
                            }

                        case "fileno":
                            {
                                dt = DataSourceManager.GetData("EntityXRef", $"EX_MM_Key = {matterId} and EX_EN_Key = {entity.Key}", "EX_YourFile");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    cc.UpdateContentControl(ReplaceParagraphMarks(row.ItemArray[0]?.ToString()).SpaceIfEmpty());
                                }
                                else
                                {
                                    cc.UpdateContentControl("");
                                }
                                break;
                            }
                        // Lists the entities this entity represents in the matter: one name alone,
                        // two as "A and B", three or more as "A, B and C".
                        case "repfornames":
                            {
                                dt = DataSourceManager.GetData("Entities", $"EX_MM_Key = {matterId} and EX_EN_Rep = {entity.Key}", "EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name", "EntityXRef", "EX_EN_Key = EN_Key", "MatterMaster", "EX_MM_Key = MM_Key");
                                if (dt.Rows.Count > 0)
                                {
                                    var row = new List<string>();
                                    foreach (DataRow drRow in dt.Rows)
                                    {
                                        row.Add(GetEntityFullName(drRow, 0, 1, 2, 3, 4, 5));
                                    }
                                    string entities = "";
                                    switch (dt.Rows.Count)
                                    {
                                        case 1:
                                            entities = row[0];
                                            break;
                                        case 2:
                                            entities = string.Join(" and ", row);
                                            break;
                                        default:
                                            entities = string.Join(", ", row.GetRange(0, row.Count - 1)) + " and " + row.Last();
                                            break;
                                    }
                                    cc.UpdateContentControl(entities);
                                }
                                else
                                {
                                    cc.UpdateContentControl("");
                                }
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    SoldeTo.Common.Logger.LogException(ex);
                }
            }

            // Same blank-value undo as in FillNonEntityFields, for CustomRange fills.
            if (CustomRange != null && cc.Range.Text == " ")
            {
                document.Undo(1);
            }
        }

        public static string ReplaceParagraphMarks(string input)
        {
            if (input != null)
            {
                input = input.Trim().Replace("\r\n", "\u000B").Replace("\r", "\u000B").Replace("\n", "\u000B");
            }
            return input;
        }

        public static string GetFullAddress(DataRow row, int streetIdx, int cityIdx, int provIdx, int postalIdx, int countryIdx)
        {
            if (row == null)
            {
                return null;
            }
            var address = new List<string>() { ReplaceParagraphMarks(row.ItemArray[streetIdx]?.ToString()) };
            var cityAndProvince = new List<string>() { ReplaceParagraphMarks(row.ItemArray[cityIdx]?.ToString()),
                                                             ReplaceParagraphMarks(row.ItemArray[provIdx]?.ToString()),
                                                             ReplaceParagraphMarks(row.ItemArray[postalIdx]?.ToString()) };
            address.Add(string.Join(" ", cityAndProvince.Where(x => !string.IsNullOrWhiteSpace(x))));
            address.Add(ReplaceParagraphMarks(row.ItemArray[countryIdx]?.ToString()));
            return string.Join("\u000B", address.Where(x => !string.IsNullOrWhiteSpace(x)));
        }

        /// <summary>
        /// Copied from FillMatterMasterPlaceholders' parameter at the start of each run and read by
        /// the shortstyleofcause case; it keeps its last value between runs.
        /// </summary>
        static bool shortStyleOnlastSection;

        private static void FillEntityField(Word.ContentControl cc, List<SelectedEntityModel> entities)
        {
            if (cc != null)
            {
                if (entities?.Count > 0)
                {
                    var title = TrimSwitch(cc.Title);
                    if (title != null)
                    {

                        var underscoreIdx = title.IndexOf("_");

                        if (underscoreIdx > 0)
                        {
                            // The role starts after the "@" at index 0, so Substring(1,
                            // underscoreIdx - 1) gives "PL" for "@PL_fullname".
                            var role = title.Substring(1, underscoreIdx - 1);
                            SelectedEntityModel entity = null;
                            if (role == "*")
                            {
                                entity = entities.First();
                            }
                            else
                            {
                                entity = entities.Where(x => x.RoleCode == role).FirstOrDefault();
                            }
                            if (entity != null)
                            {
                                FillEntityField(cc, entity);
                            }
                        }
                    }
                }
                else
                {
                    cc.UpdateContentControl(" ");
                }
            }
        }

        /// <summary>
        /// Returns the direct phone, or the home phone when the direct phone is blank, with
        /// paragraph breaks turned into line breaks.
        /// </summary>
        private static string GetEntityPhone(DataRow row, int directPhoneIdx, int homePhoneIdx)
        {
            if (string.IsNullOrWhiteSpace(row.ItemArray[directPhoneIdx]?.ToString()))
            {
                return ReplaceParagraphMarks(row.ItemArray[homePhoneIdx]?.ToString());
            }
            return ReplaceParagraphMarks(row.ItemArray[directPhoneIdx]?.ToString());
        }

        /// <summary>
        /// Returns the company name when an is-company index is given, that column holds a true
        /// bool, and a company-name index is given. Otherwise it joins first, middle, last and
        /// optional suffix with single spaces, skipping blank parts; for example, ("First", "",
        /// "Last", "Jr.") gives "First Last Jr.". An index of -1 means "no such column".
        /// </summary>
        public static string GetEntityFullName(DataRow row, int firstNameIdx, int middleNameIdx, int lastNameIdx, int? suffixIdx, int isCompanyIdx = -1, int companyNameIdx = -1)
        {
            if (isCompanyIdx != -1)
            {
                // Only a boxed bool true counts; a numeric 1 or a string does not, and such a row
                // is treated as a person.
                if (row.ItemArray[isCompanyIdx] as bool? == true && companyNameIdx != -1)
                {
                    return ReplaceParagraphMarks(row.ItemArray[companyNameIdx]?.ToString()).SpaceIfEmpty();
                }
            }
            var name = new List<string>() { ReplaceParagraphMarks(row.ItemArray[firstNameIdx]?.ToString()),
                                            ReplaceParagraphMarks(row.ItemArray[middleNameIdx]?.ToString()),
                                            ReplaceParagraphMarks(row.ItemArray[lastNameIdx]?.ToString()),
                                            suffixIdx != null ? ReplaceParagraphMarks(row.ItemArray[(int)suffixIdx]?.ToString()) : null };
            return string.Join(" ", name.Where(x => !string.IsNullOrWhiteSpace(x)));
        }

        private static string TryGetCustomFieldValue(string title, string matterId)
        {
            var dt = DataSourceManager.GetData("MatterCustomFields",
                                               "MF_MM_Key = " + matterId + " and MF_FieldName = @title",
                                               "MF_Value",
                                               nonSqlParams: new Dictionary<string, string>() { { "title", title } });
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0].ItemArray.FirstOrDefault()?.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True when CustomFieldDefs has a field with this name.
        /// </summary>
        private static bool IsCustomField(string title)
        {
            var dt = DataSourceManager.GetData("CustomFieldDefs",
                                               "FD_FieldName = @title",
                                               "FD_FieldName",
                                               nonSqlParams: new Dictionary<string, string>() { { "title", title } });
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// Cuts the title at the first "&lt;" and trims it; for example, "reline
        /// &lt;\DelIfEmpty&gt;" becomes "reline". Titles without "&lt;", and null, come back
        /// unchanged.
        /// </summary>
        private static string TrimSwitch(string title)
        {
            if (title != null)
            {
                var idx = title.IndexOf("<");

                if (idx > -1)
                {
                    return title.Substring(0, idx).Trim();
                }
            }
            return title;
        }

        /// <summary>
        /// Applies title switches after a control is filled. With DelIfEmpty or DelLineIfNoValue,
        /// blank text, including the single space written for missing data, hides either the whole
        /// line or just the control, and non-blank text unhides it. A Boolean switch rewrites the
        /// control with one of its two values.
        /// </summary>
        private static void ApplySwitches(Word.ContentControl cc)
        {
            var title = cc.Title;
            if (title != null)
            {
                if (title.Contains(DELIFEMPTY_SWITCH) || title.Contains(DELLINEIFNOVALUE_SWITCH))
                {
                    // BaseUtils.GetLineOfRange supplies the line that holds the control.
                    var line = BaseUtils.GetLineOfRange(cc.Range);
                    // The whole line is hidden when DelLineIfNoValue is present, or when
                    // DelIfEmpty is present and the line has no other visible text; otherwise only
                    // the control's own range is hidden.
                    if (title.Contains(DELLINEIFNOVALUE_SWITCH) || string.IsNullOrWhiteSpace(line.Text))
                    {
                        if (!string.IsNullOrWhiteSpace(cc.Range.Text))
                        {
                            line.Font.Hidden = 0;
                        }
                        else
                        {
                            line.Font.Hidden = -1;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(cc.Range.Text))
                        {
                            cc.Range.Font.Hidden = 0;
                        }
                        else
                        {
                            cc.Range.Font.Hidden = -1;
                        }
                    }
                }
                // Matches "<\Boolean:" followed by two values split by a bar that has no backslash
                // before it, ending in a ">" that has no backslash before it. Inside the values,
                // "\|" and "\>" are escapes.
                var boolRegex = @"<\\Boolean:.*[^\\]\|.*[^\\]>";
                if (Regex.IsMatch(title, boolRegex))
                {
                    var tag = Regex.Matches(title, boolRegex)[0].Value;
                    // Finds the first bar whose preceding character is not a backslash, so
                    // sep.Index is the position of the first value's last character.
                    var sep = Regex.Matches(tag, @"[^\\]\|")[0];
                    // Trace for "<\Boolean:Yes|No>": the prefix is 10 characters and sep.Index is
                    // 12. The first value is Substring(10, 3) = "Yes", and the second is
                    // Substring(14, 17 - 12 - 3) = "No".
                    var trueValue = tag.Substring(@"<\Boolean:".Length, sep.Index - @"<\Boolean:".Length + 1);
                    var falseValue = tag.Substring(sep.Index + 2, tag.Length - sep.Index - 3);

                    // Which value is written depends on whether the control's current text is
                    // exactly "True"; the chosen value is unescaped first.
                    if (cc.Range.Text == "True")
                    {
                        cc.UpdateContentControl(UnescapeBooleanSwitch(falseValue));
                    }
                    else
                    {
                        cc.UpdateContentControl(UnescapeBooleanSwitch(trueValue));
                    }
                }
            }
        }

        /// <summary>
        /// Reverses EscapeBooleanSwitch: "\|" becomes "|" and "\&gt;" becomes "&gt;".
        /// </summary>
        private static string UnescapeBooleanSwitch(string input)
        {
            if (input == null)
            {
                return null;
            }
            return input.Replace(@"\|", @"|").Replace(@"\>", @">");
        }

        /// <summary>
        /// Escapes "|" and "&gt;" so a value can sit inside a Boolean switch; for example,
        /// "a|b&gt;" becomes "a\|b\&gt;".
        /// </summary>
        public static string EscapeBooleanSwitch(string input)
        {
            if (input == null)
            {
                return null;
            }
            return input.Replace(@"|", @"\|").Replace(@">", @"\>");
        }

        /// <summary>
        /// Fills repeating blocks: each MM_ERB bookmark is expanded to one copy per matching
        /// entity, and each copy's "@" controls get that entity's values. Entities are filtered by
        /// the role of the block's first "@" control, and by CC, BCC or neither according to the
        /// bookmark name. Returns every control found inside the original blocks so the caller can
        /// skip them.
        /// </summary>
        private static List<Word.ContentControl> FillERBs(List<Word.Bookmark> erbs, List<Word.ContentControl> contentControls, List<SelectedEntityModel> entities)
        {
            List<Word.ContentControl> erbccs = new List<Word.ContentControl>();
            foreach (Word.Bookmark erb in erbs)
            {
                var name = "";
                // A bookmark whose name cannot be read is skipped.
                try
                {
                    name = erb.Name;
                }
                catch (Exception)
                {
                    continue;
                }
                // Earlier copies are removed first, so repeated fills do not pile up copies.
                DeleteERBCopies(erb);
                // Only controls from the caller's list that lie inside the bookmark are
                // considered.
                var ccsErb = FindContentControlsInBookMark(erb, contentControls).ToList();
                var entityAtt = ccsErb.Where(x => x.Title.StartsWith("@")).FirstOrDefault();
                var entitiesToFill = entities;
                if (entityAtt != null)
                {
                    var title = TrimSwitch(entityAtt.Title);
                    if (title != null)
                    {
                        var underscoreIdx = title.IndexOf("_");
                        if (underscoreIdx > 0)
                        {
                            var role = title.Substring(1, underscoreIdx - 1);
                            if (role != "*")
                            {
                                entitiesToFill = entitiesToFill.Where(x => x.RoleCode == role).ToList();
                            }
                        }
                    }
                }
                // Because "BCC" also contains "CC", the first test excludes it. A name with "CC"
                // but not "BCC" takes CC entities, a name with "BCC" takes BCC entities, and any
                // other name takes entities that are neither.
                if (name.Contains("CC") && !name.Contains("BCC"))
                {
                    entitiesToFill = entitiesToFill.Where(x => x.CC).ToList();

                }
                else if (name.Contains("BCC"))
                {
                    entitiesToFill = entitiesToFill.Where(x => x.BCC).ToList();
                }
                else
                {
                    entitiesToFill = entitiesToFill.Where(x => x.CC == false && x.BCC == false).ToList();
                }
                // The original block's controls are returned even when the block is deleted, so
                // the caller does not fill them again.
                erbccs.AddRange(ccsErb);
                // With no matching entity, the block's text and its bookmark are deleted.
                if (entitiesToFill.Count == 0)
                {
                    Word.Range range = erb.Range;
                    range.Delete(missing, missing);
                    try
                    {
                        erb.Delete();
                    }
                    catch (Exception)
                    {
                    }
                    continue;
                }
                // A "Recipient(s)" control that wraps the block is deleted with Delete(false),
                // which keeps its contents, and is re-created after copying so that it spans all
                // copies.
                var recipientCC = GetContainingRecipientContentControl(erb);
                if (recipientCC != null)
                {
                    recipientCC.Delete(false);
                }
                Word.Range medistRange = erb.Range;
                // For n entities, n - 1 copies are appended one after another; medistRange always
                // ends at the latest copy.
                if (entitiesToFill.Count > 1)
                {
                    var random = new Random();
                    for (int i = 1; i < entitiesToFill.Count; i++)
                    {
                        var newRange = medistRange.Duplicate;
                        newRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        newRange.FormattedText = medistRange.FormattedText;
                        // Copy bookmarks are named "<name>_C<i>" followed by a number from 0 to 99
                        // drawn from Random; DeleteERBCopies finds them by the "<name>_C" prefix.
                        document.Bookmarks.Add(erb.Name + "_C" + i.ToString() + (random.Next() % 100).ToString(), newRange);
                        var newRangeEmpty = newRange.Duplicate;
                        newRangeEmpty.Collapse();
                        var rnd = new Random();
                        // An empty bookmark named "MM_BlankLine" plus a random number is placed at
                        // the start of each copy, since Collapse without arguments goes to the
                        // start.
                        document.Bookmarks.Add("MM_BlankLine" + rnd.Next().ToString(), newRangeEmpty);
                        medistRange = newRange;
                    }
                }

                if (recipientCC != null)
                {
                    // Re-creates the recipient control over the original block and all its copies.
                    AddRecipientContentControl(erb.Range.Start, medistRange.End);
                }
                var medistCCs = new List<Word.ContentControl>();
                // All controls from the block start to the end of the last copy are collected into
                // a list before any of them is filled.
                int start = erb.Range.Start;
                int end = medistRange.End;
                foreach (Word.ContentControl cc in erb.Range.Document.Range(start, end).ContentControls)
                {
                    medistCCs.Add(cc);
                }
                var stringCounter = new SoldeTo.Common.General.StringCounter();
                foreach (Word.ContentControl cc in medistCCs)
                {
                    // The index is StringCounter's count for the title, read before AddString
                    // records it, and serves as that title's occurrence number. With three
                    // entities and one "@*_fullname" per block, the copies get 0, 1 and 2.
                    // Occurrences beyond the entity count stay unfilled.
                    var index = stringCounter.GetStringCount(cc.Title);
                    if (cc.Title?.StartsWith("@") == true)
                    {
                        if (index < entitiesToFill.Count)
                        {
                            FillEntityField(cc, entitiesToFill[index]);
                        }
                    }
                    else
                    {
                        // Non-entity controls inside the block are filled as matter fields in
                        // every copy.
                        FillNonEntityFields(cc);
                    }
                    ApplySwitches(cc);
                    stringCounter.AddString(cc.Title);
                }
            }
            return erbccs;
        }

        /// <summary>
        /// Wraps start..end in a rich text control titled "Recipient(s)" and tagged "LX-TEMPLATE",
        /// the pair GetContainingRecipientContentControl looks for. When Word throws
        /// NotImplementedException, ShowCompatibilityModeError is given a task that repeats this
        /// call.
        /// </summary>
        private static void AddRecipientContentControl(int start, int end)
        {
            try
            {
                object newRange = document.Range(start, end);
                var cc = document.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText, ref newRange);
                cc.Title = "Recipient(s)";
                cc.Tag = "LX-TEMPLATE";
            }
            catch (System.NotImplementedException)
            {
                DocumentUtil.ShowCompatibilityModeError(new System.Threading.Tasks.Task(() => { AddRecipientContentControl(start, end); }));
            }
        }

        /// <summary>
        /// Returns the "Recipient(s)" control inside the bookmark that starts at most one position
        /// after the bookmark start and ends at most two positions before its end, so it wraps
        /// nearly the whole block. Returns null if there is none.
        /// </summary>
        private static Word.ContentControl GetContainingRecipientContentControl(Word.Bookmark bookmark)
        {
            var range = bookmark.Range;
            foreach (Word.ContentControl cc in range.ContentControls)
            {
                if (cc.Title == "Recipient(s)" && cc.Tag == "LX-TEMPLATE" && (cc.Range.Start - range.Start) < 2 && (range.End - cc.Range.End) < 3)
                {
                    return cc;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the controls from the list whose range lies inside the bookmark's range;
        /// controls that throw when accessed are left out.
        /// </summary>
        public static List<Word.ContentControl> FindContentControlsInBookMark(Word.Bookmark bookmark, List<Word.ContentControl> contentControls)
        {
            var returnList = new List<Word.ContentControl>();
            foreach (Word.ContentControl cc in contentControls)
            {
                try
                {
                    if (cc.Range.InRange(bookmark.Range))
                    {
                        returnList.Add(cc);
                    }
                }
                catch (Exception)
                {
                }
            }
            return returnList;
        }

        /// <summary>
        /// Lists bookmarks whose names start with customTag, or with "MM_ERB" when no tag is given,
        /// searching only CustomRange when it is set.
        /// </summary>
        public static List<Word.Bookmark> FindERBs(Word.Document document, string customTag = null)
        {
            var returnList = new List<Word.Bookmark>();
            foreach (Word.Bookmark bm in CustomRange == null ? document.Bookmarks : CustomRange.Bookmarks)
            {
                if (bm.Name.StartsWith(customTag ?? "MM_ERB"))
                {
                    returnList.Add(bm);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Joins names as "A, B and C", or returns a single name on its own; returns null for a
        /// null or empty list. The last item is removed from the input list itself, so callers must
        /// not reuse that list.
        /// </summary>
        private static string ConcatenateAllNames(List<string> input)
        {
            if (input != null && input.Count > 0)
            {
                var lastName = input.Last();
                input.RemoveAt(input.Count - 1);
                string str = null;
                if (input.Count > 0)
                {
                    str = String.Join(", ", input);
                }
                return (str != null ? str + " and " : "") + lastName;
            }
            return null;
        }

        /// <summary>
        /// Lists every entity of the matter with party number nr, showing company entities by
        /// company name, as "A, B and C"; returns null when there are none.
        /// </summary>
        private static string GetPartyXNames(int nr, string matterId)
        {
            var dt = DataSourceManager.GetData("MatterMaster", $"MM_KEY = {matterId} and EX_PartyNo = {nr}", "EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name", "EntityXref", "MM_Key = EX_MM_Key", "Entities", "EX_EN_Key = EN_Key");
            List<string> namesList = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                string Name = GetEntityFullName(row, 0, 1, 2, 3, 4, 5);
                namesList.Add(Name);
            }
            return ConcatenateAllNames(namesList);
        }
    }
}
