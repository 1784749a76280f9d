/*
 * A Word dialog that either inserts a new table or reapplies formatting options to the table under
 * the current selection. The constructor asks the shared TableInsertion object whether a table is
 * selected. If one is, the dialog switches to edit mode, disables the size boxes and pre-fills the
 * checkboxes from the table's current formatting. On Insert or Edit, the checkbox states are
 * copied into that same TableInsertion object before it acts, and then the window closes.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Word = Microsoft.Office.Interop.Word;
using Style = Microsoft.Office.Interop.Word.Style;
using SoldeTo.Util;
namespace SoldeTo.Windows
{
    public partial class VelvirenTableInsertionWindow : VelvirenWindow
    {
        private readonly TableInsertion tableInsertion = new TableInsertion();

        public VelvirenTableInsertionWindow()
        {
            InitializeComponent();
            UpdateTableActionButtonVisibility();
        }

        private void UpdateTableActionButtonVisibility()
        {
            if (tableInsertion.IsTableSelected())
            {
                BtnInsert.Visibility = Visibility.Collapsed;
                BtnEdit.Visibility = Visibility.Visible;
                InsertTitle.Visibility = Visibility.Collapsed;
                EditTitle.Visibility = Visibility.Visible;
                // The size boxes are disabled and cleared because EditSelectedTable takes no
                // dimensions.
                TbColumnCount.IsEnabled = TbRowCount.IsEnabled = false;
                TbColumnCount.Text = string.Empty;
                TbRowCount.Text = string.Empty;

                Word.Table table = tableInsertion.GetSelectedTable();
                if (table != null)
                {
                    SetInitialCheckboxValues(table);
                }
            }
            else
            {
                BtnInsert.Visibility = Visibility.Visible;
                BtnEdit.Visibility = Visibility.Collapsed;
                TbColumnCount.IsEnabled = TbRowCount.IsEnabled = true;
            }
        }

        private void SetInitialCheckboxValues(Table table)
        {
            CbHasHeadingRow.IsChecked = GetTableHasHeadingRow(table);

            // Word collections are 1-based, so this is the first row, read as the heading row
            // whether or not one was detected.
            Row headingRow = table.Rows[1];

            // Because && binds tighter than ||, this is true either when the row is
            // center-aligned, or when its first paragraph uses the centered heading style and that
            // style is not flagged as using the table heading style.
            CbHeadingRowsCentered.IsChecked = headingRow.Range.ParagraphFormat.Alignment == WdParagraphAlignment.wdAlignParagraphCenter ||
                (headingRow.Range.Paragraphs.First.get_Style() as Style)?.NameLocal == tableInsertion.TableHeadingCenterStyleName &&
                    !tableInsertion.tableHeadingCenterUsesTableHeadingStyle;
            // Word reports true as -1 in these integer flags, which is why -1 is compared here and
            // below.
            CbHeadingRowsRepeat.IsChecked = headingRow.HeadingFormat == -1;

            CbAddBorders.IsChecked = table.Borders.Enable == -1;
            CbDoNotBreakAcrossRows.IsChecked = headingRow.AllowBreakAcrossPages == 0;
            CbDoNotResizeColumnsToFitContents.IsChecked = !table.AllowAutoFit;

            // The loop skips row 1 when a heading row is checked. Each pass overwrites the
            // checkbox, so it ends up reflecting the last row examined. A table with only a
            // heading row leaves the checkbox unchanged.
            for (int i = CbHasHeadingRow.IsChecked == true ? 2 : 1; i <= table.Rows.Count; i++)
            {
                CbFormatNonHeadingRows.IsChecked = (table.Rows[i].Range.get_Style() as Style)?.NameLocal == tableInsertion.TableTextStyleName;
            }
        }

        private bool? GetTableHasHeadingRow(Table table)
        {
            // Any single matching signal makes the result true, since the threshold is score > 0.
            // For example, a shading match alone gives 2 and returns true.
            int score = 0; // The higher, the more likely the table has a heading row. 0 by default.

            Row firstRow = table.Rows[1];

            // If the setting is absent, the default is automatic color, which turns off the
            // shading check below.
            WdColor HeadingShading = (WdColor)SettingsManager.GetSettingAsInt("TableHeadingShading", "Styles",
                (int)WdColor.wdColorAutomatic, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);

            WdColor capturedShading = firstRow.Shading.ForegroundPatternColor;
            score += HeadingShading != WdColor.wdColorAutomatic && capturedShading.Equals(HeadingShading) ? 2 : 0;
            score += (firstRow.Range.get_Style() as Style)?.NameLocal == tableInsertion.TableHeadingStyleName ? 1 : 0;
            score += firstRow.HeadingFormat == -1 ? 1 : 0;

            return score > 0;
        }

        private void SetOptions()
        {
            // GetValueOrDefault turns an indeterminate (null) checkbox into false.
            tableInsertion.HasHeadingRow = CbHasHeadingRow.IsChecked.GetValueOrDefault();
            tableInsertion.HeadingRowsCentered = CbHeadingRowsCentered.IsChecked.GetValueOrDefault();
            tableInsertion.HeadingRowsRepeat = CbHeadingRowsRepeat.IsChecked.GetValueOrDefault();
            tableInsertion.AddBorders = CbAddBorders.IsChecked.GetValueOrDefault();
            tableInsertion.DoNotBreakAcrossRows = CbDoNotBreakAcrossRows.IsChecked.GetValueOrDefault();
            tableInsertion.DoNotResizeColumnsToFitContents = CbDoNotResizeColumnsToFitContents.IsChecked.GetValueOrDefault();
            tableInsertion.FormatNonHeadingRows = CbFormatNonHeadingRows.IsChecked.GetValueOrDefault();
        }

        private void OnInsertButtonClick(object sender, RoutedEventArgs e)
        {
            SetOptions();
            // The raw box text is passed through unparsed. It can be empty, because the validator
            // only filters typed input.
            tableInsertion.InsertTable(TbRowCount.Text, TbColumnCount.Text);
            Close();
        }

        private void OnEditButtonClick(object sender, RoutedEventArgs e)
        {
            SetOptions();
            tableInsertion.EditSelectedTable();
            Close();
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void NumericTextBoxValidator(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            // Marking the event handled rejects any composition text that contains a non-digit.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
