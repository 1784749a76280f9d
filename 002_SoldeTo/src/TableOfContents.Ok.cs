/*
 * Builds the whole table of contents inside one undo step. It first picks the range, then adds the
 * title paragraph and its content control, the caption paragraph and the TOC field, and finally
 * puts the bookmark over all of it. It uses DOC, app, lists and the style switches that
 * ReadTocStylesProperties set up earlier.
 */
using System.Linq;
using System.Windows;
using Microsoft.Office.Interop.Word;
using SoldeTo.Util;

namespace SoldeTo
{
    public partial class TableOfContents
    {
        /// <summary>
        /// Inserts the table of contents where Position says (or in place of the table the cursor
        /// is in): the title in a content control whose Tag keeps the dialog's settings, the page
        /// caption, then the TOC field (its styles set as chosen) from outline levels, the per-level styles and, when chosen,
        /// run-in headings (TC fields); levels without page numbers get the \n switch. The whole
        /// is bookmarked "TOC_…" so the dialog finds it again.
        /// </summary>
        internal void OK_Button(object sender, RoutedEventArgs e)
        {
            using (new DocumentUndoTransaction("Table of Contents"))
            {
                Range range;
                // When an existing table is being edited, its bookmarked range is emptied and
                // reused, so the new table takes the old one's place.
                if (currentTocBookmark != null)
                {
                    range = TrimmedCurrentTocBookmarkRange;
                    range.Text = string.Empty;
                }
                else
                {
                    // A null selection and InsertAtCursor both take the default branch. That
                    // branch collapses the selection to its start, so any selected text stays in
                    // place.
                    switch (Position.SelectedValue as PositionEnum?)
                    {
                        case PositionEnum.InsertAtBeginning:
                            range = DOC.Range(0, 0);
                            break;
                        case PositionEnum.InsertAtEnd:
                            range = DOC.Content;
                            range.Collapse(WdCollapseDirection.wdCollapseEnd);
                            break;
                        default:
                            range = ThisAddIn.Instance.Application.Selection.Range;
                            range.Collapse(WdCollapseDirection.wdCollapseStart);
                            break;
                    }
                }
                // The start is noted before anything is inserted, so the final bookmark runs from
                // the title to the end of the field.
                int start = range.Start;

                range.InsertParagraphAfter();
                Range titleRange = range.Paragraphs[1].Range;
                titleRange.set_Style(GetOrCreateTocTitleStyle());
                titleRange.ParagraphFormat.Alignment = TOCAlignmentCenter.IsChecked == true ? WdParagraphAlignment.wdAlignParagraphCenter : WdParagraphAlignment.wdAlignParagraphLeft;
                // Dropping the paragraph mark from the range means the title text replaces only
                // the characters, and the paragraph with its style and alignment survives.
                titleRange.MoveEnd(WdUnits.wdCharacter, -1);
                titleRange.Text = TitleTB.Text;
                ContentControl title = DOC.ContentControls.Add(WdContentControlType.wdContentControlRichText, titleRange);
                title.Title = TITLE_TAG;
                // The Tag carries the dialog's serialized settings, so the dialog can read them
                // back when it opens on this table again.
                title.Tag = SerializeData();

                Range tocRange = title.Range.Paragraphs[1].Range;
                tocRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                tocRange.InsertParagraphAfter();
                InsertPageOrSectionCaption(DOC, tocRange.Paragraphs[1].Range);
                // The field goes at the start of the last paragraph after the caption, so the
                // caption sits above the table.
                tocRange = DOC.Range(tocRange.Paragraphs.Last.Range.Start, tocRange.Paragraphs.Last.Range.Start);

                // The styles are written before the field is added, so the new table is built with
                // them.
                ApplyTocStyles();
                string separator = ThisAddIn.InternationalWdListSeparator;
                // Each style name is paired with its 1-based level, and any separator inside a
                // name is escaped. With separator "," and lists [["Title"],["Sub,Head"]], the
                // result is "Title,1,Sub\,Head,2".
                string addedStyles = string.Join(separator, lists.SelectMany((styles, level) => styles.Select(style => style.Replace(separator, "\\" + separator) + separator + (level + 1))));
                Microsoft.Office.Interop.Word.TableOfContents toc = DOC.TablesOfContents.Add(tocRange,
                    UseHeadingStyles: UseHeadingStyles && OutlineLevel.IsChecked == true,
                    UpperHeadingLevel: 1,
                    LowerHeadingLevel: (int)OutlineLevels.SelectedItem,
                    UseFields: UseRunInHeadings.IsChecked == true,
                    AddedStyles: UseOtherStyles ? addedStyles : string.Empty,
                    UseHyperlinks: true,
                    UseOutlineLevels: OutlineLevel.IsChecked == true);
                toc.TabLeader = (WdTabLeader)GetTabLeaderBasedOnSelection(0);
                RemovePageNumberingForLevels(toc);
                // This is null if the new table's range holds no TOC field.
                CreatedTOCField = toc.Range.Fields.Cast<Field>().FirstOrDefault(f => f.Type == WdFieldType.wdFieldTOC);

                Range whole = DOC.Range(start, toc.Range.End);
                // The old bookmark is removed before the new name is added, so only one "TOC_"
                // bookmark marks the table.
                if (currentTocBookmark != null)
                {
                    currentTocBookmark.Delete();
                    currentTocBookmark = null;
                }
                DOC.Bookmarks.Add(GenerateBookmarkName(), whole);
            }
            Close();
        }
    }
}
