/*
 * Inserts a Word table at the selection or reworks the selected one, applying the options held in
 * the boolean properties. InsertTable and EditSelectedTable each turn off change tracking and wrap
 * the work in one named undo step. Both then hand the table to ConfigureTable, which makes sure
 * default table text and heading styles exist before formatting the heading row, borders, row
 * breaking, column widths and body-row styles. Style names are read lazily from the Styles
 * settings section and cached in fields. Any exception during the work is logged and not rethrown.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;
using Style = Microsoft.Office.Interop.Word.Style;
using SoldeTo.Util;
namespace SoldeTo.Windows
{
    /// <summary>
    /// What the table window's Insert and Edit buttons do, the window's check boxes as the
    /// properties below.
    /// </summary>
    public partial class TableInsertion
    {
        /// <summary>
        /// The default names are what CreateTableTextStyle and CreateTableHeadingStyle look for and
        /// create, whatever names the settings give.
        /// </summary>
        private const string TABLE_TEXT_STYLE_NAME = "Table Text";
        public const string TABLE_HEADING_STYLE_NAME = "Table Heading";
        private const string TABLE_TEXT_STYLE_FONT = "Arial";

        /// <summary>
        /// Caches filled on first read by the properties below; null means not yet read.
        /// </summary>
        private string tableHeadingStyleName;
        private string tableTextStyleName;

        /// <summary>
        /// Set only by the TableHeadingCenterStyleName getter, so it is meaningful only after that
        /// getter has run.
        /// </summary>
        internal bool tableHeadingCenterUsesTableHeadingStyle;
        private string tableHeadingCenterStyleName;

        /// <summary>
        /// The body-row style: setting TableTextStyle of section Styles, else "Table Text".
        /// </summary>
        internal string TableTextStyleName => tableTextStyleName ?? (tableTextStyleName = SettingsManager.GetSetting("TableTextStyle", "Styles", TABLE_TEXT_STYLE_NAME));

        /// <summary>
        /// The heading-row style: setting TableHeadingStyle of section Styles, else "Table Heading"
        /// (as the closing agenda reads it).
        /// </summary>
        internal string TableHeadingStyleName => tableHeadingStyleName ?? (tableHeadingStyleName = SettingsManager.GetSetting("TableHeadingStyle", "Styles", TABLE_HEADING_STYLE_NAME));

        /// <summary>
        /// The centred heading-row style: setting TableHeadingCenterStyle of section Styles. Without
        /// it the heading style is used and centring is applied directly.
        /// </summary>
        internal string TableHeadingCenterStyleName
        {
            get
            {
                if (tableHeadingCenterStyleName == null)
                {
                    // Read without a default, so an absent or empty setting is detected on the
                    // next line.
                    tableHeadingCenterStyleName = SettingsManager.GetSetting("TableHeadingCenterStyle", "Styles");
                    tableHeadingCenterUsesTableHeadingStyle = string.IsNullOrEmpty(tableHeadingCenterStyleName);
                    // Falling back to the heading style here is what makes ConfigureTable add
                    // centring as direct formatting.
                    if (tableHeadingCenterUsesTableHeadingStyle)
                        tableHeadingCenterStyleName = TableHeadingStyleName;
                }
                return tableHeadingCenterStyleName;
            }
        }

        public bool HasHeadingRow { get; set; }
        public bool HeadingRowsCentered { get; set; }
        public bool HeadingRowsRepeat { get; set; }
        public bool AddBorders { get; set; }
        public bool DoNotBreakAcrossRows { get; set; }
        public bool DoNotResizeColumnsToFitContents { get; set; }
        public bool FormatNonHeadingRows { get; set; }

        public void InsertTable(string rowCount, string columnCount)
        {
            // Change tracking stays off until the using block disposes the disabler, so the
            // inserted table is not recorded as a revision.
            using (var tc = new SoldeTo.Util.TrackChangesDisabler(ThisAddIn.Instance.Application.ActiveDocument))
            {
                tc.DisableTrackChanges();
                Range selectionRange = Globals.ThisAddIn.Application.ActiveDocument.Application.Selection.Range;
                // Groups every edit below into one undo step named "Table insertion".
                using (new SoldeTo.Util.DocumentUndoTransaction("Table insertion"))
                {
                    try
                    {
                        // A row or column count that is not a number makes Convert throw, and the
                        // catch below logs it; no table is added.
                        Table table = selectionRange.Tables.Add(selectionRange, GetRowCount(rowCount), GetColumnCount(columnCount));

                        // A new table whose style is missing or is not a table style is given the
                        // built-in Normal Table style, so ConfigureTable starts from a table
                        // style.
                        if ((table.get_Style() as Style)?.Type != WdStyleType.wdStyleTypeTable)
                        {
                            object normalTableStyle = WdBuiltinStyle.wdStyleNormalTable;
                            table.set_Style(ref normalTableStyle);
                        }

                        ConfigureTable(table);
                    }
                    catch (Exception e)
                    {
                        // The error is only logged; the undo transaction and the tracking disabler
                        // are still disposed by their using blocks.
                        SoldeTo.Common.Logger.LogException(e);
                    }
                }
            }
        }

        /// <summary>
        /// With no table selected, GetSelectedTable gives null and ConfigureTable fails at its
        /// first use of the table; that exception is logged like any other.
        /// </summary>
        public void EditSelectedTable()
        {
            using (var tc = new SoldeTo.Util.TrackChangesDisabler(ThisAddIn.Instance.Application.ActiveDocument))
            {
                tc.DisableTrackChanges();
                using (new SoldeTo.Util.DocumentUndoTransaction("Table modification"))
                {
                    try
                    {
                        ConfigureTable(GetSelectedTable());
                    }
                    catch (Exception e)
                    {
                        SoldeTo.Common.Logger.LogException(e);
                    }
                }
            }
        }

        /// <summary>
        /// The two style checks run first so that the default styles exist before any row is given
        /// them by name.
        /// </summary>
        private void ConfigureTable(Table table)
        {
            CreateTableTextStyle();
            CreateTableHeadingStyle();

            // Heading Row Options

            object oMissing;
            bool oClearStyle;

            if (HasHeadingRow)
            {
                Row headingRow = table.Rows[1];

                // The setting holds a WdColor number; the default is automatic colour.
                WdColor HeadingShading = (WdColor)SettingsManager.GetSettingAsInt("TableHeadingShading", "Styles",
                    (int)WdColor.wdColorAutomatic, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);

                headingRow.Shading.ForegroundPatternColor = HeadingShading;

                int headingVerticalAlignmentOption = SettingsManager.GetSettingAsInt("TableHeadingVerticalAlignment", "Styles", 0, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);
                // Values above 1 are clamped to 3, which is WdCellVerticalAlignment's bottom
                // value. For example, setting 2 gives bottom, 1 gives centre and 0 gives top.
                headingRow.Cells.VerticalAlignment = (WdCellVerticalAlignment)(headingVerticalAlignmentOption > 1 ? 3 : headingVerticalAlignmentOption);

                if (HeadingRowsCentered)
                {
                    // This read runs the TableHeadingCenterStyleName getter, which sets the flag
                    // checked below. It also overwrites the heading-name cache, so later reads of
                    // TableHeadingStyleName on this instance give the centred style's name.
                    tableHeadingStyleName = TableHeadingCenterStyleName;
                    object headingStyle = tableHeadingStyleName;
                    headingRow.Range.set_Style(ref headingStyle);
                    if (tableHeadingCenterUsesTableHeadingStyle)
                    {
                        Style tableHeadingCenterStyle = Utils.GetStyleByName(tableHeadingStyleName.ToString());
                        // Centring is added directly only when the style cannot be found or does
                        // not centre its paragraphs itself.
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
                    headingRow.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                }

                headingRow.HeadingFormat = HeadingRowsRepeat ? -1 : 0;
            }
            else
            {
                // Without a heading row, row 1 takes row 2's shading and texture, or automatic
                // colour and no texture in a one-row table. It is set to top alignment and stops
                // repeating, which undoes heading formatting an edited table may carry.
                Row headingRow = table.Rows[1];
                Row nextRow = null;

                if (table.Rows.Count > 1)
                {
                    nextRow = table.Rows[2];
                }

                headingRow.Shading.ForegroundPatternColor = nextRow != null ? nextRow.Shading.ForegroundPatternColor : WdColor.wdColorAutomatic;
                headingRow.Shading.Texture = nextRow != null ? nextRow.Shading.Texture : WdTextureIndex.wdTextureNone;

                headingRow.Cells.VerticalAlignment = WdCellVerticalAlignment.wdCellAlignVerticalTop;
                headingRow.HeadingFormat = 0;
            }

            // Other Options
            table.Borders.Enable = AddBorders ? -1 : 0;
            foreach (Row row in table.Rows)
            {
                // Word's COM booleans use -1 for true and 0 for false, so checking the box sets 0
                // on every row.
                row.AllowBreakAcrossPages = DoNotBreakAcrossRows ? 0 : -1;
            }

            if (DoNotResizeColumnsToFitContents)
            {
                table.AllowAutoFit = false;
                table.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitFixed);

                // Widths are evened row by row only when there is more than one column.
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
                // Fits columns to their content within a table that takes the full width, 100
                // percent.
                table.AllowAutoFit = true;
                table.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitContent);
                table.PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPercent;
                table.PreferredWidth = 100;
            }

            if (FormatNonHeadingRows)
            {
                oMissing = TableTextStyleName;
                oClearStyle = false;
            }
            else
            {
                // Without body-row formatting, rows go back to the Normal style under its
                // localized name and then get Arial as direct font formatting below.
                oMissing = Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal);
                oClearStyle = true;
            }

            // Body rows start at row 2 when there is a heading row. For example, a 3-row table
            // with a heading row styles rows 2 and 3, and without one it styles rows 1 to 3.
            for (int i = HasHeadingRow ? 2 : 1; i <= table.Rows.Count; i++)
            {
                table.Rows[i].Range.set_Style(ref oMissing);
                if (oClearStyle)
                {
                    table.Rows[i].Range.Font.Name = table.Rows[i].Range.Font.NameAscii = table.Rows[i].Range.Font.NameBi = table.Rows[i].Range.Font.NameOther = TABLE_TEXT_STYLE_FONT;
                }
            }

        }

        /// <summary>
        /// Looks for a style whose local name is "Table Text". If none exists it first asks
        /// SettingsManager for a default style, and only when that returns null builds one here:
        /// based on Normal, 3 pt before and after, 12 pt line spacing, Arial, priority 1, English
        /// (Canada).
        /// </summary>
        private void CreateTableTextStyle()
        {
            List<Style> styles = new List<Style>(ThisAddIn.Instance.Application.ActiveDocument.Styles.Cast<Word.Style>());

            if (styles == null || !styles.Any((x) => x.NameLocal == TABLE_TEXT_STYLE_NAME))
            {
                Style tableTextStyle = SettingsManager.GetOrCreateDefaultStyle(TABLE_TEXT_STYLE_NAME, WdStyleType.wdStyleTypeParagraphOnly, true);
                if (tableTextStyle == null)
                {
                    tableTextStyle = Globals.ThisAddIn.Application.ActiveDocument.Styles.Add(TABLE_TEXT_STYLE_NAME);

                    object oMissing = "Normal";
                    tableTextStyle.set_BaseStyle(ref oMissing);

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
            // Same pattern as CreateTableTextStyle. A style built here is based on the configured
            // body-row style name, so it inherits that style's font and adds bold and 6 pt
            // spacing.
            if (styles == null || !styles.Any((x) => x.NameLocal == TABLE_HEADING_STYLE_NAME))
            {
                Style tableHeadingStyle = SettingsManager.GetOrCreateDefaultStyle(TABLE_HEADING_STYLE_NAME, WdStyleType.wdStyleTypeParagraphOnly, true);
                if (tableHeadingStyle == null)
                {
                    tableHeadingStyle = Globals.ThisAddIn.Application.ActiveDocument.Styles.Add(TABLE_HEADING_STYLE_NAME);

                    object oMissing = TableTextStyleName;
                    tableHeadingStyle.set_BaseStyle(ref oMissing);
                    tableHeadingStyle.Font.Bold = -1;
                    tableHeadingStyle.ParagraphFormat.SpaceBefore = 6;
                    tableHeadingStyle.ParagraphFormat.SpaceAfter = 6;
                }
            }
        }

        private int GetRowCount(string rowCount)
        {
            // Convert.ToInt32 gives 0 for null and throws for text that is not an integer.
            return Convert.ToInt32(rowCount);
        }

        private int GetColumnCount(string columnCount)
        {
            return Convert.ToInt32(columnCount);
        }

        internal Table GetSelectedTable()
        {
            if (IsTableSelected())
            {
                // Returns the first table touching the selection.
                return Globals.ThisAddIn.Application.Selection.Tables[1];
            }
            return null;
        }

        internal bool IsTableSelected()
        {
            Word.Selection oSelection = Globals.ThisAddIn.Application.Selection;

            try
            {
                // Any error while reading the selection counts as no table selected.
                return oSelection.Tables.Count > 0 && oSelection.Range.Rows.Count > 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
