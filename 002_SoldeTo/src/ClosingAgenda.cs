/*
 * Turns the table at the cursor into file labels, a record book index, or both, each as a new Word
 * document. The constructor reads the column list and heading style from settings and fetches the
 * two template lists. InsertClosingAgenda takes the first table of the selection and picks a
 * template through GetLabelsTemplate or GetIndexesTemplate, falling back to a built-in layout when
 * none comes back. Optional Word macros named in settings run before and after each kind of
 * output. Copies into table cells go through a scratch paragraph at the end of the target
 * document. For custom labels, the cell styles are reformatted only after the whole table is
 * filled.
 */
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using SoldeTo.Windows.ParagraphNumbering;
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Windows.ParagraphNumbering.Util;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ParagraphFormat = SoldeTo.Windows.ParagraphNumbering.ParagraphFormat;
using SoldeTo.Util;

namespace SoldeTo
{
    /// <summary>
    /// The closing agenda's file labels and record book index made from the table at the cursor,
    /// as the window's OK makes them.
    /// </summary>
    public partial class ClosingAgenda
    {
        /// <summary>
        /// Built-in labels are laid out three to a row, and both the row count and each label's
        /// cell are derived from this.
        /// </summary>
        private const int BUILT_IN_LABEL_COLUMNS = 3;

        /// <summary>
        /// Names of styles already reformatted by ApplyTargetFormat, so that each style changes at
        /// most once. Like rangesToApplyFormat and targetFormat, it keeps its contents for the life
        /// of the instance.
        /// </summary>
        private List<string> formattedStyles = new List<string>();
        /// <summary>
        /// Label cells filled by InsertCustomFileLabels. They are reformatted together once the
        /// table has its final size.
        /// </summary>
        private List<Range> rangesToApplyFormat = new List<Range>();

        /// <summary>
        /// One-based source column numbers from the ClosingAgendaColumnsToUse setting. Null means
        /// every column is used.
        /// </summary>
        private List<int> columnsUsed;
        private Document sourceDocument;
        private Table sourceTable;
        internal List<Common.Models.TemplateListModel> indexTemplates;
        internal List<Common.Models.TemplateListModel> labelsTemplates;
        /// <summary>
        /// Font and paragraph format read once from the style of the first filled label cell, then
        /// applied to the styles of all filled cells.
        /// </summary>
        private ParagraphFormat targetFormat;
        /// <summary>
        /// Extension of the template last chosen by GetLabelsTemplate or GetIndexesTemplate.
        /// OpenTemplate uses ".dotx" when it is null.
        /// </summary>
        private string templateExtension;
        /// <summary>
        /// A row whose first cell has this style is a heading row.
        /// </summary>
        private string tableHeadingStyleName;

        public ClosingAgenda()
        {
            var columnsRange = SettingsManager.GetSetting("ClosingAgendaColumnsToUse", "Sections", null);
            tableHeadingStyleName = SettingsManager.GetSetting("TableHeadingStyle", "Styles", "Table Heading");

            if (columnsRange != null)
            {
                // The setting is split on commas, empty entries are dropped, and each entry is
                // trimmed before parsing, so "1, 3,x,,5" gives [1, 3, 5]. A setting with no valid
                // number becomes null, the same as having no setting.
                var columnsRangeArray = columnsRange.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                columnsUsed = new List<int>();
                foreach (var item in columnsRangeArray)
                {
                    if (int.TryParse(item.Trim(), out int value))
                        columnsUsed.Add(value);
                }
                if (columnsUsed.Count == 0)
                {
                    columnsUsed = null;
                }
            }
            // Both template lists are fetched once, for the current author's company, language and
            // location.
            var currentAuthIds = CurrentAuthorSettings.Current;
            indexTemplates = AdminPanelWebApi.GetTemplateList(Common.TemplateType.RecordBook, currentAuthIds.CompanyId, currentAuthIds.LanguageId, currentAuthIds.LocationId);
            labelsTemplates = AdminPanelWebApi.GetTemplateList(Common.TemplateType.FileLabels, currentAuthIds.CompanyId, currentAuthIds.LanguageId, currentAuthIds.LocationId);
        }

        /// <summary>
        /// What the window's OK does once it has closed, with its choices; false when the cursor
        /// is in no table.
        /// </summary>
        public bool InsertClosingAgenda(bool fileLabels, bool recordBookIndex, Common.Models.TemplateListModel selectedLabelsTemplate, Common.Models.TemplateListModel selectedIndexTemplate)
        {
            // With no open document nothing is done and true is returned. False means only that
            // there was a document but the cursor was in no table.
            if (ThisAddIn.Instance.Application.Documents.Count >= 1)
            {
                sourceDocument = ThisAddIn.Instance.Application.ActiveDocument;
                if (sourceDocument.Application.Selection.Tables.Count > 0)
                {
                    // The first table of the selection is the source. sourceTable keeps it for the
                    // macros run before and after.
                    var selectedTable = sourceDocument.Application.Selection.Tables[1];
                    sourceTable = selectedTable;
                    if (fileLabels)
                    {
                        // A null or empty download means no template applies, so the built-in
                        // layout is used.
                        var template = GetLabelsTemplate(selectedLabelsTemplate);

                        if (template != null && template.Length > 0)
                        {
                            InsertCustomFileLabels(template, selectedTable);
                        }
                        else
                        {
                            InsertBuiltInFileLabels(selectedTable);
                        }

                        // The after-macro runs whichever layout was made.
                        CallAfterFileLabelsFunction();
                    }

                    if (recordBookIndex)
                    {
                        var template = GetIndexesTemplate(selectedIndexTemplate);

                        if (template != null && template.Length > 0)
                        {
                            InsertCustomRecordBookIndex(template, selectedTable);
                        }
                        else
                        {
                            InsertBuiltInRecordBookIndex(selectedTable);
                        }

                        CallAfterRecordBookIndexFunction();
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// With exactly one template, that template is used whatever was selected. With several,
        /// the window's selection decides and must not be null. With none, or no list, null is
        /// returned. The extension is saved for OpenTemplate, which runs before the index lookup
        /// can overwrite it.
        /// </summary>
        private byte[] GetLabelsTemplate(Common.Models.TemplateListModel selectedTemplate)
        {
            int? templateId = null;
            if (labelsTemplates != null)
            {
                if (labelsTemplates.Count == 1)
                {
                    templateId = labelsTemplates[0].Id;
                    templateExtension = labelsTemplates[0].Extension;

                }
                else if (labelsTemplates.Count > 1)
                {
                    templateId = selectedTemplate.Id;
                    templateExtension = selectedTemplate.Extension;
                }
            }

            if (templateId.HasValue)
            {
                return AdminPanelWebApi.GetTemplate(templateId.Value);
            }

            return null;
        }

        /// <summary>
        /// Chooses the index template from indexTemplates by the same rules as GetLabelsTemplate.
        /// </summary>
        private byte[] GetIndexesTemplate(Common.Models.TemplateListModel selectedTemplate)
        {
            int? templateId = null;
            if (indexTemplates != null)
            {
                if (indexTemplates.Count == 1)
                {
                    templateId = indexTemplates[0].Id;
                    templateExtension = indexTemplates[0].Extension;
                }
                else if (indexTemplates.Count > 1)
                {
                    templateId = selectedTemplate.Id;
                    templateExtension = selectedTemplate.Extension;
                }
            }

            if (templateId.HasValue)
            {
                return AdminPanelWebApi.GetTemplate(templateId.Value);
            }

            return null;
        }

        /// <summary>
        /// Each hook runs only when its Sections setting is true. Application.Run calls the named
        /// Word macro with the source document and table, and a failure is logged so that the
        /// output is still made.
        /// </summary>
        private void CallAfterRecordBookIndexFunction()
        {
            var call = SettingsManager.GetSettingAsBool("AfterClosingAgendaIndexCreate", "Sections", false);
            if (call)
            {
                try
                {
                    ThisAddIn.Instance.Application.Run("WordLXAfterClosingAgendaIndexCreate", sourceDocument, sourceTable);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        private void CallBeforeRecordBookIndexFunction()
        {
            var call = SettingsManager.GetSettingAsBool("BeforeClosingAgendaIndexCreate", "Sections", false);
            if (call)
            {
                try
                {
                    ThisAddIn.Instance.Application.Run("WordLXBeforeClosingAgendaIndexCreate", sourceDocument, sourceTable);
                }
                catch (Exception ex)
                {
                    Common.Logger.LogException(ex);
                }
            }
        }

        private void CallAfterFileLabelsFunction()
        {
            var call = SettingsManager.GetSettingAsBool("AfterClosingAgendaLabelsCreate", "Sections", false);
            if (call)
            {
                try
                {
                    ThisAddIn.Instance.Application.Run("WordLXAfterClosingAgendaLabelsCreate", sourceDocument, sourceTable);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        private void CallBeforeFileLabelsFunction()
        {
            var call = SettingsManager.GetSettingAsBool("BeforeClosingAgendaLabelsCreate", "Sections", false);
            if (call)
            {
                try
                {
                    ThisAddIn.Instance.Application.Run("WordLXBeforeClosingAgendaLabelsCreate", sourceDocument, sourceTable);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// A new document made from the downloaded template, saved first under a temporary name
        /// with the template's extension.
        /// </summary>
        private Document OpenTemplate(byte[] template)
        {
            // The bytes are written under a new GUID name in the temp folder. Documents.Add then
            // creates a new document based on that file rather than opening the file itself.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + (templateExtension ?? ".dotx"));
            File.WriteAllBytes(path, template);
            return ThisAddIn.Instance.Application.Documents.Add(path);
        }

        /// <summary>
        /// Without a firm template the index is a new document holding a table of the chosen
        /// columns of every row, sized in the proportions of the source.
        /// </summary>
        private void InsertBuiltInRecordBookIndex(Table tableSelected)
        {
            Document index = ThisAddIn.Instance.Application.Documents.Add();

            CallBeforeRecordBookIndexFunction();
            var columnsNeeded = GetColumnsNeeded(tableSelected);
            var nrOfRows = tableSelected.Rows.Count;

            // Every source row, heading rows included, gets a row in the new table, with one
            // column per chosen source column in the configured order.
            var newTable = index.Tables.Add(index.Range(0, 0), nrOfRows, columnsNeeded.Count);
            PropotionTargetTable(tableSelected, columnsNeeded, newTable);
            for (int i = 1; i <= nrOfRows; i++)
            {
                for (int j = 0; j < columnsNeeded.Count; j++)
                {
                    // Source cell (i, columnsNeeded[j]) goes to target cell (i, j + 1). For
                    // example, with columns [2, 4], source column 4 fills target column 2.
                    CopyTableRangeToTableRange(tableSelected.Cell(i, columnsNeeded[j]).Range, newTable.Cell(i, j + 1).Range, index);
                }
            }
        }

        /// <summary>
        /// Without a firm template the labels are a new document with a table of three labels a
        /// row: one label each non-empty cell of the chosen columns, heading rows left out.
        /// </summary>
        private void InsertBuiltInFileLabels(Table tableSelected)
        {
            Document labels = ThisAddIn.Instance.Application.Documents.Add();

            CallBeforeFileLabelsFunction();
            var columnsNeeded = GetColumnsNeeded(tableSelected);
            // Heading rows are left out, and cells are taken row by row in column order. Cells
            // holding only the end-of-cell and paragraph marks are dropped. For example, 4 rows
            // with 1 heading row and columns [1, 2] give 6 cells, and one blank cell leaves 5.
            var sourceCells = Enumerable.Range(1, tableSelected.Rows.Count)
                .Where(i => !IsHeadingRow(tableSelected.Rows[i]))
                .SelectMany(i => columnsNeeded.Select(j => tableSelected.Cell(i, j).Range))
                .Where(range => !string.IsNullOrWhiteSpace(range.Text?.Replace("\a", string.Empty).Replace("\r", string.Empty)))
                .ToList();
            // With no label text, the new document stays open and empty, with no table.
            if (sourceCells.Count == 0)
            {
                return;
            }

            // Ceiling division: 5 labels give (5 + 2) / 3 = 2 rows. Label n goes to row n / 3 + 1
            // and column n % 3 + 1, so label 4 lands in row 2, column 2.
            int rows = (sourceCells.Count + BUILT_IN_LABEL_COLUMNS - 1) / BUILT_IN_LABEL_COLUMNS;
            var labelTable = labels.Tables.Add(labels.Range(0, 0), rows, BUILT_IN_LABEL_COLUMNS);
            for (int n = 0; n < sourceCells.Count; n++)
            {
                CopyTableRangeToTableRange(sourceCells[n], labelTable.Cell(n / BUILT_IN_LABEL_COLUMNS + 1, n % BUILT_IN_LABEL_COLUMNS + 1).Range, labels);
            }
        }

        private void InsertCustomRecordBookIndex(byte[] template, Table tableSelected)
        {
            Document sourceTemplate = OpenTemplate(template);

            CallBeforeRecordBookIndexFunction();
            var columnsNeeded = GetColumnsNeeded(tableSelected);
            var nrOfRows = tableSelected.Rows.Count;

            // With one chosen column, the index is a run of paragraphs appended to the template,
            // one per source row including heading rows, instead of a table.
            if (columnsNeeded.Count == 1)
            {
                for (int i = 1; i <= nrOfRows; i++)
                {
                    sourceTemplate.Paragraphs.Add();
                    var paragraphRange = sourceTemplate.Paragraphs.Last.Range;
                    // The formatted text is copied straight in. DeleteUnwantedCharacter then
                    // removes a trailing end-of-cell mark if one came with it.
                    paragraphRange.FormattedText = tableSelected.Cell(i, columnsNeeded.First()).Range.FormattedText;
                    DeleteUnwantedCharacter(paragraphRange);
                }
            }
            else
            {
                // With several columns, the table goes at the end of the template's existing
                // content.
                Range lastParagraphRange = sourceTemplate.Content;
                lastParagraphRange.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd);
                var newTable = sourceTemplate.Tables.Add(lastParagraphRange, nrOfRows, columnsNeeded.Count, Type.Missing, Type.Missing);
                PropotionTargetTable(tableSelected, columnsNeeded, newTable);

                for (int i = 1; i <= nrOfRows; i++)
                {
                    for (int j = 0; j < columnsNeeded.Count; j++)
                    {
                        CopyTableRangeToTableRange(tableSelected.Cell(i, columnsNeeded[j]).Range, newTable.Cell(i, j + 1).Range, sourceTemplate);
                    }
                }
            }
        }

        /// <summary>
        /// The column count comes from the first row only. Configured columns beyond it are dropped
        /// and the rest keep their given order: with [2, 5] and 4 columns the result is [2]. If
        /// none is left, or none was configured, columns 1 to 4 are all used.
        /// </summary>
        private List<int> GetColumnsNeeded(Table tableSelected)
        {
            int nrOfColumns = tableSelected.Rows[1].Cells.Count;
            List<int> columnsNeeded = null;
            if (columnsUsed != null)
            {
                columnsNeeded = columnsUsed.Where(x => x <= nrOfColumns).ToList();
            }
            if (columnsNeeded == null || columnsNeeded.Count == 0)
            {
                columnsNeeded = Enumerable.Range(1, nrOfColumns).ToList();
            }

            return columnsNeeded;
        }

        private void InsertCustomFileLabels(byte[] template, Table sourceTable)
        {
            Document sourceTemplate = OpenTemplate(template);

            CallBeforeFileLabelsFunction();
            var columnsNeeded = GetColumnsNeeded(sourceTable);
            // Counts heading rows wherever they sit in the table, which matches the rows the fill
            // loop skips.
            var tableStartIndex = GetHeadingRowCount(sourceTable);
            var sourceNrOfRows = sourceTable.Rows.Count;

            if (sourceTemplate != null)
            {
                if (sourceTemplate.Tables?.Count > 0)
                {
                    var destinationTable = sourceTemplate.Tables[1];
                    var columnsInTarget = destinationTable.Rows[1].Cells.Count;
                    // Cells needed are non-heading rows times chosen columns, spread over the
                    // template's columns. For example, 10 rows with 2 headings and 2 columns give
                    // 16 cells, and with 3 template columns that is ceil(16 / 3) = 6 rows.
                    var newNumberOfRows = (int)Math.Ceiling((decimal)((sourceNrOfRows - tableStartIndex) * columnsNeeded.Count) / columnsInTarget);

                    // Slots left unused in the last row: NegativeMod(16, 3) = 2.
                    var cellsBeingEmpty = NegativeMod((sourceNrOfRows - tableStartIndex) * columnsNeeded.Count, columnsInTarget);

                    int emptyCells = 0;

                    var sourceOriginalRows = destinationTable.Rows.Count;
                    // The template's table is grown or cut to that row count. Rows are deleted
                    // from the bottom so that the indexes still to be deleted stay valid.
                    if (sourceOriginalRows < newNumberOfRows)
                    {
                        for (int i = 0; i < newNumberOfRows - sourceOriginalRows; i++)
                        {
                            destinationTable.Rows.Add();
                        }
                    }
                    else if (sourceOriginalRows > newNumberOfRows)
                    {
                        for (int i = sourceOriginalRows; i > newNumberOfRows; i--)
                        {
                            destinationTable.Rows[i].Delete();
                        }
                    }

                    // One-based slot number of the next label. Slot s goes to row ceil(s /
                    // columns) and column s % columns, where 0 means the last column. With 3
                    // columns, slot 6 is row 2, column 3, and slot 7 is row 3, column 1.
                    var currentDestinationCell = 0;


                    for (int i = 1; i <= sourceNrOfRows; i++)
                    {
                        if (!IsHeadingRow(sourceTable.Rows[i]))
                        {
                            for (int j = 0; j < columnsNeeded.Count; j++)
                            {
                                currentDestinationCell++;
                                int rowInDestination = (int)Math.Ceiling((decimal)currentDestinationCell / columnsInTarget);
                                int columnInDestination = currentDestinationCell % columnsInTarget;

                                if (columnInDestination == 0)
                                {
                                    columnInDestination = columnsInTarget;
                                }
                                try
                                {
                                    // A blank source cell gives its slot back, so labels stay
                                    // packed with no gaps, and it is counted in emptyCells for
                                    // trimming at the end.
                                    if (!string.IsNullOrWhiteSpace(sourceTable.Cell(i, columnsNeeded[j]).Range.Text?.Replace("\a", string.Empty)))
                                    {
                                        // The first filled cell fixes targetFormat from the
                                        // template's own style before its content is replaced.
                                        CopyTargetFormat(destinationTable.Rows[rowInDestination].Cells[columnInDestination].Range);
                                        CopyTableRangeToTableRange(sourceTable.Cell(i, columnsNeeded[j]).Range, destinationTable.Rows[rowInDestination].Cells[columnInDestination].Range, sourceTemplate);
                                        rangesToApplyFormat.Add(destinationTable.Rows[rowInDestination].Cells[columnInDestination].Range);
                                    }
                                    else
                                    {
                                        emptyCells++;
                                        currentDestinationCell--;
                                    }

                                }
                                catch (Exception ex) { }
                            }
                        }
                    }

                    // Rows freed by blank cells and unused slots are whole rows at the bottom. For
                    // example, 4 blank cells plus 2 unused slots with 3 columns give 6 / 3 = 2
                    // rows deleted. Integer division keeps any partly used row.
                    var extraRows = (emptyCells + cellsBeingEmpty) / columnsInTarget;
                    var sourceFinalRows = destinationTable.Rows.Count;
                    for (int i = sourceFinalRows; i > sourceFinalRows - extraRows; i--)
                    {
                        destinationTable.Rows[i].Delete();
                    }
                    // Styles are reformatted only after every cell is filled and the table is
                    // trimmed.
                    ApplyTargetFormats();
                }
            }
        }

        private bool IsHeadingRow(Row row)
        {
            // Only the style of the row's first cell decides, compared with the configured heading
            // style by its local name.
            return (row.Cells[1].Range.Style as Microsoft.Office.Interop.Word.Style).NameLocal == tableHeadingStyleName;
        }

        private int GetHeadingRowCount(Table tableSelected)
        {
            var headingRowNr = 0;
            if(tableSelected != null)
            {
                foreach (Row row in tableSelected.Rows)
                {
                    if (IsHeadingRow(row))
                        headingRowNr++;
                }
            }

            return headingRowNr;
        }

        /// <summary>
        /// Target column widths keep the proportions of the chosen source columns, measured in the
        /// source's first row, and are scaled so that the target's total width is unchanged. For
        /// example, source widths 100 and 300 with a target total of 432 give a factor of 1.08, so
        /// the widths become 108 and 324.
        /// </summary>
        private static void PropotionTargetTable(Table sourceTable, List<int> columnsNeeded, Table targetTable)
        {
            var cellsWidthDictionary = new Dictionary<int, float>();
            foreach (var col in columnsNeeded)
            {
                cellsWidthDictionary[col] = sourceTable.Cell(1, col).Width;
            }

            float destinationTableWidth = 0f;
            foreach (Microsoft.Office.Interop.Word.Column item in targetTable.Columns)
            {
                destinationTableWidth += item.Width;
            }
            float propotionValue = destinationTableWidth / cellsWidthDictionary.Values.Sum();
            int counter = 0;
            foreach (Microsoft.Office.Interop.Word.Column item in targetTable.Columns)
            {
                item.Width = cellsWidthDictionary[columnsNeeded[counter]] * propotionValue;
                counter++;
            }
        }

        /// <summary>
        /// Works on a duplicate, so the caller's range is left unchanged. It checks the
        /// next-to-last character position of the range against character and, if that does not
        /// match, the last position. The first match is deleted, and a failed delete is ignored.
        /// </summary>
        private void DeleteUnwantedCharacter(Range range, string character = "\r\a")
        {
            range = range.Duplicate;

            range.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd);
            range.MoveStart(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, -2);
            range.MoveEnd(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, -1);

            if (range.Text == character)
            {
                try
                {
                    range.Delete();
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                range.MoveEnd(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1);
                range.MoveStart(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1);
            
                if (range.Text == character)
                {
                    try
                    {
                        range.Delete();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

        }

        /// <summary>
        /// The source is first copied into a new paragraph at the end of the target document. The
        /// target cell takes its formatted text from there, and only then is that scratch paragraph
        /// deleted. Trailing "\r" and then "\r\n" left in the cell are trimmed last.
        /// </summary>
        private void CopyTableRangeToTableRange(Range source, Range target, Document targetDocument)
        {
            Microsoft.Office.Interop.Word.Paragraph copiedParagraph = CopyToTheEndOfTheDocument(targetDocument, source);
            target.FormattedText = copiedParagraph.Range.FormattedText;
            DeleteCopiedParagraph(copiedParagraph);
            DeleteUnwantedCharacter(target, "\r");
            DeleteUnwantedCharacter(target, "\r\n");
        }

        private Microsoft.Office.Interop.Word.Paragraph CopyToTheEndOfTheDocument(Microsoft.Office.Interop.Word.Document newDoc, Range range)
        {
            // Paragraphs.Add appends an empty paragraph at the end, so Paragraphs.Last is that new
            // paragraph, which then receives the source's formatted text.
            newDoc.Paragraphs.Add();
            Microsoft.Office.Interop.Word.Paragraph lastParagraph = newDoc.Paragraphs.Last;
            Range lastParagraphRange = lastParagraph.Range;
            lastParagraphRange.FormattedText = range.FormattedText;
            DeleteUnwantedCharacter(lastParagraphRange);
            return lastParagraph;
        }

        private void DeleteCopiedParagraph(Microsoft.Office.Interop.Word.Paragraph paragraph)
        {
            try
            {
                paragraph.Range.Delete(Type.Missing);
            }
            catch (Exception ex) { }
        }

        private void CopyTargetFormat(Range range)
        {
            // Read only once, from the style of the range's first paragraph, and later cells do
            // not change it. A range with no style leaves a format whose font preferences are all
            // empty.
            if (targetFormat == null)
            {
                var paragraphStyle = range.Paragraphs.First.Style as Microsoft.Office.Interop.Word.Style;
                targetFormat = new ParagraphFormat();
                targetFormat.FontPreferences = new ParagraphFontPreferences();
                SyncParagraphFormatWithStyle(targetFormat, paragraphStyle);
            }
        }

        private void ApplyTargetFormats()
        {
            foreach (var sourceTableRange in rangesToApplyFormat)
            {
                ApplyTargetFormat(sourceTableRange);
            }
        }

        private void ApplyTargetFormat(Range range)
        {
            // Nothing is applied until a format has been read. Each paragraph's style is changed
            // at most once, tracked by name in formattedStyles. The list level changed is the one
            // given by the whole range's list format, not by each paragraph. Errors on a paragraph
            // are swallowed.
            if (targetFormat != null)
            {
                foreach (Microsoft.Office.Interop.Word.Paragraph paragraph in range.Paragraphs)
                {
                    try
                    {
                        var paragraphStyle = paragraph.Style as Microsoft.Office.Interop.Word.Style;
                        if (!formattedStyles.Contains(paragraphStyle.NameLocal))
                        {
                            ApplyFormatToStyle(targetFormat, paragraphStyle);
                            if (range.ListFormat?.ListTemplate != null)
                                ApplyFormatToListLevel(targetFormat, range.ListFormat.ListTemplate.ListLevels[range.ListFormat.ListLevelNumber]);
                            formattedStyles.Add(paragraphStyle.NameLocal);
                        }
                    }
                    catch (Exception ex) { }
                }
            }
        }

        private static void SyncParagraphFormatWithStyle(ParagraphFormat paragraphFormat, Microsoft.Office.Interop.Word.Style style)
        {
            if (style != null)
            {
                paragraphFormat.FontPreferences.Name = style.Font.Name;
                paragraphFormat.FontPreferences.Size = style.Font.Size;
                // Word reports a true font attribute as -1. Any other value, including Word's
                // value for mixed formatting, reads as false here.
                paragraphFormat.FontPreferences.IsAllCaps = style.Font.AllCaps == -1;
                paragraphFormat.FontPreferences.IsSmallCaps = style.Font.SmallCaps == -1;
                paragraphFormat.FontPreferences.IsBold = style.Font.Bold == -1;
                paragraphFormat.FontPreferences.IsItalic = style.Font.Italic == -1;
                paragraphFormat.FontPreferences.NameBi = style.Font.NameBi;
                paragraphFormat.FontPreferences.SizeBi = style.Font.SizeBi;
                paragraphFormat.FontPreferences.IsBoldBi = style.Font.BoldBi == -1;
                paragraphFormat.FontPreferences.IsItalicBi = style.Font.ItalicBi == -1;
                paragraphFormat.FontPreferences.UnderlineType = Utils.GetValidUnderlineValue(style.Font.Underline);
                paragraphFormat.FontPreferences.HexColor = FontUtil.ConvertWdColorToHex(style.Font.Color);
                // Spacing is truncated to whole points, so 6.5 becomes 6.
                paragraphFormat.SpacingBefore = (int)style.ParagraphFormat.SpaceBefore;
                paragraphFormat.SpacingAfter = (int)style.ParagraphFormat.SpaceAfter;
                paragraphFormat.LineSpacingValue = style.ParagraphFormat.LineSpacing;
                paragraphFormat.LineSpacingType = style.ParagraphFormat.LineSpacingRule;
            }
        }

        private void ApplyFormatToStyle(ParagraphFormat paragraphFormat, Microsoft.Office.Interop.Word.Style paragraphStyle)
        {
            // Empty preferences fall back to size 12, no bold, italic, caps or underline, no space
            // before, 12 points after and line spacing 1. The spacing rule has no fallback and
            // must be set.
            paragraphStyle.Font.Name = paragraphFormat.FontPreferences.Name;
            paragraphStyle.Font.Size = paragraphFormat.FontPreferences.Size ?? 12;
            paragraphStyle.Font.NameBi = paragraphFormat.FontPreferences.NameBi;
            paragraphStyle.Font.SizeBi = paragraphFormat.FontPreferences.SizeBi ?? 12;

            paragraphStyle.Font.Bold = (paragraphFormat.FontPreferences.IsBold ?? false) ? -1 : 0;
            paragraphStyle.Font.Italic = (paragraphFormat.FontPreferences.IsItalic ?? false) ? -1 : 0;
            paragraphStyle.Font.BoldBi = (paragraphFormat.FontPreferences.IsBoldBi ?? false) ? -1 : 0;
            paragraphStyle.Font.ItalicBi = (paragraphFormat.FontPreferences.IsItalicBi ?? false) ? -1 : 0;

            paragraphStyle.Font.Underline = paragraphFormat.FontPreferences.UnderlineType ?? Microsoft.Office.Interop.Word.WdUnderline.wdUnderlineNone;
            paragraphStyle.Font.AllCaps = (paragraphFormat.FontPreferences.IsAllCaps ?? false) ? -1 : 0;
            paragraphStyle.Font.SmallCaps = (paragraphFormat.FontPreferences.IsSmallCaps ?? false) ? -1 : 0;
            if (paragraphFormat.FontPreferences.HexColor != null)
            {
                try
                {
                    // The colour is set as RGB first. If that fails, the hex value is converted to
                    // a WdColor instead.
                    paragraphStyle.Font.TextColor.RGB = Utils.GetRgbFromWpfColor(paragraphFormat.FontPreferences.HexColor);
                }
                catch (Exception ex)
                {
                    paragraphStyle.Font.Color = FontUtil.ConvertHexToWdColor(paragraphFormat.FontPreferences.HexColor);
                }
            }

            paragraphStyle.ParagraphFormat.SpaceBefore = paragraphFormat.SpacingBefore ?? 0;
            paragraphStyle.ParagraphFormat.SpaceAfter = paragraphFormat.SpacingAfter ?? 12;
            paragraphStyle.ParagraphFormat.LineSpacing = paragraphFormat.LineSpacingValue ?? 1;
            paragraphStyle.ParagraphFormat.LineSpacingRule = paragraphFormat.LineSpacingType.Value;
        }

        private void ApplyFormatToListLevel(ParagraphFormat paragraphFormat, ListLevel level)
        {
            // Gives the list level's number the same font settings as the style, without the
            // paragraph spacing.
            level.Font.Name = paragraphFormat.FontPreferences.Name;
            level.Font.Size = paragraphFormat.FontPreferences.Size ?? 12;
            level.Font.NameBi = paragraphFormat.FontPreferences.NameBi;
            level.Font.SizeBi = paragraphFormat.FontPreferences.SizeBi ?? 12;

            level.Font.Bold = (paragraphFormat.FontPreferences.IsBold ?? false) ? -1 : 0;
            level.Font.Italic = (paragraphFormat.FontPreferences.IsItalic ?? false) ? -1 : 0;
            level.Font.BoldBi = (paragraphFormat.FontPreferences.IsBoldBi ?? false) ? -1 : 0;
            level.Font.ItalicBi = (paragraphFormat.FontPreferences.IsItalicBi ?? false) ? -1 : 0;

            level.Font.Underline = paragraphFormat.FontPreferences.UnderlineType ?? Microsoft.Office.Interop.Word.WdUnderline.wdUnderlineNone;
            level.Font.AllCaps = (paragraphFormat.FontPreferences.IsAllCaps ?? false) ? -1 : 0;
            level.Font.SmallCaps = (paragraphFormat.FontPreferences.IsSmallCaps ?? false) ? -1 : 0;
            
            if (paragraphFormat.FontPreferences.HexColor != null)
            {
                try
                {
                    level.Font.TextColor.RGB = Utils.GetRgbFromWpfColor(paragraphFormat.FontPreferences.HexColor);
                }
                catch (Exception ex)
                {
                    level.Font.Color = FontUtil.ConvertHexToWdColor(paragraphFormat.FontPreferences.HexColor);
                }
            }
            
        }

        private int NegativeMod(int a, int b)
        {
            // Number of steps from a up to the next multiple of b. For a = 16 and b = 3 it gives
            // (3 - 1) % 3 = 2, and for a = 15 it gives (3 - 0) % 3 = 0. The outer % makes an exact
            // multiple give 0 rather than b.
            return (b - (a % b)) % b;
        }
    }
}
