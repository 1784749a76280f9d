using System;
using System.Collections.Generic;
using System.Windows;
using SoldeTo.Util;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Addenda;

using System.Windows.Controls;

public partial class AddendaXRef
{
    #region variables

    /// <summary>
    /// Maps an addenda name to its titles, range and bookmark.
    /// </summary>
    public AllOfAddendumClass InitAddendums = new AllOfAddendumClass();

    #endregion
    #region public methods

    public class ForAllSectionClass
    {
        public string newtitle;

        public string OldTitle;

        public string name;

        public Word.Range range;

        public Word.Bookmark bookmark { get; set; }
    }
    public class AllOfAddendumClass
    {
        private List<ForAllSectionClass> all_sections = new List<ForAllSectionClass>();

        /// <summary>
        /// The getter returns the first entry with that name, or null. The setter stamps the key
        /// into value.name and appends without replacing, so a repeated key keeps returning the
        /// earlier entry.
        /// </summary>
        public ForAllSectionClass this[string i]
        {
            get
            {
                foreach (var trv in all_sections)
                {
                    if (i == trv.name)
                    {
                        return trv;
                    }
                }
                return null;
            }
            set
            {
                value.name = i;
                all_sections.Add(value);
            }
        }
    }
    #endregion

    #region interfaces implementations
    
    private const string INCLUDE_TITLE_CROSS_REF_SETTING = "IncludeTitleInCrossReference";

    /// <summary>
    /// Removes one trailing " numbering"; for example, "Appendix numbering" becomes "Appendix".
    /// Null and other strings pass through unchanged.
    /// </summary>
    private string TrimNumberingEnd(string title)
    {
        if (title != null && title.EndsWith(" numbering"))
            return title.Substring(0, title.Length - " numbering".Length);
        return title;
    }

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            using (new DocumentUndoTransaction("Addenda XRef"))
            {
                // With nothing selected, the method returns before Close, so the window stays
                // open.
                if (ListOfAddendums.SelectedItem == null)
                    return;

                var item = (ListOfAddendums.SelectedItem as ListBoxItem).Content;
                Word.Range rng = ThisAddIn.Instance.Application.ActiveWindow.Selection.Range;
                // The reference is inserted after the selection, never over it.
                rng.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                var TempRng = rng.Duplicate;
                // One character before the insertion point decides whether a leading space is
                // needed.
                TempRng.MoveStart(Word.WdUnits.wdCharacter, -1);

                // The old title is used only when Include title is checked and it does not end
                // with the "[ Title ]" placeholder; otherwise newtitle is used.
                var title_name = IncludeTitle.IsChecked == true && !InitAddendums[(string)item].OldTitle.EndsWith("[ Title ]") ? InitAddendums[(string)item].OldTitle : InitAddendums[(string)item].newtitle;

                if (string.IsNullOrWhiteSpace(TempRng.Text))
                {
                    rng.Text = title_name;
                }
                else
                {
                    // The space becomes part of rng, and so part of the hyperlink and style below.
                    rng.Text = " " + title_name;
                }

                if (InitAddendums[(string)item].bookmark != null)
                {
                    // A "#" prefix points the link at a bookmark inside this document.
                    var hlink = ThisAddIn.Instance.Application.ActiveDocument.Hyperlinks.Add(rng, "#" + InitAddendums[(string)item].bookmark.Name);
                    Utils.SetAddendaHyperlinkUnderline();

                    if (IncludeTitle.IsChecked == true)
                    {
                        // Records on the link itself that the title was included: the screen tip
                        // is the bookmark name plus "t".
                        hlink.ScreenTip = hlink.SubAddress + "t";
                    }
                }

                // Keeps the inserted text's font size across the style change.
                var font_size = rng.Font.Size;
                rng.set_Style(Utils.GetOrCreateAddendaCrossReferenceCharacterStyle());
                rng.Font.Size = font_size;

                // Leaves the caret after the new reference.
                rng.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                rng.Select();

                rng.Fields.Update();

                // Indexes are renumbered before cross-references so the references pick up the new
                // numbers.
                if (ReNumberAddenda.IsChecked != null && ReNumberAddenda.IsChecked == true)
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
                    AdminPanelWebApi.UpdateCustomSetting(customerCodeMe, INCLUDE_TITLE_CROSS_REF_SETTING,
                        IncludeTitle.IsChecked.GetValueOrDefault().ToString());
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

        Close();
    }

    private void Cancel_Click( object sender, RoutedEventArgs e )
    {
        this.Close();
    }

    #endregion
}
