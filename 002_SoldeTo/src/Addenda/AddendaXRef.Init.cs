using System;
using System.Windows.Controls;
using SoldeTo.Util;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Addenda;

public partial class AddendaXRef
{
    /// <summary>
    /// Lists every addendum of the active document, found like AddendaInsert and AddendaDelete do
    /// by its content control titled "Addenda title". The cleaned first paragraph is the key and
    /// the full title; the short title is the addendum type (the title of the number's content
    /// control) with its number; the target is the paragraph's "Addenda" bookmark.
    /// </summary>
    public AddendaXRef()
    {
        InitializeComponent();
        ReNumberAddenda.IsChecked = SettingsManager.GetSettingAsBool("AddendaReNumberCheckedByDefault", "Sections", true);
        try
        {
            var api = AdminPanelWebApi.GetCustomSetting("7777777777", INCLUDE_TITLE_CROSS_REF_SETTING);
            IncludeTitle.IsChecked = api.Data != null && Convert.ToBoolean(api.Data);
        }
        catch
        {
            IncludeTitle.IsChecked = false;
        }

        foreach (Word.ContentControl cc in ThisAddIn.Instance.Application.ActiveDocument.ContentControls)
        {
            if (cc.Title != "Addenda title" || cc.Range.Paragraphs[1] == null)
                continue;
            Word.Range paragraph = cc.Range.Paragraphs[1].Range;
            string title = paragraph.Text.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("\f", "");
            var addendum = new ForAllSectionClass { OldTitle = title, newtitle = title, range = paragraph };
            foreach (Word.ContentControl number in paragraph.ContentControls)
            {
                if (number.Title != "Addenda title")
                {
                    addendum.newtitle = TrimNumberingEnd(number.Title) + " " + number.Range.Text;
                    break;
                }
            }
            foreach (Word.Bookmark bookmark in paragraph.Bookmarks)
            {
                if (bookmark.Name.StartsWith("Addenda"))
                {
                    addendum.bookmark = bookmark;
                    break;
                }
            }
            ListOfAddendums.Items.Add(new ListBoxItem { Content = title, Tag = addendum });
            InitAddendums[title] = addendum;
        }
    }
}
