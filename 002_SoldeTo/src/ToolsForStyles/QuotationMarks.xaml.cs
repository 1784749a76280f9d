/*
 * Dialog for choosing a quotation-mark conversion. On construction it disables the options that
 * the stored Tools settings rule out; OK passes each option's checked state to
 * Utils.ConvertQuotationMarks and then closes, and Cancel closes without converting.
 */
using System;
using System.Linq;
using System.Windows;
using SoldeTo.Common;
using Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Word.Application;
using Range = Microsoft.Office.Interop.Word.Range;
using SoldeTo.Util;

namespace SoldeTo.ToolsForStyles
{
    /// <summary>
    /// Interaction logic for QuotationMarks.xaml
    /// </summary>
    public partial class QuotationMarks : VelvirenWindow
    {
        public QuotationMarks()
        {
            InitializeComponent();
            // This must follow InitializeComponent, since the radio buttons only exist once the
            // XAML has loaded.
            UpdateRadioButtonStatuses();
        }

        private void UpdateRadioButtonStatuses()
        {
            // Both settings default to false when absent, leaving every option enabled; if both
            // are true, four buttons are disabled.
            bool allowOnlySmartQuotes = SettingsManager.GetSettingAsBool("AllowOnlySmartQuotes", "Tools", false);
            bool allowOnlyStraightQuotes = SettingsManager.GetSettingAsBool("AllowOnlyStraightQuotes", "Tools", false);

            if (allowOnlySmartQuotes)
            {
                SmartToStraight.IsEnabled = false;
                ChevronToStraight.IsEnabled = false;
            }
            if (allowOnlyStraightQuotes)
            {
                StraightToSmart.IsEnabled = false;
                ChevronToSmart.IsEnabled = false;
            }
        }

        private void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            // Each IsChecked is a nullable bool and is passed unchanged, in this fixed order,
            // before the window closes.
            Utils.ConvertQuotationMarks(SmartToStraight.IsChecked, StraightToSmart.IsChecked, AllToChevron.IsChecked, ChevronToSmart.IsChecked, ChevronToStraight.IsChecked);
            Close();
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
