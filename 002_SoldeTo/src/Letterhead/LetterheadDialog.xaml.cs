/*
 * Collects the user's letterhead choices for the first page and for the remaining (primary) pages.
 * The caller fills both template lists with PopulateTemplates and may lock or hide the options
 * with DisableCheckBoxes before showing the dialog. On OK, the chosen template ids and checkbox
 * states are copied into the public properties and ResultOk is set to true; on Cancel, only
 * ResultOk is set, to false. The caller reads these properties after the dialog closes.
 */
#region Using

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Core;
using SoldeTo.Common.Models;
using SoldeTo.Util;

#endregion

namespace SoldeTo.Letterhead
{
    /// <summary>
    /// Interaction logic for LetterheadDialog.xaml
    /// </summary>
    public partial class LetterheadDialog
    {
        public LetterheadDialog()
        {
            InitializeComponent();
        }

        public int FirstPageId { get; set; }

        public int PrimaryId { get; set; }

        public bool AddToFirstPage { get; set; }

        public bool AddToPrimary { get; set; }

        public bool ResultOk { get; set; }

        /// <summary>
        /// A true flag forces that option on and greys out the checkbox, so the user can't turn it
        /// off. A false flag unchecks the option and collapses both the checkbox and its grid. This
        /// sets IsChecked, so if it runs after PopulateTemplates its value wins.
        /// </summary>
        public void DisableCheckBoxes(bool firstPage, bool primary)
        {
            if (firstPage)
            {
                FirstPageCheckbox.IsChecked = true;
                FirstPageCheckbox.IsEnabled = false;
            }
            else
            {
                FirstPageCheckbox.IsChecked = false;
                FirstPageCheckbox.Visibility = Visibility.Collapsed;
                FirstPageGrid.Visibility = Visibility.Collapsed;
            }
            if (primary)
            {
                PrimaryCheckbox.IsChecked = true;
                PrimaryCheckbox.IsEnabled = false;
            }
            else
            {
                PrimaryCheckbox.IsChecked = false;
                PrimaryCheckbox.Visibility = Visibility.Collapsed;
                PrimaryGrid.Visibility = Visibility.Collapsed;
            }
        }

        public void PopulateTemplates(List<TemplateListModel> firstPageLetterheads,
            List<TemplateListModel> secondPageLetterheads)
        {
            // A null or empty list leaves the combo box empty and turns the first-page option off.
            if (firstPageLetterheads != null && firstPageLetterheads.Count > 0)
            {
                foreach (TemplateListModel template in firstPageLetterheads)
                {
                    var item = new ComboboxItem
                    {
                        Text = template.DisplayName,
                        Value = template.Id
                    };
                    FirstPageTemplate.Items.Add(item);
                }
                FirstPageTemplate.SelectedIndex = 0;
            }
            else
            {
                FirstPageCheckbox.IsChecked = false;
                FirstPageCheckbox.IsEnabled = false;
                FirstPageTemplate.IsEnabled = false;
            }

            if (secondPageLetterheads != null && secondPageLetterheads.Count > 0)
            {
                // The primary checkbox's initial state comes from a setting that defaults to true
                // when it is absent.
                PrimaryCheckbox.IsChecked = SettingsManager.GetSettingAsBool(
                    "LetterheadP2CheckedByDefault", "Tools", true, MsoLanguageID.msoLanguageIDNone);

                foreach (TemplateListModel template in secondPageLetterheads)
                {
                    var item = new ComboboxItem
                    {
                        Text = template.DisplayName,
                        Value = template.Id
                    };
                    PrimaryTemplate.Items.Add(item);

                    // Both hidden lists receive the second-page templates, including
                    // FirstPageHidden, which never receives the first-page list.
                    PrimaryHidden.Items.Add(item);
                    FirstPageHidden.Items.Add(item);
                }
                PrimaryTemplate.SelectedIndex = 0;
            }
            else
            {
                PrimaryCheckbox.IsEnabled = false;
                PrimaryTemplate.IsEnabled = false;
            }
        }

        public void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            object primaryTemplate = (PrimaryTemplate.SelectedItem as ComboboxItem)?.Value;
            // With no selection the id is left unchanged, so it keeps any earlier value, or 0 if
            // none was set.
            if (primaryTemplate != null)
            {
                PrimaryId = System.Convert.ToInt32(primaryTemplate.ToString());
            }

            object firstPageTemplate = (FirstPageTemplate.SelectedItem as ComboboxItem)?.Value;
            if (firstPageTemplate != null)
            {
                FirstPageId = System.Convert.ToInt32(firstPageTemplate.ToString());
            }
            // A null (indeterminate) checkbox state counts as false.
            AddToFirstPage = FirstPageCheckbox.IsChecked.GetValueOrDefault();
            AddToPrimary = PrimaryCheckbox.IsChecked.GetValueOrDefault();
            ResultOk = true;
            Close();
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            ResultOk = false;
            Close();
        }
    }
}
