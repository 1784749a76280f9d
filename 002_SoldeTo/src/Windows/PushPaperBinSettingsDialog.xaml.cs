/*
 * Pushes the given multi-print settings to the company for an office location chosen in a combo
 * box, optionally overwriting existing ones.
 */
using SoldeTo.Common;
using SoldeTo.Util;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows
{
    public partial class PushPaperBinSettingsDialog : VelvirenWindow
    {
        private MultiPrintSettings MPSettings { get; set; }

        public PushPaperBinSettingsDialog(MultiPrintSettings MPSettings)
        {
            InitializeComponent();
            PopulateOfficeLocationComboBox();
            this.MPSettings = MPSettings;
        }

        private void PopulateOfficeLocationComboBox()
        {
            var locations = Utils.GetLocationsForCombobox();
            // Puts a translated Default entry with key 0 at the top and preselects it, so a
            // location is selected from the start.
            locations.Insert(0, new KeyValuePair<int,string>(0, Common.Language.LanguageManager.GetTranslation(518, "Default")));
            OfficeLocations.ItemsSource = locations;
            OfficeLocations.SelectedIndex = 0;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {            
            // The selected key (0 for Default) is cast to int; an indeterminate Overwrite checkbox
            // counts as false.
            Utils.PushMultiPrintSettingsToCompany(MPSettings, (int)OfficeLocations.SelectedValue, Overwrite.IsChecked == true);

            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
