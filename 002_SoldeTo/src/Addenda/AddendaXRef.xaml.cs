/*
 * Dialog for inserting a cross-reference to an addendum. Each ListBox item carries a
 * ForAllSectionClass in its Tag. OK passes that entry's old title, new title and bookmark, with
 * the include-title and renumber choices, to AddendaCommands.InsertXRef.
 */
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
        /// The getter returns the first entry whose name equals the key, or null. The setter stamps
        /// the key on the value and appends it without replacing, so a later duplicate is never
        /// returned.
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
    /// Strips one trailing " numbering", e.g. "Appendix numbering" becomes "Appendix"; null and
    /// other titles pass through unchanged.
    /// </summary>
    private string TrimNumberingEnd(string title)
    {
        if (title != null && title.EndsWith(" numbering"))
            return title.Substring(0, title.Length - " numbering".Length);
        return title;
    }

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        // With nothing selected, OK does nothing and the dialog stays open.
        if (ListOfAddendums.SelectedItem == null)
            return;

        var addendum = (ForAllSectionClass)(ListOfAddendums.SelectedItem as ListBoxItem).Tag;
        AddendaCommands.InsertXRef(addendum.OldTitle, addendum.newtitle, addendum.bookmark,
            IncludeTitle.IsChecked == true, ReNumberAddenda.IsChecked == true);

        Close();
    }

    private void Cancel_Click( object sender, RoutedEventArgs e )
    {
        this.Close();
    }

    #endregion
}
