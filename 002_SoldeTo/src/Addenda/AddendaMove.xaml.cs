using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Addenda.Model;
using SoldeTo.Common;
using SoldeTo.Util;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Addenda;

public partial class AddendaMove
{
    #region variables

    /// <summary>
    /// Built once in the constructor, in document order. OK looks sections up here by display name,
    /// so two addenda with the same title both resolve to the first one.
    /// </summary>
    private List<AddendaSection> AddendaSections;
    private AddendaOptions addendaOptions;

    #endregion

    #region public methods

    public AddendaMove()
    {
        InitializeComponent();

        addendaOptions = new AddendaOptions();
        addendaOptions.LoadOptionsFromRegistry();

        // ReadAddendasFromPage also fills the list box, so it must run after InitializeComponent.
        AddendaSections = ReadAddendasFromPage();
    }

    /// <summary>
    /// Collects every content control titled "Addenda title" and records the section holding its
    /// first paragraph. The returned list and the list box items are added in the same order.
    /// </summary>
    public List<AddendaSection> ReadAddendasFromPage()
    {
        var addendaSections = new List<AddendaSection>();

        var contentControls = ThisAddIn.Instance.Application.ActiveDocument?.ContentControls;

        if (contentControls != null && contentControls.Count > 0)
        {
            foreach (Word.ContentControl cc in contentControls)
            {
                if (cc.Title == "Addenda title" && cc.Range.Paragraphs[1] != null)
                {
                    var addendaTitleRange = cc.Range.Paragraphs[1].Range;

                    // Strips paragraph marks, line breaks, tabs and the break character so the
                    // name matches the list box text exactly; OK_Click relies on that equality to
                    // find the section.
                    var addendaName = addendaTitleRange.Text.Replace("\r", "").Replace("\n", "").Replace("\t", "")
                        .Replace("\u000C", "").Trim();

                    addendaSections.Add(new AddendaSection
                    {
                        Name = addendaName,
                        Section = addendaTitleRange.Sections[1]
                    });

                    ListOfAddendums.Items.Add(new ListBoxItem { Content = addendaName, AllowDrop = true });
                }
            }
        }

        return addendaSections;
    }

    #endregion

    #region interfaces implementations

    /// <summary>
    /// Rebuilds the addenda in list box order. Each one is copied in front of the section after the
    /// last addendum, and then its original is deleted. All of this is one undo step.
    /// </summary>
    private void OK_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            using (new DocumentUndoTransaction("Addenda Move"))
            {
                var doc = ThisAddIn.Instance.Application.ActiveDocument;
                var items = ListOfAddendums?.Items;

                if (doc != null && AddendaSections != null && AddendaSections.Count > 0 && items != null &&
                    items.Count > 0)
                {
                    // This is the last addendum in document order, not list order; the reordered
                    // copies land right after it.
                    var lastSection = AddendaSections.LastOrDefault()?.Section;

                    if (lastSection != null)
                    {
                        var range = lastSection.Range;
                        range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        // Widens the collapsed range back one character to test whether the
                        // section already ends with a break character.
                        range.MoveStart(Word.WdUnits.wdCharacter, -1);

                        if (range.Text != "\u000C")
                        {
                            range.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                            // Guarantees a following section to paste in front of, even when the
                            // last addendum ends the document.
                            range.InsertBreak(Word.WdBreakType.wdSectionBreakNextPage);
                        }

                        // Index + 1 exists because of the break check above.
                        var nextSection = doc.Sections[lastSection.Index + 1];

                        if (nextSection != null)
                        {
                            var i = 0;
                            foreach (ListBoxItem item in items)
                            {
                                try
                                {
                                    var listForMoveListItemContent = item.Content.ToString();
                                    if (!string.IsNullOrEmpty(listForMoveListItemContent))
                                    {
                                        var sectionToBeMoved = AddendaSections.FirstOrDefault(x =>
                                            x.Name == listForMoveListItemContent);

                                        sectionToBeMoved.Section.Range.Copy();
                                        // Pasting at the start of nextSection puts the copy in a
                                        // new section just before it, so Index - 1 below always
                                        // addresses the copy just pasted.
                                        nextSection.Range.Paste();

                                        // Bookmarks.Add with an existing name relocates that
                                        // bookmark, so the addenda bookmark moves onto the copy
                                        // before the original is deleted.
                                        doc.Sections[nextSection.Index - 1].Range.Bookmarks.Add(Utils
                                            .GetAddendaBookmarkFromBookmarks(
                                                sectionToBeMoved.Section.Range.Bookmarks));

                                        var hiddenParagraphBookmarks = doc.Sections[nextSection.Index - 1].Range
                                            .Bookmarks.Cast<Word.Bookmark>().ToList().Where(
                                                x => x.Name.StartsWith("LX_SPCHND_"));

                                        // Each moved section gets one LX_SPCHND_ marker bookmark.
                                        // A failure to add it is ignored so the move continues.
                                        if (!hiddenParagraphBookmarks.Any())
                                        {
                                            try
                                            {
                                                var name = SoldeTo.Windows.SpecialSectionHandling.AddControlNumber("LX_SPCHND_" + "plain");
                                                doc.Sections[nextSection.Index - 1].Range.Bookmarks.Add(name);
                                            }
                                            catch (Exception)
                                            {
                                                // ignored
                                            }
                                        }


                                        // The first-page and primary headers and footers are
                                        // copied one by one. After each paste, the last paragraph
                                        // of the target is trimmed.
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

                                        // The original is deleted only after its body and
                                        // headers/footers have been copied, because they are read
                                        // from it above.
                                        sectionToBeMoved.Section.Range.Delete();

                                        // For the last item only, deletes the closing break
                                        // character of the last pasted section.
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

                                // i counts every item, including failed or skipped ones, so the
                                // last-item check matches the list position.
                                i++;
                            }

                            // Indexes are renumbered before cross-references so the references
                            // pick up the new numbers. Otherwise only the references are
                            // refreshed.
                            if (ReNumberAddenda.IsChecked.GetValueOrDefault())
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
            SoldeTo.Common.Logger.LogException(exception);
        }

        // Reached on success, on error and when there is nothing to move.
        Close();
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
    

    /// <summary>
    /// Moves the selected item up one place by replacing it with a new ListBoxItem that carries
    /// only Content and IsSelected.
    /// </summary>
    private void UpClick(object sender, RoutedEventArgs e)
    {
        var index = ListOfAddendums.SelectedIndex;

        // SelectedIndex is -1 with no selection, so nothing happens then, nor for the top item.
        if (index - 1 >= 0 && ListOfAddendums.Items.Count > index)
        {
            // With no SelectedValuePath set, SelectedValue is the ListBoxItem itself.
            var content = ListOfAddendums.SelectedValue as ListBoxItem;

            var newItem = new ListBoxItem
            {
                Content = content.Content,
                IsSelected = content.IsSelected
            };

            ListOfAddendums.Items.RemoveAt(index);
            ListOfAddendums.Items.Insert(index - 1, newItem);
        }
    }

    /// <summary>
    /// Mirror of UpClick. No selection (-1) and the bottom item are left alone.
    /// </summary>
    private void DownClick(object sender, RoutedEventArgs e)
    {
        var index = ListOfAddendums.SelectedIndex;

        if (index >= 0 && ListOfAddendums.Items.Count > (index + 1))
        {
            var content = ListOfAddendums.SelectedValue as ListBoxItem;

            var newItem = new ListBoxItem
            {
                Content = content.Content,
                IsSelected = content.IsSelected
            };

            ListOfAddendums.Items.RemoveAt(index);
            ListOfAddendums.Items.Insert(index + 1, newItem);
        }
    }

    #endregion
}
