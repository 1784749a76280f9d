/*
 * Shows each addendum in the active Word document as a checkbox and deletes the Word section of
 * each one the user checks. The constructor finds addenda through content controls titled "Addenda
 * title" and stores each one's section range in the checkbox tag. OK_Click walks the checkboxes in
 * list order. For each checked addendum it can flag hyperlinks that pointed into it, aligns
 * header, footer and page setup across a range that spans sections, and deletes the range. It can
 * then renumber the remaining addenda, all within one undo transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Common;
using Microsoft.Office.Interop.Word;
using CheckBox = System.Windows.Controls.CheckBox;
using ContentControl = Microsoft.Office.Interop.Word.ContentControl;
using SoldeTo.Util;

namespace SoldeTo.Addenda
{
    /// <summary>
    /// Interaction logic for AddendaDelete.xaml
    /// </summary>
    public partial class AddendaDelete : VelvirenWindow
    {

        /// <summary>
        /// Pairs an addendum's display text with the range of the section that contains its title
        /// paragraph.
        /// </summary>
        public class ForAllSectionClass
        {
            public string name;
            public Microsoft.Office.Interop.Word.Range section;
        }


        /// <summary>
        /// Name-keyed lookup backed by a list: the getter scans linearly and returns the first
        /// match or null.
        /// </summary>
        public class AllOfAddendumClass
        {
            private List<AddendaDelete.ForAllSectionClass> all_sections = new List<AddendaDelete.ForAllSectionClass>();
            public AddendaDelete.ForAllSectionClass this[string i]
            {
                get
                {
                    foreach (AddendaDelete.ForAllSectionClass a in all_sections)
                    {
                        if (i == a.name)
                        {
                            return a;
                        }
                    }
                    return null;
                }
                // Assigning always appends, so reusing a name keeps both entries and the getter
                // keeps returning the earlier one.
                set
                {
                    // The key overwrites whatever name the value had, so stored names always match
                    // their keys.
                    value.name = i;
                    all_sections.Add(value);
                }
            }
        }

        public AddendaDelete.AllOfAddendumClass AllAddendums;
        public AddendaOptions AddendaOptions;

        public AddendaDelete()
        {
            this.AllAddendums = new AddendaDelete.AllOfAddendumClass();
            this.AddendaOptions = new AddendaOptions();
            this.InitializeComponent();
            // Reads the renumber checkbox's default from the "Sections" settings group, falling
            // back to checked when the setting is absent.
            bool isChecked = SettingsManager.GetSettingAsBool("AddendaReNumberCheckedByDefault", "Sections", true);
            this.ReNumberAddenda.IsChecked = new bool?(isChecked);
            Document activeDocument = ThisAddIn.Instance.Application.ActiveDocument;
            foreach (ContentControl item in activeDocument.ContentControls)
            {
                // Only controls titled exactly "Addenda title" become entries, and the first
                // paragraph of the control supplies the label.
                if (item.Title == "Addenda title" && item.Range.Paragraphs[1] != null)
                {
                    Range range = item.Range.Paragraphs[1].Range;
                    AddendaDelete.ForAllSectionClass forAllSectionClass = new AddendaDelete.ForAllSectionClass();
                    CheckBox checkBox = new CheckBox();
                    // Control characters are stripped from the checkbox text. The checkbox's tag
                    // holds the section that OK deletes.
                    string text = range.Text.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\f", string.Empty);
                    checkBox.Content = text;
                    // The tag refers to the same object that receives the section on the next
                    // lines, so the later assignment is visible through the checkbox.
                    checkBox.Tag = forAllSectionClass;
                    this.ListOfAddendums.Items.Add(checkBox);
                    forAllSectionClass.section = range.Sections[1].Range;
                    this.AllAddendums[text] = forAllSectionClass;
                }
            }
            // Loads the options that OK_Click later reads for the highlight choice.
            this.AddendaOptions.LoadOptionsFromRegistry();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Wrap all addendum delete changes in a single undo transaction
            using (new Util.DocumentUndoTransaction("Addenda Delete"))
            {
                try
                {
                    Document activeDocument = ThisAddIn.Instance.Application.ActiveDocument;
                    bool? isChecked;
                    foreach (object item in (IEnumerable)this.ListOfAddendums.Items)
                    {
                        // A null, indeterminate checkbox state counts as unchecked.
                        isChecked = ((CheckBox)item).IsChecked;
                        if (isChecked.HasValue)
                        {
                            isChecked = ((CheckBox)item).IsChecked;
                            if (isChecked.GetValueOrDefault())
                            {
                                AddendaDelete.ForAllSectionClass entry = (AddendaDelete.ForAllSectionClass)((CheckBox)item).Tag;
                                // The duplicate keeps the full section for the bookmark scan,
                                // while section is the same object as entry.section and is
                                // reshaped in place below.
                                Range range = entry.section.Duplicate;
                                Range section = entry.section;
                                object unit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                                object step = (object)-1;
                                // Pulls the end back one character, so the range drops its own
                                // last character.
                                section.MoveEnd(ref unit, ref step);
                                // The two variables swap roles here, so MoveStart still receives
                                // wdCharacter as the unit and -1 as the count. The start therefore
                                // moves back one character, taking in the break of any preceding
                                // section.
                                step = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                                unit = (object)-1;
                                section.MoveStart(ref step, ref unit);
                                if (this.AddendaOptions.DeleteHighlightsIsChecked)
                                {
                                    // Bookmarks whose names start with "Addenda" are matched
                                    // against every hyperlink's SubAddress in the document. Each
                                    // matching link has its text wrapped in a deletion notice and
                                    // is highlighted dark yellow.
                                    foreach (Bookmark bookmark in (IEnumerable)range.Bookmarks)
                                    {
                                        if (bookmark.Name.StartsWith("Addenda"))
                                        {
                                            foreach (Microsoft.Office.Interop.Word.Hyperlink hyperlink in activeDocument.Hyperlinks)
                                            {
                                                if (hyperlink.SubAddress == bookmark.Name)
                                                {
                                                    hyperlink.TextToDisplay = string.Concat("[ The Following Addendum was Deleted: ", hyperlink.TextToDisplay, " ]");
                                                    hyperlink.Range.HighlightColorIndex = Microsoft.Office.Interop.Word.WdColorIndex.wdDarkYellow;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Because the start was moved back, the range can span the
                                // previous section as well. Each later section then gets its
                                // headers and footers set and its page setup copied from the first
                                // section before the deletion.
                                if (entry.section.Sections.Count > 1)
                                {
                                    // Screen updating is restored below even when the loop throws,
                                    // because the catch only logs.
                                    ThisAddIn.Instance.Application.ScreenUpdating = false;
                                    try
                                    {
                                        if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                                        {
                                            Logger.Log("Disabled Screen Updating (AddendaDelete.xaml.cs > OK_Click)");
                                        }
                                        Section firstSection = entry.section.Sections.First;
                                        for (int i = 2; i <= entry.section.Sections.Count; i++)
                                        {
                                            Section laterSection = entry.section.Sections[i];
                                            Utils.SetSectionHeaderFooterProperties(laterSection.Headers, true, false, false);
                                            Utils.SetSectionHeaderFooterProperties(laterSection.Footers, true, false, false);
                                            Utils.CopySectionPageSetup(firstSection, laterSection);
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        Logger.LogException(exception);
                                    }
                                    ThisAddIn.Instance.Application.ScreenUpdating = true;
                                    if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                                    {
                                        Logger.Log("Enabled Screen Updating (AddendaDelete.xaml.cs > OK_Click)");
                                    }
                                }
                                object missing = System.Type.Missing;
                                object missing2 = System.Type.Missing;
                                // Deletes the whole reshaped range with default unit and count.
                                section.Delete(ref missing, ref missing2);
                            }
                        }
                    }
                    // Renumbering runs once, after every deletion, updating indexes before cross
                    // references.
                    isChecked = this.ReNumberAddenda.IsChecked;
                    if (isChecked.HasValue)
                    {
                        isChecked = this.ReNumberAddenda.IsChecked;
                        if (isChecked.GetValueOrDefault())
                        {
                            Utils.UpdateAddendaIndexes();
                            Utils.UpdateAddendaCrossReferences();
                        }
                    }
                }
                catch (Exception exception2)
                {
                    // An exception stops the remaining deletions, but the changes already made
                    // stay grouped in the undo transaction.
                    Logger.LogException(exception2);
                }
            }
            // Runs after the undo transaction is disposed, whether or not the deletions succeeded.
            this.Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
