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
        private const string TABLE_TEXT_STYLE_NAME = "Table Text";
        public const string TABLE_HEADING_STYLE_NAME = "Table Heading";
        private const string TABLE_TEXT_STYLE_FONT = "Arial";

        private string tableHeadingStyleName;
        private string tableTextStyleName;

        private bool tableHeadingCenterUsesTableHeadingStyle;
        private string tableHeadingCenterStyleName;

        public VelvirenTableInsertionWindow()
        {
            InitializeComponent();
            UpdateTableActionButtonVisibility();
        }

        /// <summary>
        /// The mode is decided once, when the window opens. A table in the selection puts the
        /// window in edit mode, and the row and column counts are cleared and disabled because an
        /// existing table is never resized here.
        /// </summary>
        private void UpdateTableActionButtonVisibility()
        {
            if (IsTableSelected())
            {
                BtnInsert.Visibility = Visibility.Collapsed;
                BtnEdit.Visibility = Visibility.Visible;
                InsertTitle.Visibility = Visibility.Collapsed;
                EditTitle.Visibility = Visibility.Visible;
                TbColumnCount.IsEnabled = TbRowCount.IsEnabled = false;
                TbColumnCount.Text = string.Empty;
                TbRowCount.Text = string.Empty;

                Word.Table table = GetSelectedTable();
                if (table != null)
                {
                    SetInitialCheckboxValues(table);
                }
            }
            else
            {
                // The titles are left alone here because the markup already shows the insert title
                // and hides the edit title.
                BtnInsert.Visibility = Visibility.Visible;
                BtnEdit.Visibility = Visibility.Collapsed;
                TbColumnCount.IsEnabled = TbRowCount.IsEnabled = true;
            }
        }

        private void SetInitialCheckboxValues(Table table)
        {
            CbHasHeadingRow.IsChecked = GetTableHasHeadingRow(table);

            Row headingRow = table.Rows[1];

            // This reads as A || (B && C), because && binds tighter than ||. A heading paragraph
            // in the centre style counts as centred only when that style is not the plain heading
            // style.
            CbHeadingRowsCentered.IsChecked = headingRow.Range.ParagraphFormat.Alignment == WdParagraphAlignment.wdAlignParagraphCenter ||
                (headingRow.Range.Paragraphs.First.get_Style() as Style)?.NameLocal == TableHeadingCenterStyleName &&
                    !tableHeadingCenterUsesTableHeadingStyle;
            // Word interop uses -1 for true and 0 for false, so -1 here means the heading row
            // repeats.
            CbHeadingRowsRepeat.IsChecked = headingRow.HeadingFormat == -1;

            CbAddBorders.IsChecked = table.Borders.Enable == -1;
            CbDoNotBreakAcrossRows.IsChecked = headingRow.AllowBreakAcrossPages == 0;
            CbDoNotResizeColumnsToFitContents.IsChecked = !table.AllowAutoFit;

            // Row 1 is skipped when it is treated as a heading. With a heading row and only one
            // row, the loop never runs and the box keeps its current state.
            for (int i = CbHasHeadingRow.IsChecked == true ? 2 : 1; i <= table.Rows.Count; i++)
            {
                CbFormatNonHeadingRows.IsChecked = (table.Rows[i].Range.get_Style() as Style)?.NameLocal == TableTextStyleName;
            }
        }

        /// <summary>
        /// Any single match is enough, because only score &gt; 0 matters. Shading is worth 2, and
        /// the style and repeat flag are worth 1 each. For example, a row with the heading style
        /// but no shading scores 1 and counts as a heading. Null is never returned.
        /// </summary>
        private bool? GetTableHasHeadingRow(Table table)
        {
            int score = 0; // The higher, the more likely the table has a heading row. 0 by default.

            Row firstRow = table.Rows[1];

            // If the setting is absent, wdColorAutomatic is used.
            WdColor HeadingShading = (WdColor)SettingsManager.GetSettingAsInt("TableHeadingShading", "Styles",
                (int)WdColor.wdColorAutomatic, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);

            WdColor capturedShading = firstRow.Shading.ForegroundPatternColor;
            score += capturedShading.Equals(HeadingShading) ? 2 : 0;
            score += (firstRow.Range.get_Style() as Style)?.NameLocal == TableHeadingStyleName ? 1 : 0;
            score += firstRow.HeadingFormat == -1 ? 1 : 0;

            return score > 0;
        }

        private void InsertTable()
        {
            using (var tc = new SoldeTo.Util.TrackChangesDisabler(ThisAddIn.Instance.Application.ActiveDocument))
            {
                tc.DisableTrackChanges();
                // The selection is read after tracking is turned off and before the undo
                // transaction opens.
                Range selectionRange = Globals.ThisAddIn.Application.ActiveDocument.Application.Selection.Range;
                using (new SoldeTo.Util.DocumentUndoTransaction("Table insertion"))
                {
                    try
                    {
                        // The counts are parsed inside the try block. Empty text throws
                        // FormatException and too many digits throws OverflowException. Either one
                        // is logged, and the window still closes without a table.
                        Table table = selectionRange.Tables.Add(selectionRange, GetRowCount(), GetColumnCount());

                        // get_Style may return null, and null also fails this test, so such a
                        // table gets Normal Table too.
                        if ((table.get_Style() as Style)?.Type != WdStyleType.wdStyleTypeTable)
                        {
                            object normalTableStyle = WdBuiltinStyle.wdStyleNormalTable;
                            table.set_Style(ref normalTableStyle);
                        }

                        ConfigureTable(table);
                    }
                    catch (Exception e)
                    {
                        SoldeTo.Common.Logger.LogException(e);
                    }
                }
            }

            Close();
        }

        private void EditSelectedTable()
        {
            using (var tc = new SoldeTo.Util.TrackChangesDisabler(ThisAddIn.Instance.Application.ActiveDocument))
            {
                tc.DisableTrackChanges();
                using (new SoldeTo.Util.DocumentUndoTransaction("Table modification"))
                {
                    try
                    {
                        // If the selection no longer holds a table, null reaches ConfigureTable
                        // and the resulting exception is logged.
                        ConfigureTable(GetSelectedTable());
                    }
                    catch (Exception e)
                    {
                        SoldeTo.Common.Logger.LogException(e);
                    }
                }
            }

            Close();
        }

        private void ConfigureTable(Table table)
        {
            // Heading Row Options

            object oMissing;
            bool oClearStyle;

            if (CbHasHeadingRow.IsChecked.GetValueOrDefault())
            {
                Row headingRow = table.Rows[1];

                WdColor HeadingShading = (WdColor)SettingsManager.GetSettingAsInt("TableHeadingShading", "Styles",
                    (int)WdColor.wdColorAutomatic, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);

                headingRow.Shading.ForegroundPatternColor = HeadingShading;

                int headingVerticalAlignmentOption = SettingsManager.GetSettingAsInt("TableHeadingVerticalAlignment", "Styles", 0, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);
                // Settings 0 and 1 pass through unchanged, and anything above 1 becomes 3. For
                // example, 2 gives 3 (bottom). Negative values are cast as they are.
                headingRow.Cells.VerticalAlignment = (WdCellVerticalAlignment)(headingVerticalAlignmentOption > 1 ? 3 : headingVerticalAlignmentOption);

                if (CbHeadingRowsCentered.IsChecked.GetValueOrDefault())
                {
                    tableHeadingStyleName = TableHeadingCenterStyleName;
                    object headingStyle = tableHeadingStyleName;
                    // The style is applied before any direct alignment so that the style does not
                    // overwrite that alignment.
                    headingRow.Range.set_Style(ref headingStyle);
                    if (tableHeadingCenterUsesTableHeadingStyle)
                    {
                        Style tableHeadingCenterStyle = Utils.GetStyleByName(tableHeadingStyleName.ToString());
                        // Centring is applied directly when the style is missing or does not
                        // centre on its own.
                        if (tableHeadingCenterStyle == null || tableHeadingCenterStyle.ParagraphFormat.Alignment != WdParagraphAlignment.wdAlignParagraphCenter)
                        {
                            headingRow.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
                        }
                    }
                }
                else
                {
                    Object tableHeadingStyle = TableHeadingStyleName;
                    headingRow.Range.set_Style(ref tableHeadingStyle);
                    // Left alignment is set after the style to remove centring left by an earlier
                    // edit.
                    headingRow.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                }

                headingRow.HeadingFormat = CbHeadingRowsRepeat.IsChecked.GetValueOrDefault() ? -1 : 0;
            }
            else
            {
                Row headingRow = table.Rows[1];
                Row nextRow = null;

                if (table.Rows.Count > 1)
                {
                    nextRow = table.Rows[2];
                }

                // The former heading row takes row 2's shading so it matches the body. A one-row
                // table gets automatic colour and no texture.
                headingRow.Shading.ForegroundPatternColor = nextRow != null ? nextRow.Shading.ForegroundPatternColor : WdColor.wdColorAutomatic;
                headingRow.Shading.Texture = nextRow != null ? nextRow.Shading.Texture : WdTextureIndex.wdTextureNone;

                headingRow.Cells.VerticalAlignment = WdCellVerticalAlignment.wdCellAlignVerticalTop;
                headingRow.HeadingFormat = 0;
            }

            // Other Options
            table.Borders.Enable = CbAddBorders.IsChecked.GetValueOrDefault() ? -1 : 0;
            foreach (Row row in table.Rows)
            {
                row.AllowBreakAcrossPages = CbDoNotBreakAcrossRows.IsChecked.GetValueOrDefault() ? 0 : -1;
            }

            if (CbDoNotResizeColumnsToFitContents.IsChecked.GetValueOrDefault())
            {
                table.AllowAutoFit = false;
                // DistributeWidth runs per row and only when there is more than one column, since
                // one column has nothing to share.
                table.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitFixed);

                if (table.Columns.Count > 1)
                {
                    foreach (Row row in table.Rows)
                    {
                        row.Cells.DistributeWidth();
                    }
                }
            }
            else
            {
                table.AllowAutoFit = true;
                table.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitContent);
                // After fitting to content, the table is set to span 100 percent of the available
                // width.
                table.PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPercent;
                table.PreferredWidth = 100;
            }

            if (CbFormatNonHeadingRows.IsChecked.GetValueOrDefault())
            {
                oMissing = TableTextStyleName;
                oClearStyle = false;
            }
            else
            {
                // set_Style takes the style name in the UI language, so the built-in name has to
                // be localized.
                oMissing = Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal);
                oClearStyle = true;
            }

            // The range starts at row 2 when row 1 is a heading, so the heading style is kept.
            for (int i = CbHasHeadingRow.IsChecked.GetValueOrDefault() ? 2 : 1; i <= table.Rows.Count; i++)
            {
                table.Rows[i].Range.set_Style(ref oMissing);
                if (oClearStyle)
                {
                    // All four font slots are set so that Latin, complex-script and other text all
                    // use the same font.
                    table.Rows[i].Range.Font.Name = table.Rows[i].Range.Font.NameAscii = table.Rows[i].Range.Font.NameBi = table.Rows[i].Range.Font.NameOther = TABLE_TEXT_STYLE_FONT;
                }
            }

        }

        private void CreateTableTextStyle()
        {
            List<Style> styles = new List<Style>(ThisAddIn.Instance.Application.ActiveDocument.Styles.Cast<Word.Style>());

            // The style is only created when no style with this local name exists. Settings are
            // tried first, and the style is built by hand only if they return null.
            if (styles == null || !styles.Any((x) => x.NameLocal == TABLE_TEXT_STYLE_NAME))
            {
                Style tableTextStyle = SettingsManager.GetOrCreateDefaultStyle(TABLE_TEXT_STYLE_NAME, WdStyleType.wdStyleTypeParagraphOnly, true);
                if (tableTextStyle == null)
                {
                    tableTextStyle = Globals.ThisAddIn.Application.ActiveDocument.Styles.Add(TABLE_TEXT_STYLE_NAME);

                    object oMissing = "Normal";
                    tableTextStyle.set_BaseStyle(ref oMissing);

                    // These values are in points: 3 pt before and after, with 12 pt line spacing.
                    tableTextStyle.ParagraphFormat.SpaceBefore = tableTextStyle.ParagraphFormat.SpaceAfter = 3;
                    tableTextStyle.ParagraphFormat.LineSpacing = 12;

                    tableTextStyle.Priority = 1;
                    tableTextStyle.Font.Name = tableTextStyle.Font.NameAscii
                        = tableTextStyle.Font.NameBi = tableTextStyle.Font.NameOther = TABLE_TEXT_STYLE_FONT;
                    tableTextStyle.LanguageID = tableTextStyle.LanguageIDFarEast = WdLanguageID.wdEnglishCanadian;
                }
            }
        }

        private void CreateTableHeadingStyle()
        {
            // Check if Table Heading style already exist - if not, create new Table Heading
            List<Style> styles = new List<Style>(ThisAddIn.Instance.Application.ActiveDocument.Styles.Cast<Word.Style>());
            if (styles == null || !styles.Any((x) => x.NameLocal == TABLE_HEADING_STYLE_NAME))
            {
                Style tableHeadingStyle = SettingsManager.GetOrCreateDefaultStyle(TABLE_HEADING_STYLE_NAME, WdStyleType.wdStyleTypeParagraphOnly, true);
                if (tableHeadingStyle == null)
                {
                    tableHeadingStyle = Globals.ThisAddIn.Application.ActiveDocument.Styles.Add(TABLE_HEADING_STYLE_NAME);

                    // Basing the heading on the table text style lets it inherit that font, with
                    // -1 turning bold on.
                    object oMissing = TableTextStyleName;
                    tableHeadingStyle.set_BaseStyle(ref oMissing);
                    tableHeadingStyle.Font.Bold = -1;
                    tableHeadingStyle.ParagraphFormat.SpaceBefore = 6;
                    tableHeadingStyle.ParagraphFormat.SpaceAfter = 6;
                }
            }
        }

        private int GetRowCount()
        {
            return Convert.ToInt32(TbRowCount.Text);
        }

        private int GetColumnCount()
        {
            return Convert.ToInt32(TbColumnCount.Text);
        }

        private Table GetSelectedTable()
        {
            if (IsTableSelected())
            {
                // When the selection spans several tables, only the first is used.
                return Globals.ThisAddIn.Application.Selection.Tables[1];
            }
            return null;
        }

        private bool IsTableSelected()
        {
            Word.Selection oSelection = Globals.ThisAddIn.Application.Selection;

            try
            {
                // Any COM error while reading the selection is treated as no table.
                return oSelection.Tables.Count > 0 && oSelection.Range.Rows.Count > 0;
            }
            catch
            {
                return false;
            }
        }

        private void OnInsertButtonClick(object sender, RoutedEventArgs e)
        {
            InsertTable();
        }

        private void OnEditButtonClick(object sender, RoutedEventArgs e)
        {
            EditSelectedTable();
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void NumericTextBoxValidator(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            // Setting Handled blocks typed input that contains any non-digit.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
