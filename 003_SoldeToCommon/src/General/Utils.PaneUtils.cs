/*
 * Fills Word templates from a pane's answers (PaneDTO) through content controls found by title,
 * and reads those answers back out of a filled document. Letters get their recipients as plain
 * paragraphs or as a grid table with attention lines. Fax recipient blocks are repeated and filled
 * per recipient, and label and envelope pages are duplicated under numbered bookmark prefixes so a
 * later run can delete the copies first. Author reference blocks marked by LXARB bookmarks are
 * duplicated per author, inline or in a table, and restored from their LXARBC and LXARBT bookmarks
 * before each new run. Static state links the calls: UsedContentControls limits what
 * InsertGeneralTemplateDTO fills, that method sets ClosingsFound, and FillAndHideWhenLineEmpty
 * queues controls for HideAllContentControlsToHideWhenLineEmpty.
 */
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Xml.Linq;

namespace SoldeTo.Common.General
{
    public static class PaneUtils
    {
        /// <summary>
        /// Controls queued by FillAndHideWhenLineEmpty and later shown or hidden by
        /// HideAllContentControlsToHideWhenLineEmpty. While this field is null, the
        /// null-conditional Add drops queued controls and the hiding pass does nothing.
        /// </summary>
        private static List<ContentControl> ContentControlsToHideWhenLineEmpty;
        /// <summary>
        /// Name of the document property that GetRecipTableWidths reads: a comma-separated list of
        /// column widths in points, one per recipient table column. For example, "200,,150" leaves
        /// the second column's width unchanged.
        /// </summary>
        private const string RECIP_TABLE_WIDTHS_PROP = "RecipTableWidth";
        /// <summary>
        /// Bookmark prefix for copied envelope pages. CopyEnvelopePage appends 1, 2 and so on to
        /// it, and deletes the ranges of bookmarks with this prefix before copying again, so
        /// repeated runs do not stack copies.
        /// </summary>
        private const string ENVELOPE_COPY_PAGE = "LX_Envelope_Page_Copy_";
        /// <summary>
        /// Bookmark prefix for copied label pages, numbered from 1 by CopyLabelsPage and removed by
        /// DeleteExtraLabelsPages. Each bookmark spans a page break and the pasted page after it.
        /// </summary>
        private const string LABELS_COPY_PAGE = "LX_Labels_Page_Copy_";
        /// <summary>
        /// Set by InsertGeneralTemplateDTO to the List&lt;ContentControl&gt; of the filtered
        /// controls titled "Closing". It is typed as object, so readers must cast it back.
        /// </summary>
        public static object ClosingsFound;

        private static List<Row> AddedRows = new List<Row>();
        /// <summary>
        /// Titles that InsertGeneralTemplateDTO writes through FillAndHide, so an empty value hides
        /// the whole line the control sits on instead of leaving a blank line.
        /// </summary>
        private static List<string> FillAndHideGeneralContentControlTitles = new List<string>() { "File Number", "Our File Number", "Client File Number", "Their File Number", "Delivery", "Handling", "Enclosure", "Courtesy Copy", "Blind Copy", "Attention" };
        private static List<string> ContentControlTitlesToIgnoreWhenUnhiding = new List<string>() { "Our File Number Tag", "File No. Tag", "File Number Tag" };
        private static List<string> FillAndHideLabelContentControlTitles = new List<string>() { "Attention" };

        #region Letter

        /// <summary>
        /// When not null, InsertGeneralTemplateDTO fills only the LX-TEMPLATE controls this list
        /// contains; when null, it fills all of them.
        /// </summary>
        public static List<object> UsedContentControls { get; set; }

        /*
         * Excludes letterhead content controls from template answers being added to the document
         */
        private static void ExcludeLetterheadControls(List<ContentControl> contentControls, Document document)
        {
            // Gathers the controls tagged LX-LETTERHEAD, then replaces that list with the controls
            // GetContentControls returns for each of them, so the comparison below runs against
            // what those letterhead controls hold.
            var letterheadContentControls = DocumentUtils.GetAllContentControls(document, "LX-LETTERHEAD").ToList();
            letterheadContentControls = letterheadContentControls.SelectMany(x => x.GetContentControls()).ToList();
            // Walks backwards so that removing an item does not shift the indexes still to be
            // visited.
            for (int i = contentControls.Count - 1; i >= 0; i--)
            {
                var cc = contentControls[i];
                // A control is excluded only when tag, title, start, end and story type all match
                // one letterhead control. A template control with the same title elsewhere, or at
                // the same offsets in another story such as a header, is kept.
                if (letterheadContentControls.Any(x => x.Tag == cc.Tag && x.Title == cc.Title && x.Range.Start == cc.Range.Start && x.Range.End == cc.Range.End && x.Range.StoryType == cc.Range.StoryType))
                {
                    contentControls.Remove(cc);
                }
            }
        }

        /*
         * Converts all tables in a Custom Recipient Block to text with tabs separating cell contents
         */
        private static void ConvertTablesInCCToTextAndDeleteText(Document document, ContentControl cc)
        {
            // Takes collapsed points one character outside the control. rangeWithoutLastChar
            // (start minus one) and rangeBeforeTmp (end plus one) are taken before the conversion;
            // rangeAfterTmp and rangeAfter are taken after it. fullCcRange and
            // rangeWithoutLastChar are the same object, so collapsing one collapses the other.
            var fullCcRange = cc.Range;
            var rangeWithoutLastChar = fullCcRange;
            rangeWithoutLastChar.Collapse(WdCollapseDirection.wdCollapseStart);
            rangeWithoutLastChar.MoveStart(WdUnits.wdCharacter, -1);
            rangeWithoutLastChar.MoveEnd(WdUnits.wdCharacter, -1);
            var rangeBeforeTmp = cc.Range;
            rangeBeforeTmp.Collapse(WdCollapseDirection.wdCollapseEnd);
            rangeBeforeTmp.MoveEnd(WdUnits.wdCharacter, 1);
            rangeBeforeTmp.MoveStart(WdUnits.wdCharacter, 1);
            // Converting the tables can leave text outside the control; the points taken before
            // and after the conversion bound that text so it can be deleted below.
            ConvertTablesInRangeToText(cc.Range);
            var rangeAfterTmp = cc.Range;
            rangeAfterTmp.Collapse(WdCollapseDirection.wdCollapseStart);
            rangeAfterTmp.MoveStart(WdUnits.wdCharacter, -1);
            rangeAfterTmp.MoveEnd(WdUnits.wdCharacter, -1);
            var rangeAfter = cc.Range;
            rangeAfter.Collapse(WdCollapseDirection.wdCollapseEnd);
            rangeAfter.MoveEnd(WdUnits.wdCharacter, 1);
            rangeAfter.MoveStart(WdUnits.wdCharacter, 1);
            try
            {
                // Deletes what now lies between the earlier start point and the new one. Example:
                // a control starting at 100 gives a first point at 99; if it starts at 105 after
                // conversion, the second point is 104 and 99..104 is deleted. Nothing is deleted
                // unless the start moved forward.
                if (rangeWithoutLastChar.Start < rangeAfterTmp.Start)
                {
                    var range = document.Range(rangeWithoutLastChar.Start, rangeAfterTmp.Start);
                    range.Delete();
                }
            }
            catch (Exception) { }
            // Applies the same cleanup after the control: deletes from the point just past the new
            // end up to the end point taken before conversion, when that lies further on. A
            // failure in either deletion is ignored, and the recipients are still written.
            try
            {
                if (rangeAfter.End < rangeBeforeTmp.End)
                {
                    var range = document.Range(rangeAfter.End, rangeBeforeTmp.End);
                    range.Delete();
                }
            }
            catch (Exception) { }
        }

        /*
         * Inserts letter recipients and attention lines
         */
        public static void InsertLetterRecipients(Document document, PaneDTO letterDTO, PaneSettings paneSettings, bool hasAttentionLineCC, string[] attentions, ContentControl cc)
        {
            string[] recipients = null;
            // Protected documents skip the table layout and the alignment and unhide steps. If
            // writing paragraphs fails, they fall back to line breaks.
            bool documentIsProtected = document.ProtectionType != WdProtectionType.wdNoProtection;

            try
            {
                // Resets the control before writing: tables inside it become text, its content is
                // emptied, spacing is set to single with 8 points after, and the first paragraph
                // takes the "Address" style, or Normal when setting "Address" throws. Any failure
                // in this reset is ignored.
                ConvertTablesInCCToTextAndDeleteText(document, cc);
                BaseUtils.UpdateContentControl(cc, "");
                cc.Range.ParagraphFormat.LineSpacingRule = WdLineSpacing.wdLineSpaceSingle;
                cc.Range.ParagraphFormat.SpaceAfter = 8f;
                try
                {
                    var paragraph = cc.Range.Paragraphs.First;
                    object m = "Address";
                    paragraph.Style = m;
                }
                catch (Exception)
                {
                    var paragraph = cc.Range.Paragraphs.First;
                    object m = WdBuiltinStyle.wdStyleNormal;
                    paragraph.Style = m;
                }
            }
            catch (Exception) { }
            // Recipients are blocks separated by a blank line in any of four encodings, and empty
            // pieces are dropped. Example: "A\r\nB\r\n\r\nC" gives ["A\r\nB", "C"].
            recipients = letterDTO.Recipients.Trim().Split(new string[] { Environment.NewLine + Environment.NewLine, "\r\r", "\n\n", "\v\v" }, StringSplitOptions.RemoveEmptyEntries);
            // Uses a grid table when there are at least MinRecipientCountForHorizontal recipients
            // and the document is not protected; otherwise writes the recipients as paragraphs
            // inside the control.
            if (recipients.Length >= paneSettings.MinRecipientCountForHorizontal && !documentIsProtected)
            {
                try
                {
                    // Rows needed, rounded up: 5 recipients in 2 columns give (4 / 2) + 1 = 3
                    // rows; 4 recipients give (3 / 2) + 1 = 2.
                    int rowCount = ((recipients.Length - 1) / paneSettings.HorizontalRecipientsColumnCount) + 1;
                    var resultControl = cc;

                    Microsoft.Office.Interop.Word.Table table = null;
                    // Read before the table is added, because after Tables.Add the control also
                    // holds the new table.
                    bool hasPreviousTable = cc.Range.Tables.Count > 0;
                    try
                    {
                        // If Tables.Add fails on the control's range, DeleteCCAndReAdd deletes and
                        // recreates the control, and the table goes into the new control.
                        // resultControl then refers to whichever control holds the table.
                        table = cc.Range.Tables.Add(cc.Range, rowCount, paneSettings.HorizontalRecipientsColumnCount);
                    }
                    catch
                    {
                        resultControl = DeleteCCAndReAdd(cc);
                        table = resultControl.Range.Tables.Add(resultControl.Range, rowCount, paneSettings.HorizontalRecipientsColumnCount, Missing.Value, Missing.Value);
                    }
                    resultControl.Range.Font.Hidden = 0;
                    if (hasPreviousTable)
                    {
                        table.LeftPadding = 0;
                    }
                    table.Borders.Enable = 0;
                    // Pulls the rows left by the cell padding so cell text lines up with text
                    // outside the table: a left padding of 5.4 points gives a left indent of -5.4.
                    table.Rows.LeftIndent = -1 * table.LeftPadding;
                    // Applies saved column widths in points by index. An unparsable entry (null)
                    // leaves its column alone, and entries beyond the table's column count are
                    // ignored.
                    var widths = GetRecipTableWidths(document);
                    if (widths != null)
                    {
                        for (int i = 0; i < widths.Count; i++)
                        {
                            if (widths[i].HasValue && table.Columns.Count > i)
                            {
                                // Word's Columns collection is 1-based, so width i goes to column
                                // i + 1.
                                table.Columns[i + 1].PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPoints;
                                table.Columns[i + 1].PreferredWidth = widths[i].Value;
                            }
                        }
                    }
                    // pos is the index of the recipient being placed. toSkip counts recipients
                    // matched to an added contact; these get no attention line, so the index pos -
                    // toSkip walks the attentions across the other recipients only. Example: with
                    // recipients [A (contact), B, C] and attentions [x, y], A raises toSkip to 1,
                    // B gets attentions[0] and C gets attentions[1].
                    int pos = 0;
                    int toSkip = 0;
                    foreach (var recipient in recipients)
                    {
                        // Fills left to right, then down: with 3 columns, pos 4 lands in row 2,
                        // column 2.
                        int r = (int)(pos / paneSettings.HorizontalRecipientsColumnCount) + 1;
                        int c = (int)(pos % paneSettings.HorizontalRecipientsColumnCount) + 1;
                        var cell = table.Cell(r, c);
                        if (r > 1)
                        {
                            cell.TopPadding = 12;
                        }
                        cell.Range.Paragraphs.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                        cell.Range.Text = recipient;
                        // Copies AddedRecipients so that BaseUtils.RemoveRecipientsNotInTextBox
                        // can prune the copy against this recipient's text. Anything left in the
                        // copy marks the block as tied to an added contact.
                        var selectedRecipients = new List<SelectedContact>(letterDTO.AddedRecipients);
                        BaseUtils.RemoveRecipientsNotInTextBox(selectedRecipients, recipient);
                        if (selectedRecipients.Count > 0)
                        {
                            toSkip++;
                        }
                        else if (!(attentions.Length == 1 && hasAttentionLineCC))
                        {
                            // Keeps pos - toSkip within the attentions array; recipients beyond
                            // the last attention get none.
                            if (pos < attentions.Length + toSkip)
                            {
                                AddAttentionLineParagraphToEndOfRange(cell.Range, attentions[pos - toSkip], true, letterDTO.AttentionTranslation);
                            }
                        }
                        cell.TopPadding = 0;
                        pos++;
                    }
                    // Removes empty paragraphs that the table insertion left inside the control,
                    // before and after the table.
                    TrimEmptyParagraphs(cc, table);
                }
                catch { }
            }
            else
            {
                try
                {
                    // Paragraph layout: recipient blocks are joined by line ends, then
                    // AddAttentionLineToNonTableRecipients matches attention lines to the ranges
                    // that GetRecipientRanges finds in the control.
                    BaseUtils.UpdateContentControl(cc, string.Join("\r\n", recipients).SpaceIfEmpty());
                    AddAttentionLineToNonTableRecipients(letterDTO, attentions, cc, hasAttentionLineCC);
                    if (!documentIsProtected)
                    {
                        cc.Range.Paragraphs.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                        cc.Range.Font.Hidden = 0;
                    }
                }
                catch
                {
                    if (!documentIsProtected)
                    {
                        var resultControl = DeleteCCAndReAdd(cc);
                        BaseUtils.UpdateContentControl(resultControl, string.Join("\r\n", recipients).SpaceIfEmpty());
                        AddAttentionLineToNonTableRecipients(letterDTO, attentions, resultControl, hasAttentionLineCC);
                        resultControl.Range.Paragraphs.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                        resultControl.Range.Font.Hidden = 0;
                    }
                    else
                    {
                        BaseUtils.UpdateContentControl(cc, string.Join("\v\v", recipients).SpaceIfEmpty());
                        AddAttentionLineToNonTableRecipients(letterDTO, attentions, cc, hasAttentionLineCC);
                    }
                }
            }
        }

        /*
         * Fills fax-specific content controls with recipient information
         */
        private static void FillFaxCustomRecipientBlock(Range range, PaneDTO letterDTO)
        {
            // Takes a snapshot of the controls in the range, so controls changed while filling do
            // not alter the walk.
            var ccs = range.ContentControls.Cast<ContentControl>().ToList();
            // Counts, per title, how many controls of that title were filled. The nth "To (City)"
            // control therefore takes Tos[n], and each copy of a repeated block gets the next
            // recipient.
            var counter = new StringCounter();
            // With selected recipients (Tos), each field comes from the matching recipient.
            // Without them, every control of a title gets the same free-text value from the pane.
            if (letterDTO.Tos.Length != 0)
            {
                foreach (var cc in ccs)
                {
                    if (cc.IsContentControlDeleted())
                    {
                        continue;
                    }
                    switch (cc.Title)
                    {
                        case "To":
                            try
                            {
                                // When a title has more controls than there are recipients, the
                                // index runs past Tos and the exception is swallowed, leaving that
                                // control as it was. The count only rises after a successful fill.
                                var to = letterDTO.Tos[counter.GetStringCount("To")];
                                FillAndHideCCOnly(cc, to.DispayName.SpaceIfEmpty());
                                counter.AddString("To");
                            }
                            catch (Exception) { }
                            break;
                        case "To (Company)":
                            try
                            {
                                var to = letterDTO.Tos[counter.GetStringCount("To (Company)")];
                                FillAndHideCCOnly(cc, GetCompanyNameOfRecipient(to).SpaceIfEmpty());
                                counter.AddString("To (Company)");
                            }
                            catch (Exception) { }
                            break;
                        case "To (Fax Number)":
                            try
                            {
                                var to = letterDTO.Tos[counter.GetStringCount("To (Fax Number)")];
                                FillAndHideCCOnly(cc, GetFaxOfRecipient(to).SpaceIfEmpty());
                                counter.AddString("To (Fax Number)");
                            }
                            catch (Exception) { }
                            break;
                        case "To (Phone Number)":
                            try
                            {
                                var to = letterDTO.Tos[counter.GetStringCount("To (Phone Number)")];
                                FillAndHideCCOnly(cc, GetPhoneOfRecipient(to).SpaceIfEmpty());
                                counter.AddString("To (Phone Number)");
                            }
                            catch (Exception) { }
                            break;
                        case "To (City)":
                            try
                            {
                                var to = letterDTO.Tos[counter.GetStringCount("To (City)")];
                                FillAndHideCCOnly(cc, to.City.SpaceIfEmpty());
                                counter.AddString("To (City)");
                            }
                            catch (Exception) { }
                            break;
                        case "To (Email)":
                            try
                            {
                                var to = letterDTO.Tos[counter.GetStringCount("To (Email)")];
                                FillAndHideCCOnly(cc, GetEmailOfRecipient(to).SpaceIfEmpty());
                                counter.AddString("To (Email)");
                            }
                            catch (Exception) { }
                            break;
                        case "To (Country)":
                            try
                            {
                                var to = letterDTO.Tos[counter.GetStringCount("To (Country)")];
                                FillAndHideCCOnly(cc, to.Country.SpaceIfEmpty());
                                counter.AddString("To (Country)");
                            }
                            catch (Exception) { }
                            break;
                    }
                }
            }
            else
            {
                foreach (var cc in ccs)
                {
                    if (cc.IsContentControlDeleted())
                    {
                        continue;
                    }
                    switch (cc.Title)
                    {
                        case "To":
                            // Paragraph breaks in the free-text recipients become line breaks, so
                            // the text fits in the one control.
                            FillAndHideCCOnly(cc, letterDTO.Recipients.ReplaceParagraphBreaksWithLineBreaks()?.SpaceIfEmpty());
                            break;
                        case "To (Company)":
                            FillAndHideCCOnly(cc, letterDTO.Firm?.SpaceIfEmpty());
                            break;
                        case "To (Fax Number)":
                            FillAndHideCCOnly(cc, letterDTO.FaxNumber?.SpaceIfEmpty());
                            break;
                        case "To (Phone Number)":
                            FillAndHideCCOnly(cc, letterDTO.PhoneNumber?.SpaceIfEmpty());
                            break;
                        case "To (City)":
                            FillAndHideCCOnly(cc, letterDTO.City?.SpaceIfEmpty());
                            break;
                        case "To (Email)":
                            FillAndHideCCOnly(cc, letterDTO.Email?.SpaceIfEmpty());
                            break;
                        case "To (Country)":
                            FillAndHideCCOnly(cc, letterDTO.Country?.SpaceIfEmpty());
                            break;
                    }
                }
            }
        }

        /*
         * Copies the Custom Recipient Block content control as many times as its value shows on the Smart Fax pane
         */
        public static Range CopyCustomRecipientBlock(Document doc, ContentControl cc, int repeats)
        {
            // range is the same object as startRange, so the two moves below widen startRange
            // itself by one unit on each side before it is copied.
            var startRange = cc.Range;
            var range = startRange;
            range.MoveStart(WdUnits.wdCharacterFormatting, -1);
            range.MoveEnd(WdUnits.wdCharacterFormatting, 1);
            // startPos and endPos are independent duplicates. startPos stays at the block's start
            // to build the returned range; endPos is where copies are pasted.
            Range startPos = startRange.Duplicate;
            startPos.Collapse(WdCollapseDirection.wdCollapseStart);
            Range endPos = startRange.Duplicate;
            endPos.Collapse(WdCollapseDirection.wdCollapseEnd);
            // Copies through the clipboard, replacing whatever it held; every paste below reuses
            // this one copy.
            startRange.Copy();
            Range curPos = endPos.Duplicate;
            curPos.MoveEnd(WdUnits.wdCharacter, 1);
            // When the block ends with a paragraph mark, or one follows it, the copies must start
            // on a new paragraph. At the document's last paragraph, a paragraph mark is appended
            // and pasting starts after it; otherwise the paste point steps over the next
            // character.
            if (startRange.Text.EndsWith("\r") || startRange.Text.EndsWith("\n") || curPos.Text == "\r" || curPos.Text == "\r\n")
            {
                var lastParagraph = startRange.Paragraphs.Last;
                if (lastParagraph.Next() == null)
                {
                    endPos.Text = "\r";
                    endPos.Collapse(WdCollapseDirection.wdCollapseEnd);
                }
                else
                {
                    endPos.Move(WdUnits.wdCharacter, 1);
                }
            }
            // Pastes repeats copies one after another, renaming the pasted controls so that only
            // the original keeps the title "Custom Recipient Block". With repeats of 0, nothing is
            // pasted and the returned range is the original block.
            for (int i = 0; i < repeats; i++)
            {
                endPos.Paste();
                RenameContentControls(endPos, "Custom Recipient Block", "Custom Recipient Block - Copy");
                endPos.Collapse(WdCollapseDirection.wdCollapseEnd);
            }
            // Spans the original block and every copy, so the caller can fill them all in one
            // pass.
            return doc.Range(startPos.Start, endPos.End);
        }

        /*
         * Renames content controls in a range from one title to a new one
         */
        private static void RenameContentControls(Range range, string from, string to)
        {
            // Materialised with ToList before renaming, because the filter is on the title that
            // the loop changes.
            var copiedCcs = range.ContentControls.Cast<ContentControl>().Where(x => x.Title == from).ToList();
            foreach (ContentControl cc in copiedCcs)
            {
                cc.Title = to;
            }
        }

        /*
         * Copies the envelope page of a letter. Used when letter is fax and multiple recipients are set
         */
        private static void CopyEnvelopePage(Document document, string recipients)
        {
            // Clears pages copied by an earlier run before counting again.
            foreach (Bookmark bookmark in document.Bookmarks)
            {
                if (bookmark.Name.StartsWith(ENVELOPE_COPY_PAGE))
                {
                    bookmark.Range.Delete();
                }
            }
            // One envelope per recipient block, split the same way as in InsertLetterRecipients;
            // null or blank recipients give 0 and no copies.
            int envelopeCount = recipients?.Trim()?.Split(new string[] { Environment.NewLine + Environment.NewLine, "\r\r", "\n\n", "\v\v" }, StringSplitOptions.RemoveEmptyEntries)?.Length ?? 0;
            // Copies the whole document except its final paragraph mark once. The loop from 1 then
            // pastes count - 1 copies, each after a page break and bookmarked ENVELOPE_COPY_PAGE +
            // i. Example: 3 recipients give copies bookmarked _1 and _2.
            var content = document.Content;
            content.MoveEnd(WdUnits.wdCharacter, -1);
            content.Copy();
            for (int i = 1; i < envelopeCount; i++)
            {
                var position = document.Content;
                content.MoveEnd(WdUnits.wdCharacter, -1);
                position.Collapse(WdCollapseDirection.wdCollapseEnd);
                var posStart = position.Start;
                // If a page break cannot be inserted at the very end, a paragraph mark is added
                // first and the break goes after it.
                try
                {
                    position.InsertBreak(WdBreakType.wdPageBreak);
                }
                catch (Exception)
                {
                    position.Text = "\r";
                    position.Move(WdUnits.wdCharacter, 1);
                    position.InsertBreak(WdBreakType.wdPageBreak);
                }
                position.Collapse(WdCollapseDirection.wdCollapseEnd);
                position.Paste();
                var newRange = document.Range(posStart, position.End);
                document.Bookmarks.Add(ENVELOPE_COPY_PAGE + i, newRange);
            }
        }

        /*
         * Deletes extra labels copies
         */
        private static void DeleteExtraLabelsPages(Document document)
        {
            // Deleting each bookmark's range removes the page break and the pasted page it spans,
            // leaving the page that was copied.
            foreach (Bookmark bookmark in document.Bookmarks)
            {
                if (bookmark.Name.StartsWith(LABELS_COPY_PAGE))
                {
                    bookmark.Range.Delete();
                }
            }
        }

        /*
         * Copies labels page as many times as needed considering the pane settings
         */
        private static void CopyLabelsPage(Document document, int nrOfRecipients, int recipientBlocksCount = 1)
        {
            // Number of pages to end up with. With several recipient blocks per page, it is the
            // recipient count divided by the block count, rounded up: 7 recipients and 3 blocks
            // give 2 remainder 1, so 3; 6 and 3 give 2. With the default of one block, it equals
            // nrOfRecipients.
            int labelsToShow = nrOfRecipients;
            if (recipientBlocksCount > 1)
            {
                var initialCount = nrOfRecipients / recipientBlocksCount;
                if (nrOfRecipients % recipientBlocksCount == 0)
                {
                    labelsToShow = initialCount;
                }
                else
                {
                    labelsToShow = initialCount + 1;
                }
            }

            // Copies the page once and pastes labelsToShow - 1 copies after page breaks; a value
            // of 0 or 1 adds nothing.
            var content = document.Content;
            content.MoveEnd(WdUnits.wdCharacter, -1);
            content.Copy();
            for (int i = 1; i < labelsToShow; i++)
            {
                var position = document.Content;
                content.MoveEnd(WdUnits.wdCharacter, -1);
                position.Collapse(WdCollapseDirection.wdCollapseEnd);
                var posStart = position.Start;
                Range rangeToClear = null;
                Range rangeToClear2 = null;
                // When the break or the paste is refused at that position, a space is written
                // first and the break or paste goes after it. That space is cleared once the page
                // is in place.
                try
                {
                    position.InsertBreak(WdBreakType.wdPageBreak);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    position.Text = " ";
                    rangeToClear = document.Range(position.Start, position.End);
                    position.Collapse(WdCollapseDirection.wdCollapseEnd);
                    position.InsertBreak(WdBreakType.wdPageBreak);
                }
                position.Collapse(WdCollapseDirection.wdCollapseEnd);
                try
                {
                    position.Paste();
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    position.Text = " ";
                    rangeToClear2 = document.Range(position.Start, position.End);
                    position.Collapse(WdCollapseDirection.wdCollapseEnd);
                    position.Paste();
                }
                if (rangeToClear != null)
                {
                    rangeToClear.Text = "";
                }
                if (rangeToClear2 != null)
                {
                    rangeToClear2.Text = "";
                }
                // The bookmark spans the break and the pasted page, so DeleteExtraLabelsPages
                // removes both.
                var newRange = document.Range(posStart, position.End);
                document.Bookmarks.Add(LABELS_COPY_PAGE + i, newRange);
            }
        }

        /*
         * Shows content controls with title "Assistant Block" in a content control list
         */
        private static void ShowAssistantBlock(List<ContentControl> contentControls)
        {
            // Unhides each paragraph of every control titled "Assistant Block"; Word's Font.Hidden
            // takes 0 for false and -1 for true.
            var ccs = contentControls.Where(x => x.Title == "Assistant Block");
            foreach (var cc in ccs)
            {
                foreach (var paragraph in cc.Range.Paragraphs)
                {
                    ((Paragraph)paragraph).Range.Font.Hidden = 0;
                }
            }
        }

        /*
         * Hides content controls with title "Assistant Block" and their child controls on a content control list
         */
        private static void HideAssistantBlock(List<ContentControl> contentControls)
        {
            var ccs = contentControls.Where(x => x.Title == "Assistant Block");
            foreach (var cc in ccs)
            {
                // Nested controls are first set to a single space, with failures ignored, and then
                // each paragraph of the block is hidden, so the block's text is cleared as well as
                // hidden.
                foreach (ContentControl innerCC in cc.Range.ContentControls)
                {
                    try
                    {
                        innerCC.Range.Text = " ";
                    }
                    catch { }
                }
                foreach (var paragraph in cc.Range.Paragraphs)
                {
                    ((Paragraph)paragraph).Range.Font.Hidden = -1;
                }
            }
        }

        /*
         * Adds attention line to recipients that are simple text (not in tables)
         */
        private static void AddAttentionLineToNonTableRecipients(PaneDTO letterDTO, string[] attentions, ContentControl cc, bool hasAttentionCC, string separator = "\r", string moveUntil = "\r")
        {
            // Uses the same attention matching as the table layout in InsertLetterRecipients, but
            // over the ranges GetRecipientRanges finds in the control; by default, each paragraph
            // is one range. Ranges tied to an added contact do not use up an attention, and a null
            // attentions array adds nothing.
            var position = 0;
            int toSkip = 0;
            var ranges = GetRecipientRanges(cc.Range, separator, moveUntil);
            foreach (var range in ranges)
            {
                var recipients = new List<SelectedContact>(letterDTO.AddedRecipients);
                BaseUtils.RemoveRecipientsNotInTextBox(recipients, range.Text);
                if (recipients.Count > 0)
                {
                    toSkip++;
                }
                else if (attentions != null && !(attentions.Length == 1 && hasAttentionCC))
                {
                    if (position < attentions.Length + toSkip)
                    {
                        AddAttentionLineParagraphToEndOfRange(range, attentions[position - toSkip], false, letterDTO.AttentionTranslation);
                    }
                }
                position++;
            }
        }

        /*
         * Checks if range contains content control (title provided)
         */
        private static bool ContainsContentControl(Range range, string title)
        {
            // Only controls tagged LX-TEMPLATE count; a null range gives false.
            if (range != null)
            {
                var ccs = range.ContentControls;
                foreach (ContentControl cc in ccs)
                {
                    if (cc.Tag == "LX-TEMPLATE" && cc.Title == title)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /*
         * Checks if range contains content controls
         */
        private static bool ContainsContentControl(Range range, List<string> titles)
        {
            // True when the single-title overload finds any of the titles; a null list gives
            // false.
            if (titles != null)
            {
                foreach (string title in titles)
                {
                    if (ContainsContentControl(range, title))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /*
         * Gets previous line of a provided range, if it exists
         */
        private static Range GetPreviousLine(Range range)
        {
            // Moves the start back towards the nearest line, paragraph or cell break, steps to the
            // word before it, and extends that word back towards its own break. When that second
            // move covers nothing and no paragraph precedes, the start is set to 0. Any failure
            // returns null.
            try
            {
                range.MoveStartUntil("\v\r\n\a", WdConstants.wdBackward);
                var wordRange = range.Previous(WdUnits.wdWord);
                range = wordRange;
                if (range.MoveStartUntil("\v\r\n\a", WdConstants.wdBackward) == 0)
                {
                    if (range.Paragraphs.First.Previous() == null)
                    {
                        range.Start = 0;
                    }
                }
                return range;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /*
         * Gets range of "\" or "/" character that separates first author's initials and second author's initials in an Assistant block
         */
        private static Range GetAssistantIntialsSlashRange(ContentControl cc)
        {
            // Looks on the control's line for an LX-TEMPLATE initials control ending before this
            // control. Returns the text between the two when, trimmed, it is a single backslash or
            // slash; otherwise returns null.
            var line = BaseUtils.GetLineOfRange(cc.Range);
            foreach (ContentControl innerCC in line.ContentControls)
            {
                if (innerCC.Title == "Author's Initials" || innerCC.Title == "Initials")
                {
                    if (innerCC.Tag == "LX-TEMPLATE")
                    {
                        int prevPos = innerCC.Range.End;
                        if (prevPos < cc.Range.Start)
                        {
                            var range = innerCC.Range.Duplicate;
                            range.Collapse(WdCollapseDirection.wdCollapseEnd);
                            range.MoveEnd(WdUnits.wdCharacterFormatting, cc.Range.Start - prevPos - 1);
                            range.MoveStart(WdUnits.wdCharacterFormatting, 1);
                            if (range.Text.Trim() == "\\" || range.Text.Trim() == "/")
                            {
                                return range;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /*
         * Trims empty paragraphs before and after an inserted table, except in the case where the content control is part of a paragraph containing other text
         */
        private static void TrimEmptyParagraphs(ContentControl cc, Microsoft.Office.Interop.Word.Table table)
        {
            if (cc != null && table != null)
            {
                // Before the table, an empty paragraph that ends inside the control is cleared.
                // The exception is when the control's first paragraph directly follows a table;
                // that paragraph is then shrunk to exactly 1 point with no space after.
                if (table.Range.Paragraphs.First.Previous() != null)
                {
                    var previous = table.Range.Paragraphs.First.Previous();
                    if (previous.Range.End > cc.Range.Start && previous.Range.Text.IsEmpty())
                    {
                        if (PreviousParagraphIsTable(cc.Range.Paragraphs.First))
                        {
                            var ccPara = cc.Range.Paragraphs.First;
                            ccPara.SpaceAfter = 0f;
                            ccPara.LineSpacingRule = WdLineSpacing.wdLineSpaceExactly;
                            ccPara.LineSpacing = 1f;
                        }
                        else
                        {
                            var prevRange = previous.Range;
                            prevRange.MoveStart(WdUnits.wdCharacterFormatting, 1);
                            prevRange.Text = "";
                        }
                    }
                }
                // After the table, an empty paragraph starting inside the control has all but its
                // last unit deleted; a failed delete is ignored.
                if (table.Range.Paragraphs.Last.Next() != null)
                {
                    var next = table.Range.Paragraphs.Last.Next();
                    if (next.Range.Start <= cc.Range.End && next.Range.Text.IsEmpty())
                    {
                        var range = next.Range;
                        range.MoveEnd(WdUnits.wdCharacterFormatting, -1);
                        if (range.Start < range.End)
                        {
                            try
                            {
                                range.Delete();
                            }
                            catch { }
                        }
                    }
                }
            }
        }

        /*
         * Checks if paragraph's previous is a table
         */
        private static bool PreviousParagraphIsTable(Paragraph first)
        {
            // True only when the paragraph is outside any table and the paragraph just before it
            // is in one.
            if (first != null)
            {
                var p = first.Previous();
                if (p != null && first.Range.Tables.Count == 0)
                {
                    if (first.Previous().Range.Tables.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /*
         * Gets recipient table's widths, saved as a document variable
         */
        private static List<float?> GetRecipTableWidths(Document document)
        {
            // Returns an empty list when the property is missing. Each comma-separated entry is
            // parsed with float.TryParse under the current culture, and a failed parse keeps its
            // position as null: "200,x,150" gives [200, null, 150].
            List<float?> result = new List<float?>();
            string widthsProp = BaseUtils.ReadProperty(document, RECIP_TABLE_WIDTHS_PROP);
            if (widthsProp != null)
            {
                var widths = widthsProp.Split(',');
                foreach (var width in widths)
                {
                    if (float.TryParse(width, out float parsedWidth))
                    {
                        result.Add(parsedWidth);
                    }
                    else
                    {
                        result.Add(null);
                    }
                }
            }
            return result;
        }

        /*
         * Deletes inline shapes. Used for deleting Company Address (Graphic) if previously inserted
         */
        private static void DeleteInlineShapes(Range range)
        {
            // Runs from the last shape down to 1, because the collection is 1-based and shrinks as
            // shapes are deleted.
            for (int i = range.InlineShapes.Count; i >= 1; i--)
            {
                range.InlineShapes[i].Delete();
            }
        }

        /*
         * Merges author, regardless of value, with author data saved on addin's database
         */
        private static AuthorWithPathsDTO MergeContactInformation(AuthorWithPathsDTO author, int locationId)
        {
            // Fetches the author's contact details for the location and copies each fetched
            // Details onto the author's entry with the same Id; fetched entries with no match are
            // not added. The author is changed in place and returned, and a null author is
            // returned as is.
            if (author != null)
            {
                List<AContactInformationDTO> currentAuthorsContactInformations = AdminPanelWebApi.GetAuthorOfficeSpecificContactInformation(author.Id, locationId);
                if (currentAuthorsContactInformations != null)
                {
                    foreach (var info in currentAuthorsContactInformations)
                    {
                        AContactInformationDTO match = author.ContactInformations
              ?.FirstOrDefault(x => x.Id == info.Id);

                        if (match != null)
                        {
                            match.Details = info.Details;
                        }
                    }
                }
            }
            return author;
        }

        /*
         * Deletes a content controls and creates a new one with the same type.
         * Used when inserting certain fields (file number, recipient(s))
         */
        public static ContentControl DeleteCCAndReAdd(ContentControl cc)
        {
            // Break marks that count as an empty line; "\r\a" is how Word reports an end-of-cell
            // mark.
            var specialBreaks = new List<string> { "\r", "\n", "\v", "\a", "\r\n", "\r\a", "\f" };
            var line = BaseUtils.GetLineOfRange(cc.Range);
            // posCheck and lineBefore are the same object as line. The collapse and MoveStart
            // therefore leave line as the single character before the line's end, while lineNext,
            // duplicated after the collapse, is the single character at that end.
            var posCheck = line;
            posCheck.Collapse(WdCollapseDirection.wdCollapseEnd);
            var lineNext = line.Duplicate;
            lineNext.MoveEnd(WdUnits.wdCharacter, 1);
            var lineBefore = line;
            lineBefore.MoveStart(WdUnits.wdCharacter, -1);
            // Handles a control at the end of a table cell: either line is the cell mark, or the
            // next character is. In the second case, line is ordinary text and the cell mark's
            // range itself is overwritten with a paragraph mark.
            if (line.Text == "\r\a" || (lineNext.Text == "\r\a" && !specialBreaks.Contains(line.Text)))
            {
                if (!specialBreaks.Contains(line.Text))
                {
                    line = lineNext;
                }
                line.Text = "\r";
                var p = cc.Range.Paragraphs.First;
                var title = cc.Title;
                var tag = cc.Tag;
                // Delete(true) removes the control with its contents. The new rich-text control is
                // added over the first paragraph's range, unhidden, and given the old title and
                // tag.
                cc.Delete(true);
                var hello = p.Range.ContentControls.Add(WdContentControlType.wdContentControlRichText);
                p.Range.Font.Hidden = 0;
                hello.Title = title;
                hello.Tag = tag;
                // Puts a paragraph mark into the new control, then the two Delete calls remove the
                // single characters these moves select. Callers must use the returned control,
                // since cc no longer exists.
                hello.Range.Text = "\r";
                line = hello.Range;
                line.Move(WdUnits.wdCharacter, 3);
                line.MoveStart(WdUnits.wdCharacter, -1);
                line.Delete();

                line = hello.Range;
                line.Collapse(WdCollapseDirection.wdCollapseStart);
                line.MoveEnd(WdUnits.wdCharacter, 1);
                line.Delete();
                return hello;
            }
            else
            {
                // In the ordinary case, the control is deleted with its contents, and a new
                // rich-text control with the same title and tag covers the first paragraph it
                // started in. The caller must switch to the returned control.
                var p = cc.Range.Paragraphs.First;
                var title = cc.Title;
                var tag = cc.Tag;
                cc.Delete(true);
                var hello = p.Range.ContentControls.Add(WdContentControlType.wdContentControlRichText);
                p.Range.Font.Hidden = 0;
                hello.Title = title;
                hello.Tag = tag;
                return hello;
            }
        }

        /*
         * Converts a range's tables to text
         */
        private static void ConvertTablesInRangeToText(Range range)
        {
            // Range.Tables also lists a table the range sits inside. Keeping only tables that
            // start no more than one character before the range leaves such an outer table alone.
            // Example: for a range starting at 50, a table at 49 is converted and one at 10 is
            // not.
            List<Microsoft.Office.Interop.Word.Table> tablesInRange = new List<Microsoft.Office.Interop.Word.Table>();
            foreach (Microsoft.Office.Interop.Word.Table currentTable in range.Tables)
            {
                if (currentTable.Range.Start + 1 >= range.Start)
                {
                    tablesInRange.Add(currentTable);
                }
            }
            // Tables are collected first and converted afterwards, so the conversions do not alter
            // the collection being enumerated.
            foreach (var table in tablesInRange)
            {
                table.ConvertToText(Missing.Value, Missing.Value);
            }
        }

        /* 
         * Hides all content controls that are supposed to be hidden when the line of their
         * text is empty. For example, a content control containing the file number will not be shown when the file number
         * is not provided.
         */
        private static void HideAllContentControlsToHideWhenLineEmpty()
        {
            // The first pass shows or hides each queued control's whole line, depending on whether
            // the line has visible text. The second pass does the same for the control alone, so a
            // blank control is hidden even on a line that stays visible.
            if (ContentControlsToHideWhenLineEmpty != null)
            {
                foreach (ContentControl cc in ContentControlsToHideWhenLineEmpty)
                {
                    var line = BaseUtils.GetLineOfRange(cc.Range);
                    if (!string.IsNullOrWhiteSpace(line.Text))
                    {
                        line.Font.Hidden = 0;
                    }
                    else
                    {
                        line.Font.Hidden = -1;
                    }
                }
            }
            // This loop also does nothing when the list is not set.
            foreach (ContentControl cc in ContentControlsToHideWhenLineEmpty ?? new List<ContentControl>())
            {
                if (string.IsNullOrWhiteSpace(cc.Range.Text))
                {
                    cc.Range.Font.Hidden = -1;
                }
                else
                {
                    cc.Range.Font.Hidden = 0;
                }
            }
        }

        /*
         * Fills and hides content controls that are supposed to be hidden when the line of their
         * text is empty. For example, a content control containing the file number will not be shown when the file number
         * is not provided.
         * 
         * But these content controls will be added to a list of content controls to hide after all fields are filled
         * (from HideAllContentControlsToHideWhenLineEmpty method)
         */
        private static void FillAndHideWhenLineEmpty(ContentControl cc, string value)
        {
            // A null value is written as one space. Hiding is deferred until all fields are
            // filled, because the line test looks at the whole line, which other controls may
            // still fill.
            BaseUtils.UpdateContentControl(cc, value?.SpaceIfEmpty() ?? " ");
            ContentControlsToHideWhenLineEmpty?.Add(cc);
        }

        /*
         * Fills and hides content control, depending on value
         */
        public static void FillAndHide(ContentControl cc, string value, bool alwaysHide = false, bool includetableRow = false)
        {
            // Trims the value; a null value is written as a single space.
            value = value?.Trim();
            try
            {
                BaseUtils.UpdateContentControl(cc, value?.SpaceIfEmpty() ?? " ");
            }
            catch (Exception)
            {
                // If writing fails and the value has line ends, retries with them turned into line
                // breaks (\v), and returns without touching visibility if that also fails. A
                // failure without line ends falls through to the visibility step.
                if (value.Contains("\r") || value.Contains("\n"))
                {
                    //try also last line break conversion
                    value = value.ReplaceParagraphBreaksWithLineBreaks();
                    try
                    {
                        BaseUtils.UpdateContentControl(cc, value?.SpaceIfEmpty() ?? " ");
                    }
                    catch (Exception)
                    {
                        return; // give up
                    }
                }
            }
            var line = BaseUtils.GetLineOfRange(cc.Range);
            // With includetableRow set and a table in the control's range, the first row of that
            // range is shown or hidden instead of the line.
            bool tableNested = cc.Range.Tables.Count > 0;
            if (includetableRow && tableNested)
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    cc.Range.Rows[1].Range.Font.Hidden = alwaysHide ? -1 : 0;
                }
                else
                {
                    cc.Range.Rows[1].Range.Font.Hidden = -1;
                }
            }
            else
            {
                // A non-blank value shows the line unless alwaysHide is set; a blank value hides
                // it. Hidden uses -1 for true and 0 for false.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    line.Font.Hidden = alwaysHide ? -1 : 0;
                }
                else
                {
                    line.Font.Hidden = -1;
                }
            }

        }

        /*
         * Fills and hides only the content control itself, not its parent line. 
         * Used for Custom Recipient Block fields when Tos array is empty
         */
        private static void FillAndHideCCOnly(ContentControl cc, string value, bool alwaysHide = false)
        {
            // Follows the same write-and-retry steps as FillAndHide, but visibility applies only
            // to the control's own range, leaving the rest of its line as is.
            value = value?.Trim();
            try
            {
                BaseUtils.UpdateContentControl(cc, value?.SpaceIfEmpty());
            }
            catch (Exception)
            {
                if (value.Contains("\r") || value.Contains("\n"))
                {
                    //try also last line break conversion
                    value = value.ReplaceParagraphBreaksWithLineBreaks();
                    try
                    {
                        BaseUtils.UpdateContentControl(cc, value?.SpaceIfEmpty() ?? " ");
                    }
                    catch (Exception)
                    {
                        return; // give up
                    }
                }
            }
            if (!string.IsNullOrWhiteSpace(value))
            {
                cc.Range.Font.Hidden = alwaysHide ? -1 : 0;
            }
            else
            {
                cc.Range.Font.Hidden = -1;
            }
        }

        /*
         * Reads all answers previously chosen document, to show them on the pane.
         * Used when editing and saving an existing document with Smart Pane information
         */
        public static PaneDTO ReadAnswersFromDocument(Document document, PaneDTO input = null)
        {
            // Fills and returns the given DTO, changing it in place, or a new one if none is
            // given. A field keeps its earlier value wherever the document has no value for it.
            PaneDTO result = input ?? new PaneDTO();
            var contentControlsLXTemplate = DocumentUtils.GetAllContentControls(document, "LX-TEMPLATE")?.ToList();
            // A FileNo control tagged LX-MATTERMASTER sets FileNumber first; a filled LX-TEMPLATE
            // file number control read later overrides it.
            var letterheadCCs = DocumentUtils.GetAllContentControls(document, "LX-MATTERMASTER")?.ToList();
            foreach (ContentControl cc in letterheadCCs)
            {
                if (cc.Title == "FileNo")
                {
                    result.FileNumber = GetContentControlValue(cc) ?? result.FileNumber;
                }
            }
            bool recipientPropSet = false;
            if (contentControlsLXTemplate != null && contentControlsLXTemplate.Count > 0)
            {
                // True whenever a recipient-titled control exists, even an empty one, which turns
                // off the Address-style fallback at the end.
                recipientPropSet = contentControlsLXTemplate.Where(x => x.Title == "Address(es)" || x.Title == "Recipient(s)" || x.Title == "Recipient").Count() > 0;
                StringCounter counter = new StringCounter();
                foreach (ContentControl cc in contentControlsLXTemplate)
                {
                    // Reads only the first control of each title that has real text and is not
                    // showing its placeholder; later controls with the same title, such as
                    // repeated blocks, are ignored. Empty controls do not count, so a later filled
                    // one can still be read.
                    if (cc.Tag == "LX-TEMPLATE" && counter.GetStringCount(cc.Title) == 0 && !cc.ShowingPlaceholderText && !string.IsNullOrWhiteSpace(cc.Range.Text))
                    {
                        counter.AddString(cc.Title);
                        switch (cc.Title)
                        {
                            case "Our File Number Tag":
                            case "File No. Tag":
                            case "File Number Tag":
                                result.FileNumberTagSetting = GetContentControlValue(cc) ?? result.FileNumberTagSetting;
                                break;
                            case "Our File Number":
                            case "File Number":
                                result.FileNumber = GetContentControlValue(cc) ?? result.FileNumber;
                                break;
                            case "Their File Number":
                            case "Client File Number":
                                result.ClientFileNumber = GetContentControlValue(cc) ?? result.ClientFileNumber;
                                break;
                            case "No. of Pages":
                                result.NoOfPages = GetContentControlValue(cc) ?? result.NoOfPages;
                                break;
                            case "Delivery":
                                string delivery = GetContentControlValue(cc);
                                // When contact details are set to be appended to the delivery and
                                // there are added recipients, the appended part is stripped.
                                // Emails (setting contains "E" and the delivery is email-type) and
                                // faxes ("F" and the text mentions fax) are joined with ", ", and
                                // that many characters plus one are cut from the end.
                                if (!string.IsNullOrEmpty(result.IncludeContactInformationDeliverySetting) && !string.IsNullOrWhiteSpace(delivery) && result.AddedRecipients.Count > 0)
                                {
                                    List<string> contactInformationDelivery = new List<string>();
                                    if (result.IncludeContactInformationDeliverySetting.Contains("E") && BaseUtils.DeliveryIsEmailType(delivery))
                                    {
                                        result.AddedRecipients.ForEach((SelectedContact recipient) =>
                                        {
                                            string emailRecipient = BaseUtils.GetContactFirstInformation(recipient.ContactInformations, "Email");
                                            if (!String.IsNullOrWhiteSpace(emailRecipient))
                                            {
                                                contactInformationDelivery.Add(emailRecipient);
                                            }
                                        });
                                    }
                                    if (result.IncludeContactInformationDeliverySetting.Contains("F") && delivery.ToLower().Contains("fax"))
                                    {
                                        result.AddedRecipients.ForEach((SelectedContact recipient) =>
                                        {
                                            string faxRecipient = BaseUtils.GetContactFirstInformation(recipient.ContactInformations, "Fax");
                                            if (!String.IsNullOrWhiteSpace(faxRecipient))
                                            {
                                                contactInformationDelivery.Add(faxRecipient);
                                            }
                                        });
                                    }
                                    var joinAdded = String.Join(", ", contactInformationDelivery);
                                    if (joinAdded.Length > 0)
                                    {
                                        // Trims by length only. Example: a 20-character delivery
                                        // with a 9-character joined list keeps its first 20 - 10 =
                                        // 10 characters. If the delivery is not longer than the
                                        // joined list plus one, Delivery keeps its earlier value.
                                        if (delivery.Length > joinAdded.Length + 1)
                                        {
                                            result.Delivery = delivery.Substring(0, delivery.Length - (joinAdded.Length + 1));
                                        }
                                    }
                                    else
                                    {
                                        result.Delivery = delivery;
                                    }
                                }
                                else
                                {
                                    result.Delivery = GetContentControlValue(cc) ?? result.Delivery;
                                }
                                break;
                            case "Recipient(s)":
                            case "Address(es)":

                                // Where an MM_BlankLine bookmark lies in the control, the control
                                // is first reset to a single paragraph mark before its text is
                                // read. The ranges of those bookmarks, plus one character, are
                                // cleared afterwards.
                                foreach (Bookmark b in cc.Range.Bookmarks)
                                {
                                    if (b.Name.StartsWith("MM_BlankLine"))
                                    {
                                        BaseUtils.UpdateContentControl(cc, "\r");
                                    }
                                }
                                // Text from table cells contains the cell mark \a. Runs of
                                // end-of-cell marks collapse into one blank-line separator, and
                                // leading and trailing paragraph marks are trimmed.
                                if (cc.Range.Text.IndexOf('\a') >= 0)
                                {
                                    result.Recipients = ReplaceRAWithRR(cc.Range.Text).Trim('\r');
                                }
                                else
                                {
                                    result.Recipients = cc.Range.Text;
                                }
                                // Splits into non-empty lines, drops lines that carry the
                                // attention text (see AttentionNotFound), and joins the remaining
                                // lines with a blank line between each. Example: "A\rB\r\rC"
                                // becomes three blocks, "A", "B" and "C".
                                var lines = result.Recipients.Split(new string[] { Environment.NewLine, "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                                result.Recipients = String.Join(Environment.NewLine + Environment.NewLine, lines.Where(x => AttentionNotFound(x, result.Attention)).ToArray());
                                foreach (Bookmark b in cc.Range.Bookmarks)
                                {
                                    if (b.Name.StartsWith("MM_BlankLine"))
                                    {
                                        var blankLineRange = b.Range;
                                        blankLineRange.MoveEnd(WdUnits.wdCharacter, 1);
                                        blankLineRange.Text = "";
                                    }
                                }
                                break;
                            case "Handling":
                                result.Handling = GetContentControlValue(cc) ?? result.Handling;
                                break;
                            case "Salutation":
                                result.Salutation = GetContentControlValue(cc) ?? result.Salutation;
                                break;
                            case "Re Line":
                                result.ReLine = GetContentControlValue(cc) ?? result.ReLine;
                                break;
                            case "Closing":
                                // Trailing commas are removed: "Sincerely," is read as
                                // "Sincerely".
                                result.Closing = (GetContentControlValue(cc) ?? result.Closing)?.TrimEnd(',');
                                break;
                            case "Courtesy Copy":
                                result.CC = GetContentControlValue(cc) ?? result.CC;
                                break;
                            case "Blind Copy":
                                result.BCC = GetContentControlValue(cc) ?? result.BCC;
                                break;
                            case "Office Location":
                                result.OfficeLocation = GetContentControlValue(cc) ?? result.OfficeLocation;
                                break;
                            case "Attention":
                                result.Attention = GetContentControlValue(cc) ?? result.Attention;
                                break;
                            case "Enclosure":
                                string enclosureValue = GetContentControlValue(cc);
                                if (enclosureValue != null)
                                {
                                    // Every "(n)" is removed from the text, and the first one, if
                                    // any, becomes the count: "Report (2)" gives Enclosures
                                    // "Report" and Number 2.
                                    string enclosureText = Regex.Replace(enclosureValue, @"\(\d+\)", "").Trim();
                                    result.Enclosures = enclosureText;
                                    var r = new Regex(@"\(\d+\)", RegexOptions.IgnoreCase); //to detect and retrieve enclosure count from enclosure value; i.e. String (2)
                                    var ma = r.Match(enclosureValue);
                                    if (ma.Success && int.TryParse(ma.Value.Trim(new char[] { '(', ')' }), out int pages))
                                    {
                                        result.Number = pages;
                                    }
                                }
                                break;
                            case "Date":
                                string dateVal = GetContentControlValue(cc);
                                // Parsed with DateTime.TryParse under the current culture; an
                                // unparsable date leaves Date unchanged.
                                if (!String.IsNullOrWhiteSpace(dateVal) && DateTime.TryParse(dateVal, out DateTime parsedDate))
                                {
                                    result.Date = parsedDate;
                                }
                                break;
                            case "Author's Initials":
                            case "Initials":
                                result.Initials = GetContentControlValue(cc) ?? result.Initials;
                                break;
                        }
                    }
                }

            }
            // Without recipient controls, recipients are read from the first paragraph whose
            // style's local name is "Address" and from each directly following "Address"
            // paragraph, trimmed and joined with pairs of line breaks.
            if (!recipientPropSet)
            {
                Paragraph addressParagraphFound = null;
                foreach (Paragraph paragraph in document.Paragraphs)
                {
                    Style style = paragraph.Style as Style;
                    if (style != null && style.NameLocal == "Address")
                    {
                        addressParagraphFound = paragraph;
                        break;
                    }
                }
                if (addressParagraphFound != null)
                {
                    List<string> addressParagraphsFound = new List<string>();
                    Paragraph nextParagraph = addressParagraphFound;
                    while (nextParagraph != null)
                    {
                        addressParagraphsFound.Add(nextParagraph.Range.Text.Trim());
                        nextParagraph = nextParagraph.Next();
                        if (nextParagraph != null)
                        {
                            Style nextStyle = nextParagraph.Style as Style;
                            if (nextStyle == null || nextStyle.NameLocal != "Address")
                            {
                                nextParagraph = null;
                            }
                        }
                    }
                    result.Recipients = String.Join("\v\v", addressParagraphsFound);
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps a line unless it holds a tab and contains one of the non-blank lines of the
        /// attention text; attention lines are written as the translation, a tab and the attention.
        /// Example: "Attention:\tSales Desk" with attention "Sales Desk" returns false, so the line
        /// is dropped.
        /// </summary>
        private static bool AttentionNotFound(string line, string attention)
        {
            if (String.IsNullOrWhiteSpace(line) || string.IsNullOrWhiteSpace(attention) || !line.Contains("\t"))
            {
                return true;
            }
            var lines = attention.Split(new string[] { Environment.NewLine, "\r", "\n", "\v" }, StringSplitOptions.None);
            return !lines.Where(x => !string.IsNullOrWhiteSpace(x) && line.Contains(x)).Any();
        }

        /*
         * Replaces "\r\a" with "\r\r"
         */
        private static string ReplaceRAWithRR(string text)
        {
            // Collapses each run of repeated end-of-cell marks into one, then turns each into two
            // paragraph marks: "A\r\a\r\aB" becomes "A\r\rB".
            Regex regex = new Regex(@"(\r\a)\1+");
            text = regex.Replace(text, @"$1");

            return text.Replace("\r\a", "\r\r");
        }

        /*
         * Gets content control's value
         */
        private static string GetContentControlValue(ContentControl cc)
        {
            // Returns null for a null, blank or placeholder-showing control, so callers can keep
            // their earlier value with ??.
            if (cc != null && !string.IsNullOrWhiteSpace(cc.Range.Text) && !cc.ShowingPlaceholderText)
            {
                return cc.Range.GetTrueTextOfRange();
            }
            return null;
        }

        /* 
         * Gets compound company (main company), combining information of all authors selected
         */
        private static ACompanySimpleDTO GetCompoundCompany(List<AuthorWithPathsDTO> authors, MsoLanguageID languageID = MsoLanguageID.msoLanguageIDNone, int? officeLocationId = null, int? originalOfficeLocationId = null)
        {
            // With no authors, the current author stands in, and that author's company becomes the
            // return value.
            bool generateAuthorIfEmpty = false;
            if (authors == null || authors.Count == 0)
            {
                authors = new List<AuthorWithPathsDTO>() { AdminPanelWebApi.GetCurrentAuthor() };
                generateAuthorIfEmpty = true;
            }

            ACompanySimpleDTO result = null;

            // Favourites and companies are fetched once per call; companyCache and addressCache
            // keep authors that share a company or location from fetching it again.
            var favouriteAuthor = AdminPanelWebApi.GetFavouriteAuthors();
            var companies = AdminPanelWebApi.GetCompanies();
            var companyCache = new Dictionary<int, ACompanyWithPathsDTO>();
            var addressCache = new Dictionary<int, AuthorAddressDTO>();
            List<int> authorIds = authors?.Select(x => x?.Id).Where(x => x != null).Select(x => x.Value).ToList();
            Dictionary<int, int?> userLicenseCompanyIds = authorIds.Count > 0 ? AdminPanelWebApi.GetUserLicenseCompaniesFromAuthorIds(authorIds) : new Dictionary<int, int?>();

            foreach (var author in authors)
            {
                int? companyId = null;
                // Company choice per author: the favourite-author entry's current company, else
                // the company from the author's user licence, else the default company, else the
                // first company. A value of 0 counts as none.
                companyId = author?.Id == null ? null : favouriteAuthor?.FirstOrDefault(x => x.Id == author?.Id)?.CurrentACompanyId;
                if (author != null && (companyId == null || companyId == 0))
                {
                    userLicenseCompanyIds?.TryGetValue(author.Id, out companyId);
                }
                if (companyId == null || companyId == 0)
                {
                    companyId = (companies.FirstOrDefault(x => x.IsDefault) ?? companies.FirstOrDefault())?.Id;
                }
                var current = new ACompanySimpleDTO();
                // A null or non-positive company id leaves current as an empty DTO.
                if (companyId > 0)
                {
                    if (!companyCache.TryGetValue(companyId.Value, out ACompanyWithPathsDTO selectedCompany))
                    {
                        selectedCompany = AdminPanelWebApi.GetCompanyDetails(companyId.Value, languageID);
                        companyCache[companyId.Value] = selectedCompany;
                    }
                    // The company's default address, or else its first, fills the address fields;
                    // address may be null.
                    var address = selectedCompany.Addresses.FirstOrDefault(x => x.IsDefault) ?? selectedCompany.Addresses.FirstOrDefault();
                    current = new ACompanySimpleDTO()
                    {
                        Id = selectedCompany.Id,
                        CompanyName = selectedCompany.Name,
                        Description = selectedCompany.Description,
                        CompanyWebsite = selectedCompany.Website,
                        Tagline = selectedCompany.Tagline,
                        Address = address?.Address1,
                        Address2 = address?.Address2,
                        City = address?.City,
                        CompanyFax = address?.Fax,
                        CompanyPhone = address?.Phone,
                        Country = address?.Country,
                        Province = address?.Province,
                        PostalCode = address?.PostalCode,
                    };
                    // Location choice: the favourite-author entry's office location, else
                    // officeLocationId. A 0 falls back to officeLocationId, and an
                    // originalOfficeLocationId of -1 forces officeLocationId whenever it is set.
                    var locationId = favouriteAuthor?.FirstOrDefault(x => x.Id == author?.Id)?.OfficeLocationId ?? officeLocationId;
                    if (locationId == 0)
                    {
                        locationId = officeLocationId;
                    }
                    if (originalOfficeLocationId == -1 && officeLocationId != null)
                    {
                        locationId = officeLocationId;
                    }
                    if (author != null)
                    {
                        // With no location and no company address, the author's default or first
                        // location fills the address and DefaultLocationId.
                        if (!locationId.HasValue || locationId == 0)
                        {
                            if (address == null)
                            {
                                var locations = AdminPanelWebApi.GetAuthorLocations(author.Id);
                                var firstOffice = locations?.FirstOrDefault(x => x.IsDefault) ?? locations?.FirstOrDefault();
                                if (firstOffice != null)
                                {
                                    current.DefaultLocationId = firstOffice.Id;
                                    current.Address = firstOffice.Address1;
                                    current.Address2 = firstOffice.Address2;
                                    current.City = firstOffice.City;
                                    current.Province = firstOffice.Province;
                                    current.PostalCode = firstOffice.PostalCode;
                                    if (!string.IsNullOrEmpty(firstOffice.Country))
                                    {
                                        current.Country = firstOffice.Country;
                                    }
                                    if (!string.IsNullOrEmpty(firstOffice.Fax))
                                    {
                                        current.CompanyFax = firstOffice.Fax;
                                    }
                                    if (!string.IsNullOrEmpty(firstOffice.Phone))
                                    {
                                        current.CompanyPhone = firstOffice.Phone;
                                    }
                                }
                            }
                        }
                    }
                    // A chosen location overrides the address; an empty country, fax or phone on
                    // that address keeps the company's value.
                    if (locationId > 0)
                    {
                        if (!addressCache.TryGetValue(locationId.Value, out AuthorAddressDTO secondaryAddress))
                        {
                            secondaryAddress = AdminPanelWebApi.GetAddress(locationId.Value, languageID);
                            addressCache[locationId.Value] = secondaryAddress;
                        }
                        if (secondaryAddress != null)
                        {
                            current.DefaultLocationId = secondaryAddress.Id;
                            current.Address = secondaryAddress.Address1;
                            current.Address2 = secondaryAddress.Address2;
                            current.City = secondaryAddress.City;
                            current.Province = secondaryAddress.Province;
                            current.PostalCode = secondaryAddress.PostalCode;
                            if (!string.IsNullOrEmpty(secondaryAddress.Country))
                            {
                                current.Country = secondaryAddress.Country;
                            }
                            if (!string.IsNullOrEmpty(secondaryAddress.Fax))
                            {
                                current.CompanyFax = secondaryAddress.Fax;
                            }
                            if (!string.IsNullOrEmpty(secondaryAddress.Phone))
                            {
                                current.CompanyPhone = secondaryAddress.Phone;
                            }
                        }
                    }
                }
                if ((author == null && authors.Count == 1) || generateAuthorIfEmpty)
                {
                    result = current;
                }
                if (author != null)
                {
                    author.CurrentCompany = current;
                }
            }
            return result;
        }

        /*
         * Hides or shows cell of a content control. 
         * Used when hiding and showing office location row
         * (for example, letter with horizontal recipients or fax alignment letter)
         */
        private static void HideShowCell(ContentControl cc, bool hide)
        {
            // Top-level cells are hidden or shown directly. Cells in nested tables are passed to
            // HideShowCellFromNestedCell, which climbs to the enclosing top-level cell. Failures
            // are ignored.
            try
            {
                if (cc.Range.Cells.Count > 0)
                {
                    foreach (Cell cell in cc.Range.Cells)
                    {
                        if (cell.NestingLevel == 1)
                        {
                            cell.Range.Font.Hidden = hide ? -1 : 0;
                        }
                        else
                        {
                            HideShowCellFromNestedCell(cell, hide);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /*
         * Hides or shows a cell from a nested level. 
         */
        private static void HideShowCellFromNestedCell(Cell cell, bool hide)
        {
            try
            {
                // Finds the table at the cell's nesting level, then looks at the cells at the
                // point just after it; those at a lower level are the enclosing cells. The walk
                // recurses until it reaches level 1, whose cell is hidden or shown.
                var table = cell.Range.Tables.Cast<Table>().Where(x => x.NestingLevel == cell.NestingLevel)?.FirstOrDefault();
                if (table != null)
                {
                    var innerRange = table.Range;
                    innerRange.Collapse(WdCollapseDirection.wdCollapseEnd); // do this in case the cell contains text after the table
                    if (innerRange.Cells.Count > 0)
                    {
                        foreach (Cell innerCell in innerRange.Cells)
                        {
                            if (innerCell.NestingLevel < cell.NestingLevel)
                            {
                                if (innerCell.NestingLevel == 1)
                                {
                                    innerCell.Range.Font.Hidden = hide ? -1 : 0;
                                }
                                else
                                {
                                    HideShowCellFromNestedCell(innerCell, hide);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /*
         * Gets company name of a selected recipient, getting name of the default company
         * if it exists or the first company of the list otherwise
         */
        public static string GetCompanyNameOfRecipient(SelectedContact selectedContact)
        {
            // The default company's name wins; with no default, or a default with a null name, the
            // first company's name is used; with no companies, the result is null.
            var name = selectedContact.Companies.FirstOrDefault(x => x.IsDefault)?.Name;
            if (name == null)
            {
                var firstCompany = selectedContact.Companies.FirstOrDefault();
                if (firstCompany == null)
                {
                    return null;
                }
                return firstCompany.Name;
            }
            return name;
        }

        /*
         * Gets phone of a selected recipient, getting default phone contact information
         * if it exists or the first phone of the list otherwise
         */
        public static string GetPhoneOfRecipient(SelectedContact selectedContact)
        {
            // Type is matched exactly and case-sensitively. A default "Phone" entry wins, else the
            // first "Phone" entry, else null; a default entry with null Details falls through to
            // the first entry.
            var phone = selectedContact.ContactInformations.FirstOrDefault(x => x.Type == "Phone" && x.IsDefault)?.Details;
            if (phone == null)
            {
                var firstPhone = selectedContact.ContactInformations.FirstOrDefault(x => x.Type == "Phone");
                if (firstPhone == null)
                {
                    return null;
                }
                return firstPhone.Details;
            }
            return phone;
        }

        /*
         * Gets email of a selected recipient, getting default email contact information
         * if it exists or the first email of the list otherwise
         */
        public static string GetEmailOfRecipient(SelectedContact selectedContact)
        {
            // Uses the same selection as GetPhoneOfRecipient, for "Email" entries.
            var email = selectedContact.ContactInformations.FirstOrDefault(x => x.Type == "Email" && x.IsDefault)?.Details;
            if (email == null)
            {
                var firstEmail = selectedContact.ContactInformations.FirstOrDefault(x => x.Type == "Email");
                if (firstEmail == null)
                {
                    return null;
                }
                return firstEmail.Details;
            }
            return email;
        }

        /*
         * Gets fax of a selected recipient, getting default fax contact information
         * if it exists or the first fax of the list otherwise
         */
        public static string GetFaxOfRecipient(SelectedContact selectedContact)
        {
            // Uses the same selection as GetPhoneOfRecipient, for "Fax" entries.
            var fax = selectedContact.ContactInformations.FirstOrDefault(x => x.Type == "Fax" && x.IsDefault)?.Details;
            if (fax == null)
            {
                var firstFax = selectedContact.ContactInformations.FirstOrDefault(x => x.Type == "Fax");
                if (firstFax == null)
                {
                    return null;
                }
                return firstFax.Details;
            }
            return fax;
        }

        /*
         * Constructs primary author's initials based off their name.
         * Used for the AUTHORS_INITIALS content control 
         */
        public static string GetAuthorInitials_Letter(AuthorWithPathsDTO author)
        {
            // Stored initials win. Otherwise, takes the first character of each space-separated
            // part of the first, middle and last names, keeping their case and skipping empty
            // parts. Example: "Ann Marie", no middle name and "Roe" give "AMR". A null author
            // gives null.
            if (author != null)
            {
                if (!string.IsNullOrWhiteSpace(author.Initials))
                {
                    return author.Initials;
                }
                var rFirst = author.FirstName;
                var rLast = author.LastName;

                var arrFirst = (rFirst + " " + author.MiddleName + " " + rLast).Split(' ');
                var rInitials = "";
                for (var j = 0; j < arrFirst.Length; j++)
                {
                    arrFirst[j] = arrFirst[j]?.Trim();
                    if (arrFirst[j].Length > 0)
                        rInitials += arrFirst[j][0];
                }
                return rInitials;
            }
            return null;
        }

        /*
         * Converts paragraph breaks to line breaks
         * "\r" -> "\v"
         * "\n" -> "\v"
         * "\r\n" -> "\v"
         */
        private static string ReplaceParagraphBreaksWithLineBreaks(this string input)
        {
            if (input == null)
            {
                return null;
            }
            // "\r\n" is replaced first, so each pair becomes one line break rather than two.
            return input.Replace("\r\n", "\v").Replace("\r", "\v").Replace("\n", "\v");
        }

        /*
         * Populates content controls in text boxes, including content controls of scanned letterheads (original graphics)
         * allowed per company settings (themes)
         */
        static public void PopulateLetterheadContentControls(Document document, int? savedOfficeLocationId, int? originalOfficeLocationId)
        {
            if (document != null)
            {
                // A saved location of 0 counts as none. The compound company is built for the
                // current author alone, since no authors are passed.
                savedOfficeLocationId = savedOfficeLocationId == 0 ? null : savedOfficeLocationId;
                var compoundCompany = GetCompoundCompany(null, document.GetDocumentLanguage(), savedOfficeLocationId, originalOfficeLocationId);
                var contentControlsLXTemplate = DocumentUtils.GetAllContentControls(document, "LX-TEMPLATE")?.ToList();
                var documentLanguage = document.GetDocumentLanguage();
                if (contentControlsLXTemplate != null && contentControlsLXTemplate.Count > 0)
                {
                    foreach (ContentControl cc in contentControlsLXTemplate)
                    {
                        // For each address-graphic control, old pictures are removed. If none
                        // remain and the company has a location, the control is emptied, the
                        // graphic for that location, company and document language is inserted
                        // from the returned path, and that file is deleted afterwards. A failure
                        // skips that control.
                        if (cc.Title == "Company Address (Graphic)")
                        {
                            try
                            {
                                if (cc.Range.InlineShapes.Count > 0)
                                {
                                    DeleteInlineShapes(cc.Range);
                                }
                                if (cc.Range.InlineShapes.Count == 0 && compoundCompany.DefaultLocationId != null)
                                {
                                    BaseUtils.UpdateContentControl(cc, "");
                                    var sectionPath = AdminPanelWebApi.GetCompanyLocationAddressGraphicUrl(compoundCompany.DefaultLocationId.Value, compoundCompany.Id, documentLanguage);
                                    if (!sectionPath.IsEmpty())
                                    {
                                        document.Application.ActiveWindow.ScrollIntoView(cc.Range.Sections[1].Range);
                                        cc.Range.InlineShapes.AddPicture(sectionPath);
                                        try
                                        {
                                            System.IO.File.Delete(sectionPath);
                                        }
                                        catch { }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
        }

        /*
         * Adds attention line to a range, where attention is the string with attention contents
         */
        private static void AddAttentionLineParagraphToEndOfRange(Range range, string attention, bool inCell = false, string attentionTranslation = "Attention:")
        {
            if (range != null && !String.IsNullOrEmpty(attention))
            {
                // Surrounding breaks are trimmed from the attention, and a new paragraph at the
                // end of the range holds the translation, a tab and the attention;
                // AttentionNotFound relies on that tab to recognise the line.
                attention = attention.Trim(new char[] { '\r', '\v', '\n' });
                var paragraphs = range.Paragraphs;
                var paragraph = paragraphs.Add(Missing.Value);
                // In a table cell, the new paragraph's text is set directly and the AttnLine style
                // is applied; a failure to apply the style is ignored.
                if (inCell)
                {
                    paragraph.Range.Text = attentionTranslation + "\t" + attention;
                    try
                    {
                        paragraph.Style = "AttnLine";
                    }
                    catch (Exception) { }

                }
                else
                {
                    // Outside cells, the text goes at the start of the new paragraph. If that
                    // fails and the preceding character is a paragraph or cell mark, the range is
                    // pulled back by one and the write is retried.
                    range.Collapse(WdCollapseDirection.wdCollapseEnd);
                    var paragraphRange = paragraph.Range;
                    paragraphRange.Collapse(WdCollapseDirection.wdCollapseStart);

                    try
                    {
                        paragraphRange.Text = attentionTranslation + "\t" + attention;
                    }
                    catch (Exception)
                    {
                        var beforeRange = paragraphRange.Duplicate;
                        beforeRange.MoveStart(WdUnits.wdCharacter, -1);
                        if (beforeRange.Text == "\r\a" || beforeRange.Text == "\r")
                        {
                            paragraphRange.MoveEnd(WdUnits.wdCharacter, -1);
                        }
                        paragraphRange.Text = attentionTranslation + "\t" + attention;
                    }

                    var rangeCopy = paragraphRange.Duplicate;
                    rangeCopy.Collapse(WdCollapseDirection.wdCollapseEnd);
                    rangeCopy.MoveEnd(WdUnits.wdCharacter, 1);
                    // If the inserted text is followed by a line break, the break is replaced with
                    // a paragraph break so the attention line ends its own paragraph.
                    if (rangeCopy.Text == "\v")
                    {
                        rangeCopy.Text = "\r\n";
                    }
                    try
                    {
                        paragraphRange.Paragraphs.First.Style = "AttnLine";
                    }
                    catch (Exception) { }
                }
            }
        }

        /*
         * Gets ranges of recipients in a content control
         */
        private static List<Range> GetRecipientRanges(Range input, string separator, string moveUntil)
        {
            // Walks forward: MoveEndUntil extends to the next moveUntil character. When the
            // characters there equal separator, the range so far is one recipient and the walk
            // restarts after the separator; otherwise it steps one character and keeps searching.
            // Example with separator "\r\r": "A\rB\r\rC" gives "A\rB" and "C".
            List<Range> result = new List<Range>();
            int max = input.End;
            Range range = input.Duplicate;
            range.Collapse(WdCollapseDirection.wdCollapseStart);
            int movedCount = 1;
            // Stops when MoveEndUntil finds no further character or the range passes the input's
            // end; the last piece, up to that end, is added after the loop.
            while (movedCount > 0 && range.End <= max)
            {
                movedCount = range.MoveEndUntil(moveUntil, Missing.Value);
                if (movedCount > 0 && range.End <= max)
                {
                    var rangeCopy = range.Duplicate;
                    rangeCopy.Collapse(WdCollapseDirection.wdCollapseEnd);
                    rangeCopy.MoveEnd(WdUnits.wdCharacter, separator.Length);
                    if (rangeCopy.Text == separator)
                    {
                        result.Add(range.Duplicate);
                        range.MoveEnd(WdUnits.wdCharacter, separator.Length);
                        range.Collapse(WdCollapseDirection.wdCollapseEnd);
                    }
                    else
                    {
                        range.MoveEnd(WdUnits.wdCharacter, 1);
                    }
                }
            }
            range.End = max;
            result.Add(range);
            return result;
        }

        /*
         * Gets the table that holds a horizontal Author Reference Block (ARB) bookmark, if any
         */
        private static Table GetARBTable(Bookmark arbt)
        {
            // Among the tables touching the bookmark, picks the one starting last at or before the
            // bookmark start. For tables with the same start, picks the one whose first cell ends
            // soonest while still covering the bookmark end. Returns null when no table qualifies.
            Microsoft.Office.Interop.Word.Table toReturn = null;
            var max = -1;
            var min = int.MaxValue;
            foreach (Table table in arbt.Range.Tables)
            {
                if (table.Range.Start > max && table.Range.Start <= arbt.Range.Start)
                {
                    max = table.Range.Start;
                    toReturn = table;
                    min = table.Cell(1, 1).Range.End;
                }
                else if (table.Range.Start == max && table.Cell(1, 1).Range.End < min && table.Cell(1, 1).Range.End >= arbt.Range.End)
                {
                    toReturn = table;
                    min = table.Cell(1, 1).Range.End;
                }
            }
            return toReturn;
        }

        /*
         * Deletes named ARBs if they are in a table and if they are horizontal
         */
        private static void DeleteARBCopiesTables(Document doc)
        {
            // Undoes the table layout made by CopyOriginalARB: each LXARBT bookmark marks cell
            // (1,1), and its text is put back after the table as the original block.
            var arbtPrefix = "LXARBT";
            var toDelete = doc.Bookmarks.Cast<Bookmark>().Where(x => x.Name.StartsWith(arbtPrefix));
            foreach (Bookmark b in toDelete)
            {
                Table table = GetARBTable(b);
                if (table != null)
                {
                    // The _ST_n suffix, one digit, carries the type from CopyOriginalARB. Bit 2
                    // set means the block kept its final mark; bit 1 means an extra paragraph was
                    // inserted. Example: "LXARBT_Sig_ST_3" becomes "LXARB_Sig_ST_3", type 3, and
                    // is restored as "LXARB_Sig".
                    string restoreBookmarkPattern = "_ST_(\\d)";
                    var bookmark1Name = b.Name.Replace("LXARBT", "LXARB");
                    var match = Regex.Match(bookmark1Name, restoreBookmarkPattern);
                    int type = 0;
                    string toReplaceInName = string.Empty;
                    if (match.Success && match.Groups.Count > 1)
                    {
                        int.TryParse(match.Groups[1].Value, out type);
                        toReplaceInName = match.Value;
                    }
                    var afterTable = table.Range.Paragraphs.Last.Next().Range;
                    afterTable.Collapse(WdCollapseDirection.wdCollapseStart);
                    var rangeWithText = b.Range.Duplicate;
                    if ((type & 2) > 0) //both were copied and one moved as more or less, so the old bookmark is not included
                    {
                        if (rangeWithText.Text.EndsWith("\r\a") || rangeWithText.Text.EndsWith("\a"))
                        {
                            rangeWithText.MoveEnd(WdUnits.wdCharacter, -1);
                        }
                    }
                    // The cell text, minus the cell mark when bit 2 is set, is copied with
                    // formatting just after the table. The table is then turned into text, and
                    // everything from there up to the copy is deleted, plus one more character
                    // before when bit 1 is set.
                    afterTable.FormattedText = rangeWithText.FormattedText;
                    var rangeToDelete = afterTable.Duplicate;
                    rangeToDelete.Collapse(WdCollapseDirection.wdCollapseEnd);
                    rangeToDelete.MoveStart(WdUnits.wdCharacter, -1);
                    var rangeToDestroy = table.ConvertToText(Missing.Value, Missing.Value);
                    rangeToDestroy.MoveEnd(WdUnits.wdCharacter, afterTable.Start - rangeToDestroy.End);
                    if ((type & 1) > 0)
                    {
                        rangeToDestroy.MoveStart(WdUnits.wdCharacter, -1);
                    }
                    rangeToDestroy.Delete();
                    if (toReplaceInName.Length > 0)
                    {
                        bookmark1Name = bookmark1Name.Replace(toReplaceInName, "");
                    }
                    // The restored block gets the original-style name without the _ST_ suffix, so
                    // CopyAllARBs treats it as an original again.
                    afterTable.Document.Bookmarks.Add(bookmark1Name, afterTable);
                }
            }
        }

        /*
         * Deletes named ARBs that were split into chunks and are not the original bookmark
         */
        private static void DeleteARBCopies(Document doc)
        {
            // Tables are restored first. Then every LXARBC copy is deleted from a list taken
            // before any deletion.
            DeleteARBCopiesTables(doc);
            var arbcPrefix = "LXARBC";
            var toDelete = doc.Bookmarks.Cast<Bookmark>().Where(x => x.Name.StartsWith(arbcPrefix));
            foreach (Bookmark b in toDelete.ToList())
            {
                Paragraph paragraphToDelete = null;
                Range toDelete2 = null;
                // For a copy that starts with a paragraph mark and is the highest-numbered copy in
                // its group, a following paragraph mark takes its last paragraph with it. If
                // instead a cell mark follows and the text spans more than one line, a range just
                // after it is also deleted.
                if (b.Range.Text.StartsWith("\r") || b.Range.Text.StartsWith("\r\n"))
                {
                    if (LastBookmarkCopy(b, toDelete))// the restore process deletes the last bookmark only partically so we delete it here
                    {
                        if (RangeNextCharacterIs(b.Range, "\r") || RangeNextCharacterIs(b.Range, "\r\n"))
                        {
                            paragraphToDelete = b.Range.Paragraphs.Last;
                        }
                        if (RangeNextCharacterIs(b.Range, "\r\a") && NrOfNewLinesInText(b.Range.Text) > 1)
                        {
                            toDelete2 = b.Range.Duplicate;
                            toDelete2.Collapse(WdCollapseDirection.wdCollapseEnd);
                            toDelete2.MoveEnd(WdUnits.wdCharacter, 1);
                        }
                    }
                }
                // A failure while deleting is ignored, leaving that copy in place.
                try
                {
                    b.Range.Delete();
                    if (paragraphToDelete != null)
                    {
                        paragraphToDelete.Range.Delete();
                    }
                    if (toDelete2 != null)
                    {
                        toDelete2.MoveEnd(WdUnits.wdCharacter, -1);
                        toDelete2.Delete();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /*
         * Counts how many rows a range's text has
         */
        private static int NrOfNewLinesInText(string text)
        {
            // Counts paragraph marks but not cell marks: "A\rB\r\a" gives 1.
            if (text != null)
            {
                text = text.Replace("\r\a", "");
                return text.Where(x => x == '\r').Count();
            }
            return 0;
        }

        /* 
         * Checks if range next character is "str",
         * to determine if the bookmark portion its related ARB includes the paragraph mark
         */
        private static bool RangeNextCharacterIs(Range range, string str)
        {
            // Works on a duplicate, so the caller's range is not moved.
            range = range.Duplicate;
            range.Collapse(WdCollapseDirection.wdCollapseEnd);
            range.MoveEnd(WdUnits.wdCharacter, 1);
            return range.Text == str;
        }

        /*
         * Checks if a bookmarks's name name represents the last ARB copy required,
         * to see if the last paragraph mark of the range needs to be deleted
         */
        private static bool LastBookmarkCopy(Bookmark bookmark, IEnumerable<Bookmark> toDelete)
        {
            // Splits the name at its last underscore into a group prefix and a number:
            // "LXARBC_Sig_3" gives "LXARBC_Sig_" and 3. Returns false if any bookmark in the group
            // has a higher number; a suffix that is not a number parses as 0.
            string name = bookmark.Name;
            string withoutNumber = name.Substring(0, name.LastIndexOf('_')) + "_";
            int.TryParse(name.Substring(withoutNumber.Length), out int currentNumber);
            foreach (Bookmark b in toDelete)
            {
                if (b.Name.StartsWith(withoutNumber))
                {
                    int.TryParse(b.Name.Substring(withoutNumber.Length), out int bookmarkNumber);
                    if (bookmarkNumber > currentNumber)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /*
         * Removes empty authors when generating ARBs
         */
        private static void RemoveEmptyAuthors(List<AuthorWithPathsDTO> authors)
        {
            // Removes authors with blank first and last names, from the end backwards, but stops
            // removing once one author is left: two blank authors leave the first.
            for (int i = authors.Count - 1; i >= 0; i--)
            {
                if (String.IsNullOrWhiteSpace(authors[i].FirstName) && String.IsNullOrWhiteSpace(authors[i].LastName) && authors.Count > 1)
                {
                    authors.RemoveAt(i);
                }
            }
        }

        /*
         * Copies the original ARB (if more than one author selected) to be pasted as many times as needed
         */
        private static List<Bookmark> CopyOriginalARB(Document doc, Bookmark bm, int nrOfAuthors, string separator, List<string> readdedBookmarks = null)
        {
            List<Bookmark> result = new List<Bookmark>();
            // With fewer than two authors, nothing is copied and the list is empty. Otherwise,
            // copies are bookmarked as LXARBC, then the rest of the original name, an underscore
            // and the author index from 1.
            if (nrOfAuthors > 1)
            {
                string newBookmarkName = "LXARBC" + bm.Name.Substring("LXARB".Length) + "_";
                bool includesClosing = ARBIncludesClosing(bm);
                var originalARBRange = bm.Range;
                // Uses the table layout when the block holds a Closing control and the author
                // count reaches MinClosingBlockCountForHorizontal; otherwise copies follow the
                // original inline.
                if (includesClosing && nrOfAuthors >= CommonSettings.MinClosingBlockCountForHorizontal)
                {
                    // type tells DeleteARBCopiesTables how to rebuild: 2 for a block whose final
                    // mark stays, plus 1 when an extra paragraph is inserted, minus 2 when the
                    // final mark is cut off.
                    int type = 2;
                    string arbTablePrefix = bm.Name.Replace("LXARB_", "LXARBT_");
                    var tmp = originalARBRange.Duplicate;
                    tmp.Collapse(WdCollapseDirection.wdCollapseStart);
                    // Rows rounded up: 5 authors in 2 columns give 3 rows.
                    int rowCount = ((nrOfAuthors - 1) / CommonSettings.HorizontalClosingBlocksColumnCount) + 1;
                    tmp.InsertParagraphBefore(); //add paragraph to make sure we don't get text outside the table
                    tmp.Paragraphs.First.Style = originalARBRange.Paragraphs.Last.Style as Style;
                    if (!String.IsNullOrWhiteSpace(tmp.Paragraphs.First.Range.Text)) // paragraph before was not empty
                    {
                        tmp.Collapse(WdCollapseDirection.wdCollapseEnd);
                        tmp.InsertParagraphAfter(); //add paragraph to make sure there is no text before the table
                        originalARBRange.MoveStart(WdUnits.wdCharacter, 1);
                        type += 1;
                    }
                    // Moves the block's start past the paragraph inserted before it.
                    originalARBRange.MoveStart(WdUnits.wdCharacter, 1);
                    var originalARBRangeWithoutParaMark = originalARBRange.Duplicate;
                    Range ParaMarkRange = null;
                    // A trailing paragraph or cell mark is kept out of the copied text and deleted
                    // from the document once the text is captured.
                    if (originalARBRangeWithoutParaMark.Text.EndsWith("\r\n") || originalARBRangeWithoutParaMark.Text.EndsWith("\r") || originalARBRangeWithoutParaMark.Text.EndsWith("\a") || originalARBRangeWithoutParaMark.Text.EndsWith("\r\a"))
                    {
                        ParaMarkRange = originalARBRangeWithoutParaMark.Duplicate;
                        ParaMarkRange.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd);
                        ParaMarkRange.MoveStart(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, -1);
                        originalARBRangeWithoutParaMark.MoveEnd(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, -1);
                        type -= 2;
                    }
                    var formattedText = originalARBRangeWithoutParaMark.FormattedText;
                    try
                    {
                        if (ParaMarkRange != null)
                        {
                            ParaMarkRange.Delete();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    tmp = tmp.Paragraphs.First.Range;
                    tmp.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart);
                    // Adds the table at the inserted paragraph and deletes the paragraph after the
                    // table. Cell (1,1) gets the original text, and author i goes to row i /
                    // columns + 1, column i % columns + 1; with 2 columns, author 3 goes to row 2,
                    // column 2.
                    var table = tmp.Document.Tables.Add(tmp, rowCount, CommonSettings.HorizontalClosingBlocksColumnCount);
                    var paraAfter = table.Range.Paragraphs.Last.Next().Range;
                    paraAfter.Delete();
                    table.Cell(1, 1).Range.FormattedText = formattedText;
                    for (int i = 1; i < nrOfAuthors; i++)
                    {
                        int row = (i / CommonSettings.HorizontalClosingBlocksColumnCount) + 1;
                        int column = (i % CommonSettings.HorizontalClosingBlocksColumnCount) + 1;
                        table.Cell(row, column).Range.FormattedText = formattedText;
                        result.Add(tmp.Document.Bookmarks.Add(newBookmarkName + i, table.Cell(row, column).Range));
                    }
                    table.LeftPadding = 0f;
                    table.RightPadding = 0f;
                    BaseUtils.AdjustTableParagraphSpacing(table);
                    // Deletes the original bookmark and range. The LXARBT bookmark on cell (1,1),
                    // carrying _ST_ and the type, is put first in the list so that list index
                    // equals author index.
                    bm.Delete();
                    originalARBRange.Delete();
                    arbTablePrefix = arbTablePrefix + "_ST_" + type.ToString();
                    result.Insert(0, tmp.Document.Bookmarks.Add(arbTablePrefix, table.Cell(1,1).Range));
                }
                else
                {
                    // Inline layout: the original bookmark is author 0, and each copy is pasted
                    // after the previous one, preceded by the separator, with its bookmark
                    // covering both. A "\r" separator is left out when the block already ends with
                    // a paragraph or cell mark.
                    var formattedText = originalARBRange.FormattedText;
                    var tmp = originalARBRange.Duplicate;
                    tmp.Collapse(WdCollapseDirection.wdCollapseEnd);
                    result.Add(bm);
                    var ignoreLastChars = new List<string>() { "\r", "\r\n", "\a", "\r\a" };
                    for (int i = 1; i < nrOfAuthors; i++)
                    {
                        int move = 0;
                        if (!String.IsNullOrEmpty(separator))
                        {
                            if (separator != "\r" || !ignoreLastChars.Any(x => originalARBRange.Text.EndsWith(x)))
                            {
                                tmp.Text = separator;
                                move = tmp.Characters.Count;
                                tmp.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd);
                            }
                        }
                        tmp.FormattedText = formattedText;
                        tmp.MoveStart(WdUnits.wdCharacter, -move);
                        result.Add(doc.Bookmarks.Add(newBookmarkName + i, tmp));
                        tmp.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd);
                    }
                }
            }
            return result;
        }

        /*
         * Checks if ARB range includes closing content control
         */
        private static bool ARBIncludesClosing(Bookmark bm)
        {
            // Only a Closing control tagged LX-TEMPLATE counts.
            return bm.Range.ContentControls.Cast<ContentControl>().Any(x => x.Title == "Closing" && x.Tag == "LX-TEMPLATE");
        }

        /*
         * Copies all ARBs, to be pasted as many times as needed
         */
        private static List<List<Bookmark>> CopyAllARBs(Document doc, PaneDTO paneDTO)
        {
            // Order matters: empty authors are removed and earlier copies are restored and deleted
            // before the originals are copied, so each run starts from one block per original
            // bookmark. Each LXARB bookmark, including LXARBS ones but not LXARBC copies, yields a
            // list whose index i is author i.
            if (paneDTO.Authors?.Count > 0)
            {
                RemoveEmptyAuthors(paneDTO.Authors);
            }
            DeleteARBCopies(doc);//delete copies from previous try
            List<List<Bookmark>> result = new List<List<Bookmark>>();
            foreach (Bookmark b in doc.Bookmarks.Cast<Bookmark>().ToList()) //read bookmarks after ARBC were deleted
            {
                if (b.Name.StartsWith("LXARB") && !b.Name.StartsWith("LXARBC"))
                {
                    string separator = GetARBSeparator(b);
                    var bookmarkList = CopyOriginalARB(doc, b, paneDTO.Authors?.Count ?? 0, separator);
                    result.Add(bookmarkList);
                }
            }
            return result;
        }

        /*
         * Gets the bookmark's separator, if "LXARBS" and its subsequent data is found,
         * or return "\r" if the bookmark includes its "LXARB" paragraph mark
         */
        private static string GetARBSeparator(Bookmark bm)
        {
            // An LXARBS name carries the separator as character codes joined by 'a' and ending at
            // an underscore: "LXARBS13a10_Sig" gives codes 13 and 10, which is "\r\n". Non-numeric
            // pieces are skipped, and no underscore gives an empty separator. Without LXARBS, a
            // block not ending in a paragraph mark gets "\r", and any other block gets nothing.
            var name = bm.Name;
            var idx = name.IndexOf("LXARBS");
            if (idx >= 0)
            {
                var separator = name.Substring(idx + "LXARBS".Length);
                var endIdx = separator.IndexOf("_");
                if (endIdx >= 0)
                {
                    var chars = separator.Substring(0, endIdx).Split('a');
                    string resultA = string.Empty;
                    foreach (var charStr in chars)
                    {
                        if (int.TryParse(charStr, out int charResult))
                        {
                            resultA += ((char)charResult).ToString();
                        }
                    }
                    return resultA;
                }
            }
            else
            {
                if (!BookmarkEndsInParagraphMark(bm)) //ARBs need to be separated by a paragraph mark anyways
                {
                    return "\r";
                }
            }
            return string.Empty;
        }

        /*
         * Checks if a range ends in a paragraph mark
         */
        private static bool BookmarkEndsInParagraphMark(Bookmark bm)
        {
            var range = bm.Range;
            return range.Text.EndsWith("\r") || range.Text.EndsWith("\r\n");
        }

        /*
         * Gets author index, denoted by the order of the ARBs and the content control being within the range of the first matched one ARB
         */
        private static int GetAuthorIndex(ContentControl cc, List<List<Bookmark>> arbs)
        {
            // Returns the position inside the first ARB list whose bookmark range contains the
            // control, which is the author index CopyOriginalARB gave it; returns -1 when no
            // bookmark contains it.
            foreach (List<Bookmark> arb in arbs)
            {
                for (int i = 0; i < arb.Count; i++)
                {
                    if (cc.Range.InRange(arb[i].Range))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /*
         * Gets the author from the provided authors array. If date, then matches based off order of authors
         * e.g. 1st author will be assigned 1st available date and 2nd author will be assigned 2nd available date.
         */
        private static AuthorWithPathsDTO GetAuthorToUse(ContentControl cc, List<List<Bookmark>> arbs, PaneDTO paneDTO)
        {
            // A found index selects that author; an empty author list gives null.
            int authorIndexWhereBookmarkIsFound = GetAuthorIndex(cc, arbs);
            if (authorIndexWhereBookmarkIsFound >= 0)
            {
                if (paneDTO.Authors?.Count == 0)
                {
                    return null;
                }
                return paneDTO.Authors[authorIndexWhereBookmarkIsFound];
            }
            // No closings where found (probably closing already inserted or ARB is in header/footer)
            return paneDTO.Authors?.FirstOrDefault();
        }
        #endregion

        /// <summary>
        /// The value a template pane writes into the content control of the title; null for a
        /// control the pane does not fill.
        /// </summary>
        private static string PaneValueOf(string title, PaneDTO paneDTO)
        {
            switch (title)
            {
                case "Our File Number Tag": case "File No. Tag": case "File Number Tag": return paneDTO.FileNumberTagSetting;
                case "Our File Number": case "File Number": return paneDTO.FileNumber;
                case "Their File Number": case "Client File Number": return paneDTO.ClientFileNumber;
                case "No. of Pages": return paneDTO.NoOfPages;
                // Delivery and Handling are upper-cased when their AllCaps flags are set.
                case "Delivery": return paneDTO.DeliveryAllCaps ? paneDTO.Delivery?.ToUpper() : paneDTO.Delivery;
                case "Handling": return paneDTO.HandlingAllCaps ? paneDTO.Handling?.ToUpper() : paneDTO.Handling;
                case "Salutation": return paneDTO.Salutation;
                case "Re Line": return paneDTO.ReLine;
                case "Closing": return paneDTO.Closing;
                case "Courtesy Copy": return paneDTO.CC;
                case "Blind Copy": return paneDTO.BCC;
                case "Office Location": return paneDTO.OfficeLocation;
                case "Attention": return paneDTO.Attention;
                case "Enclosure": return paneDTO.Enclosures;
                case "To (Fax Number)": return paneDTO.FaxNumber;
                case "To (Phone Number)": return paneDTO.PhoneNumber;
                case "To (Company)": return paneDTO.Firm;
                case "Author's Initials": case "Initials": return paneDTO.Initials;
                case "Author": case "Author Name": return paneDTO.Author?.FullName;
                case "Date":
                    // An unset date (default DateTime) gives null, so the date control is not
                    // touched. Otherwise, the date is formatted with DateFormat, or the culture's
                    // long date pattern, in the culture named by CultureId or the current one.
                    if (paneDTO.Date == default(DateTime)) return null;
                    CultureInfo culture = string.IsNullOrWhiteSpace(paneDTO.CultureId) ? CultureInfo.CurrentCulture : CultureInfo.CreateSpecificCulture(paneDTO.CultureId);
                    return paneDTO.Date.ToString(string.IsNullOrWhiteSpace(paneDTO.DateFormat) ? culture.DateTimeFormat.LongDatePattern : paneDTO.DateFormat, culture);
                default: return null;
            }
        }

        /// <summary>
        /// Fills a template from its pane (only the controls in UsedContentControls while that is
        /// set): each LX-TEMPLATE control by its title (a field left
        /// empty takes its line out where the firm hides empty fields), the recipients into the
        /// recipient blocks (letters lay several recipients out as the pane settings say), and
        /// keeps the closing controls found in ClosingsFound. A closing left empty in the pane
        /// takes the one of the data-fill answers.
        /// </summary>
        public static void InsertGeneralTemplateDTO(Document document, PaneDTO paneDTO, TemplateType? templateType, PaneSettings paneSettings,
            string[] attentions = null, PaneDTO answers = null, bool locationChanged = false)
        {
            if (paneDTO == null)
            {
                return;
            }
            // A blank closing in the pane is replaced, in the DTO itself, by the answers' closing,
            // which may be null.
            if (string.IsNullOrWhiteSpace(paneDTO.Closing))
            {
                paneDTO.Closing = answers?.Closing;
            }
            // Takes only LX-TEMPLATE controls, further limited to UsedContentControls when that is
            // set; a null result becomes an empty list.
            var controls = DocumentUtils.GetAllContentControls(document, "LX-TEMPLATE")?.Where(x => x.Tag == "LX-TEMPLATE" && (UsedContentControls == null || UsedContentControls.Contains(x))).ToList() ?? new List<ContentControl>();
            // Set before filling, so it lists the filtered Closing controls whatever values they
            // get.
            ClosingsFound = controls.Where(x => x.Title == "Closing").ToList();
            foreach (ContentControl cc in controls)
            {
                if (cc.Title == "Recipient(s)" || cc.Title == "Address(es)" || cc.Title == "To")
                {
                    // Letters with pane settings get the table-or-paragraph layout, with the
                    // Attention flag true when any filtered control is titled Attention. Other
                    // templates get the recipients as text with "\r\n" turned into "\r".
                    if (templateType == TemplateType.Letter && paneSettings != null)
                    {
                        InsertLetterRecipients(document, paneDTO, paneSettings, controls.Any(x => x.Title == "Attention"), attentions ?? new string[0], cc);
                    }
                    else
                    {
                        BaseUtils.UpdateContentControl(cc, (paneDTO.Recipients ?? "").Replace("\r\n", "\r").SpaceIfEmpty());
                    }
                    continue;
                }
                string value = PaneValueOf(cc.Title, paneDTO);
                // Controls the pane does not fill are left as they are; Closing is written even
                // when its value is null.
                if (value == null && cc.Title != "Closing")
                {
                    continue;
                }
                // Titles in FillAndHideGeneralContentControlTitles hide their line when empty;
                // other titles are written directly.
                if (FillAndHideGeneralContentControlTitles.Contains(cc.Title))
                {
                    FillAndHide(cc, value);
                }
                else
                {
                    BaseUtils.UpdateContentControl(cc, value.SpaceIfEmpty());
                }
            }
        }

        /// <summary>
        /// Fills a labels template: one recipient (blocks separated by a blank line, or the first
        /// one on every label) per "Recipient" (the designer's title), "Address(es)" or
        /// "Recipient(s)" control from the starting label,
        /// each repeated the number of copies; labels before the start and after the last stay
        /// empty. The labels page is copied as often as the labels need.
        /// </summary>
        public static void InsertLabelTemplateDTO(Document document, PaneDTO paneDTO, bool documentChanged)
        {
            // Blocks are split on blank lines, including lines holding only whitespace. Newlines
            // inside a block become paragraph marks, and blank blocks are dropped.
            var recipients = System.Text.RegularExpressions.Regex.Split((paneDTO.Recipients ?? "").Replace("\r\n", "\n"), "\n\\s*\n")
                .Select(r => r.Trim('\n').Replace("\n", "\r")).Where(r => r.Trim().Length > 0).ToList();
            var labels = new List<string>();
            foreach (string recipient in recipients)
            {
                // Each recipient is repeated LabelCopies times, and at least once: 2 recipients
                // with 3 copies give 6 labels.
                labels.AddRange(Enumerable.Repeat(recipient, Math.Max(1, paneDTO.LabelCopies ?? 1)));
            }
            int start = Math.Max(1, paneDTO.StartAtLabelNumber);
            Func<List<ContentControl>> labelControls = () => DocumentUtils.GetAllContentControls(document, "LX-TEMPLATE")
                .Where(x => x.Title == "Address(es)" || x.Title == "Recipient(s)" || x.Title == "Recipient").ToList();
            int perPage = labelControls().Count;
            // With no recipient-titled controls, nothing is filled and no pages are copied.
            if (perPage == 0)
            {
                return;
            }
            DeleteExtraLabelsPages(document);
            // Labels needed: one page's worth when every label takes the first recipient, else the
            // skipped labels plus all labels. Pages are rounded up: with 10 controls, start 8 and
            // 5 labels, needed is 12 and (12 + 9) / 10 = 2 pages.
            int needed = paneDTO.UseFirstRecipient ? perPage : start - 1 + labels.Count;
            CopyLabelsPage(document, Math.Max(1, (needed + perPage - 1) / perPage));
            // Read again, since the copied pages add controls.
            var controls = labelControls();
            for (int i = 0; i < controls.Count; i++)
            {
                // Control i holds label number i + 1. Before start it gets null; from start it
                // takes labels[i + 1 - start] until they run out. Example with start 3: controls 0
                // and 1 stay empty and control 2 gets labels[0]. With UseFirstRecipient, every
                // control gets the first recipient.
                string text = paneDTO.UseFirstRecipient ? recipients.FirstOrDefault()
                    : i + 1 >= start && i + 1 - start < labels.Count ? labels[i + 1 - start] : null;
                BaseUtils.UpdateContentControl(controls[i], text.SpaceIfEmpty());
            }
        }
    }
}
