/*
 * Reads the addenda of the active Word document and carries out the move, cross-reference and
 * options actions on them. ReadAddendas finds each addendum by its content control titled "Addenda
 * title". It names the addendum by the cleaned text of its first paragraph and keeps the section
 * that paragraph starts in. MoveAddenda expects that list in document order and matches the move
 * window's names against those same names. MoveAddenda and InsertXRef each run in one
 * DocumentUndoTransaction, end by renumbering or refreshing cross-references through Utils, and
 * log errors instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using SoldeTo.Addenda.Model;
using SoldeTo.Util;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Addenda;

/// <summary>
/// What the move and cross-reference windows read and do on OK, apart from the windows (their
/// list and check boxes are the arguments), so it runs where WPF cannot.
/// </summary>
public static class AddendaCommands
{
    /// <summary>
    /// Settings-server key for the include-title choice. InsertXRef writes it as the text of a
    /// bool, "True" or "False".
    /// </summary>
    private const string INCLUDE_TITLE_CROSS_REF_SETTING = "IncludeTitleInCrossReference";

    /// <summary>
    /// Collects every content control titled "Addenda title" and records the section holding its
    /// first paragraph, in document order.
    /// </summary>
    public static List<AddendaSection> ReadAddendas()
    {
        var addendaSections = new List<AddendaSection>();

        var contentControls = ThisAddIn.Instance.Application.ActiveDocument?.ContentControls;

        if (contentControls != null && contentControls.Count > 0)
        {
            foreach (Word.ContentControl cc in contentControls)
            {
                // Only the first paragraph of the control's range counts, so the name and the
                // section both come from where the title starts.
                if (cc.Title == "Addenda title" && cc.Range.Paragraphs[1] != null)
                {
                    var addendaTitleRange = cc.Range.Paragraphs[1].Range;

                    // Line breaks, tabs and the form feed that marks a page or section break are
                    // dropped, then the ends are trimmed. For example "Schedule A\tTerms\f"
                    // becomes "Schedule ATerms". MoveAddenda finds sections by exact equality with
                    // these names.
                    var addendaName = addendaTitleRange.Text.Replace("\r", "").Replace("\n", "").Replace("\t", "")
                        .Replace("\u000C", "").Trim();

                    addendaSections.Add(new AddendaSection
                    {
                        Name = addendaName,
                        Section = addendaTitleRange.Sections[1]
                    });
                }
            }
        }

        return addendaSections;
    }

    /// <summary>
    /// Rebuilds the addenda in the order of the names given (the move window's list). Each one is
    /// copied in front of the section after the last addendum, and then its original is deleted.
    /// All of this is one undo step.
    /// </summary>
    public static void MoveAddenda(List<AddendaSection> AddendaSections, List<string> items, bool reNumber)
    {
        try
        {
            using (new DocumentUndoTransaction("Addenda Move"))
            {
                var doc = ThisAddIn.Instance.Application.ActiveDocument;
                
                // Nothing happens, and nothing is logged, unless there is a document, a non-empty
                // addenda list and a non-empty list of names.
                if (doc != null && AddendaSections != null && AddendaSections.Count > 0 && items != null &&
                    items.Count > 0)
                {
                    // The last entry stands for the addendum furthest down, so the list must be in
                    // document order, as ReadAddendas returns it. The copies go after this
                    // section.
                    var lastSection = AddendaSections.LastOrDefault()?.Section;

                    if (lastSection != null)
                    {
                        // A one-character range at the end of the section shows whether the
                        // section ends in a break. If it does not, as with the document's final
                        // section, a next-page section break is added so that a following section
                        // exists.
                        var range = lastSection.Range;
                        range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        range.MoveStart(Word.WdUnits.wdCharacter, -1);

                        if (range.Text != "\u000C")
                        {
                            range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                            range.InsertBreak(Word.WdBreakType.wdSectionBreakNextPage);
                        }

                        // Every copy is pasted at this following section. The steps below treat
                        // the section just before it, Sections[nextSection.Index - 1], as the
                        // fresh copy.
                        var nextSection = doc.Sections[lastSection.Index + 1];

                        if (nextSection != null)
                        {
                            // Counts every entry, empty or failed ones included, so it marks the
                            // final entry of items.
                            var i = 0;
                            foreach (string item in items)
                            {
                                try
                                {
                                    var listForMoveListItemContent = item;
                                    if (!string.IsNullOrEmpty(listForMoveListItemContent))
                                    {
                                        // Names are matched exactly. With duplicate names the
                                        // first section is taken each time. A name with no section
                                        // gives null, and the catch below swallows the resulting
                                        // error, skipping that entry.
                                        var sectionToBeMoved = AddendaSections.FirstOrDefault(x =>
                                            x.Name == listForMoveListItemContent);

                                        sectionToBeMoved.Section.Range.Copy();
                                        nextSection.Range.Paste();

                                        // The bookmark that Utils picks from the original's
                                        // bookmarks is added again on the copy. Links by that
                                        // name, like those InsertXRef makes, then still have a
                                        // target once the original is deleted.
                                        doc.Sections[nextSection.Index - 1].Range.Bookmarks.Add(Utils
                                            .GetAddendaBookmarkFromBookmarks(
                                                sectionToBeMoved.Section.Range.Bookmarks));

                                        var hiddenParagraphBookmarks = doc.Sections[nextSection.Index - 1].Range
                                            .Bookmarks.Cast<Word.Bookmark>().ToList().Where(
                                                x => x.Name.StartsWith("LX_SPCHND_"));

                                        // A copy with no LX_SPCHND_ bookmark gets one, named by
                                        // Utils.AddControlNumber from "LX_SPCHND_plain". If adding
                                        // it fails, the move goes on.
                                        if (!hiddenParagraphBookmarks.Any())
                                        {
                                            try
                                            {
                                                var name = Utils.AddControlNumber("LX_SPCHND_" + "plain");
                                                doc.Sections[nextSection.Index - 1].Range.Bookmarks.Add(name);
                                            }
                                            catch (Exception)
                                            {
                                                // ignored
                                            }
                                        }


                                        // First-page and primary headers and footers are carried
                                        // over only where they exist on the original. After each
                                        // paste, the last paragraph of the copy's header or footer
                                        // is deleted to trim what the paste leaves at its end.
                                        if (sectionToBeMoved.Section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Exists)
                                        {
                                            sectionToBeMoved.Section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Copy();
                                            doc.Sections[nextSection.Index - 1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Paste();

                                            doc.Sections[nextSection.Index - 1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Paragraphs.Last
                                                .Range.Delete(Word.WdUnits.wdCharacter, -1);
                                        }
                                        if (sectionToBeMoved.Section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Exists)
                                        {
                                            sectionToBeMoved.Section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Copy();
                                            doc.Sections[nextSection.Index - 1].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Paste();

                                            doc.Sections[nextSection.Index - 1].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Paragraphs.Last
                                                .Range.Delete(Word.WdUnits.wdCharacter, -1);
                                        }

                                        if (sectionToBeMoved.Section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Exists)
                                        {
                                            sectionToBeMoved.Section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Copy();
                                            doc.Sections[nextSection.Index - 1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Paste();

                                            doc.Sections[nextSection.Index - 1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Paragraphs.Last
                                                .Range.Delete(Word.WdUnits.wdCharacter, -1);
                                        }

                                        if (sectionToBeMoved.Section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Exists)
                                        {
                                            sectionToBeMoved.Section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Copy();
                                            doc.Sections[nextSection.Index - 1].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Paste();

                                            doc.Sections[nextSection.Index - 1].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Paragraphs.Last
                                                .Range.Delete(Word.WdUnits.wdCharacter, -1);
                                        }

                                        // The original is deleted only after all the copying,
                                        // since its range is the source for every step above.
                                        sectionToBeMoved.Section.Range.Delete();

                                        // After the final entry, the last character of the last
                                        // copy is deleted, using a one-character range built the
                                        // same way as the one at the start.
                                        if (i == items.Count - 1)
                                        {
                                            range = ThisAddIn.Instance.Application.ActiveDocument.Sections[nextSection.Index - 1].Range;
                                            range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                                            range.MoveStart(Word.WdUnits.wdCharacter, -1);
                                            range.Delete();
                                        }
                                    }
                                }
                                catch (Exception) { }

                                i++;
                            }

                            // With reNumber, the addenda indexes are recomputed and then the
                            // cross-references are updated. Otherwise only this document's
                            // cross-references are refreshed.
                            if (reNumber)
                            {
                                Utils.UpdateAddendaIndexes();
                                Utils.UpdateAddendaCrossReferences();
                            }
                            else
                            {
                                Utils.UpdateAddendaCrossReferencesForDocument(doc);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // The using block closes the undo step before this logs.
            SoldeTo.Common.Logger.LogException(exception);
        }
    }

    /// <summary>
    /// Inserts after the selection a reference to the addendum picked in the cross-reference
    /// window (its full title, its type and number, and its bookmark).
    /// </summary>
    public static void InsertXRef(string oldTitle, string newTitle, Word.Bookmark bookmark, bool includeTitle, bool reNumber)
    {
        try
        {
            using (new DocumentUndoTransaction("Addenda XRef"))
            {
                // The reference goes right after the selection. TempRng holds the character before
                // that point, which decides whether a leading space is inserted. At the document
                // start it cannot move back, its text is empty, and no space is added.
                Word.Range rng = ThisAddIn.Instance.Application.ActiveWindow.Selection.Range;
                rng.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                var TempRng = rng.Duplicate;
                TempRng.MoveStart(Word.WdUnits.wdCharacter, -1);

                // oldTitle is used only when the title is wanted and does not end in the "[ Title
                // ]" placeholder. For example, oldTitle "Exhibit 2 [ Title ]" with includeTitle
                // true gives newTitle.
                var title_name = includeTitle && !oldTitle.EndsWith("[ Title ]") ? oldTitle : newTitle;

                if (string.IsNullOrWhiteSpace(TempRng.Text))
                {
                    // Setting Text on the collapsed range makes it span the inserted text, which
                    // the hyperlink, style and font steps below then cover.
                    rng.Text = title_name;
                }
                else
                {
                    rng.Text = " " + title_name;
                }

                if (bookmark != null)
                {
                    // The "#" address makes an in-document link to the addendum's bookmark. With a
                    // null bookmark the text is inserted without a link.
                    var hlink = ThisAddIn.Instance.Application.ActiveDocument.Hyperlinks.Add(rng, "#" + bookmark.Name);
                    Utils.SetAddendaHyperlinkUnderline();

                    if (includeTitle)
                    {
                        // Only a reference that includes the title gets a screen tip: the bookmark
                        // name followed by "t".
                        hlink.ScreenTip = hlink.SubAddress + "t";
                    }
                }

                // The size at the insertion point is read before the cross-reference style is set
                // and is restored afterwards, so the reference keeps the surrounding size.
                var font_size = rng.Font.Size;
                rng.set_Style(Utils.GetOrCreateAddendaCrossReferenceCharacterStyle());
                rng.Font.Size = font_size;

                rng.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                rng.Select();

                rng.Fields.Update();

                if (reNumber)
                {
                    Utils.UpdateAddendaIndexes();
                    Utils.UpdateAddendaCrossReferences();
                }
                else
                {
                    Utils.UpdateAddendaCrossReferencesForDocument(ThisAddIn.Instance.Application.ActiveDocument);
                }

                // store the 'include title' preference in the settings server
                try
                {
                    var customerCodeMe = "7777777777";
                    // The choice is saved for the AddendaXRef window to read when it next opens. A
                    // failure here is ignored and the inserted reference stays.
                    AdminPanelWebApi.UpdateCustomSetting(customerCodeMe, INCLUDE_TITLE_CROSS_REF_SETTING,
                        includeTitle.ToString());
                }
                catch
                {
                }
            }
        }
        catch (Exception exception)
        {
            Common.Logger.LogException(exception);
        }
    }

    /// <summary>What the options window's OK stores: its four check boxes.</summary>
    public static void StoreOptionsInRegistry(bool color, bool quotation, bool nrInPage, bool deleteHighlight)
    {
        // Registry.SetValue stores each bool as a string value, "True" or "False", and creates the
        // key if it is missing.
        Registry.SetValue(Common.ConfigSettings.VelvirenKeyFolder, "AddendumColorIsChecked", color);
        Registry.SetValue(Common.ConfigSettings.VelvirenKeyFolder, "AddendumQuotationIsChecked", quotation);
        Registry.SetValue(Common.ConfigSettings.VelvirenKeyFolder, "AddendumNrInPageIsChecked", nrInPage);
        Registry.SetValue(Common.ConfigSettings.VelvirenKeyFolder, "AddendumDeleteHighlightIsChecked", deleteHighlight);
    }
}
