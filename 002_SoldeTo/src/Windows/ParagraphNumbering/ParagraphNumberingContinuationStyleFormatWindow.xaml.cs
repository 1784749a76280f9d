/*
 * Shows a WPF dialog for editing the paragraph format of one continuation style, working on a
 * clone so the caller's object changes only when OK is pressed. The constructor clones the passed
 * format, optionally syncs the clone from the numbering paragraph style, and then makes the window
 * its own data context for bindings. Two combo boxes and the clone stay in step in both
 * directions: a selection writes its option's value into the clone, and any property change on the
 * clone re-selects the matching options.
 */
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Windows.ParagraphNumbering.Util;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// Interaction logic for ParagraphNumberingContinuationStyleFormatWindow.xaml
    /// </summary>
    public partial class ParagraphNumberingContinuationStyleFormatWindow : VelvirenWindow
    {
        // Properties
        public ContinuationParagraphFormat ContinuationParagraphFormat { get; }
        /// <summary>
        /// Option lists come from the shared manager singletons and serve as the items for the line
        /// spacing and special indentation combo boxes.
        /// </summary>
        public List<LineSpacingOption> LineSpacingOptions { get; }
        public List<SpecialParagraphIndentationOption> SpecialParagraphIndentationOptions { get; }
        
        // Backing Fields
        private ContinuationParagraphFormat originalContinuationParagraphFormat;

        // Constructors
        public ParagraphNumberingContinuationStyleFormatWindow(String continuationStyleName, ContinuationParagraphFormat continuationParagraphFormat)
        {
            InitializeComponent();

            LineSpacingOptions = LineSpacingOptionManager.Instance.LineSpacingOptions;
            SpecialParagraphIndentationOptions = SpecialParagraphIndentationOptionManager.Instance.SpecialParagraphIndentationOptions;

            Title = LanguageManager.GetTranslation(338, "Continuation Style") + " " + continuationStyleName;

            // Create a deep copy
            originalContinuationParagraphFormat = continuationParagraphFormat;
            // Edits go to this clone, so the object passed by the caller stays unchanged until OK
            // copies the values back.
            ContinuationParagraphFormat = originalContinuationParagraphFormat.Clone();

            // Sync New Deep Copy Instance If Mirror Numbering
            if (ContinuationParagraphFormat.MirrorNumberingParagraphFormat)
            {
                // When the format mirrors the numbering paragraph style, only the clone is
                // refreshed from that style, so the dialog opens showing the mirrored values.
                ContinuationParagraphFormat.SyncPropertiesWithNumberingParagraphStyle();
            }

            // Set after the option lists and the clone are assigned, so bindings resolve against
            // filled properties.
            this.DataContext = this;

            // Update Combo Box Selections
            this.UpdateComboBoxSelections();

            // Event Handlers
            ContinuationParagraphFormat.PropertyChanged += OnContinuationParagraphFormatPropertyChanged;
        }

        // Utility Function
        private void UpdateComboBoxSelections()
        {
            // The option is fetched from the same manager that supplies LineSpacingOptions, so the
            // selected item is an object that can be found in the bound list.
            CbLineSpacingTypes.SelectedItem = LineSpacingOptionManager.Instance.GetLineSpacingOptionInstance(ContinuationParagraphFormat.LineSpacingType);
            CbSpecial.SelectedItem = SpecialParagraphIndentationOptionManager.Instance.GetSpecialParagraphIndentationInstance(ContinuationParagraphFormat.SpecialIndentType);
        }

        // Event Handlers
        private void OnBtnBorderClick(object sender, RoutedEventArgs e)
        {
            // Show Border Settings Dialog
            ParagraphFormatUtil.OpenBorderSettingsDialog(ContinuationParagraphFormat, null);
        }

        /// <summary>
        /// The picker gets the working copy's FontPreferences, so its edits are saved to the caller
        /// only through OnOkButtonClick.
        /// </summary>
        private void OnFontPickerButtonClickClick(object sender, RoutedEventArgs e)
        {
            // Show Font Picker Window
            ParagraphNumberingFontPickerWindow fontPickerWindow = new ParagraphNumberingFontPickerWindow(null, null, null, ContinuationParagraphFormat.FontPreferences, true, false, null, null);
            fontPickerWindow.ShowDialog();
        }

        /// <summary>
        /// Runs for any property name, so every change to the clone re-applies both combo box
        /// selections.
        /// </summary>
        private void OnContinuationParagraphFormatPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Update Combo Box Selections
            this.UpdateComboBoxSelections();
        }

        /// <summary>
        /// Copy writes the clone's values into the original instance the caller holds, rather than
        /// handing back the clone.
        /// </summary>
        private void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            // Save Modified Continuation Paragraph Format
            originalContinuationParagraphFormat.Copy(ContinuationParagraphFormat);
            Close();
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Closing without copying drops the clone's edits, leaving the caller's format as it
            // was.
            Close();
        }

        private void OnCbLineSpacingTypesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set Line Spacing Type
            ContinuationParagraphFormat.LineSpacingType = ((LineSpacingOption)CbLineSpacingTypes.SelectedItem).Value;
            // Single, 1.5 and double spacing are fixed, so the value box is disabled for them;
            // every other spacing type enables it for a user-entered amount.
            switch (ContinuationParagraphFormat.LineSpacingType)
            {
                case WdLineSpacing.wdLineSpaceSingle:
                case WdLineSpacing.wdLineSpace1pt5:
                case WdLineSpacing.wdLineSpaceDouble:
                    TbLineSpacingValue.IsEnabled = false;
                    break;
                default:
                    TbLineSpacingValue.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Stores the chosen option's Value on the clone, which raises PropertyChanged and
        /// reselects both combo boxes.
        /// </summary>
        private void OnCbSpecialSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set Special Indent
            ContinuationParagraphFormat.SpecialIndentType = ((SpecialParagraphIndentationOption)CbSpecial.SelectedItem).Value;
        }
    }
}
