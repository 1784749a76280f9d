using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace SoldeTo
{
    public partial class ClosingAgenda
    {
        private const int BUILT_IN_LABEL_COLUMNS = 3;

        /// <summary>
        /// A new document made from the downloaded template, saved first under a temporary name
        /// with the template's extension.
        /// </summary>
        private Document OpenTemplate(byte[] template)
        {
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

            var newTable = index.Tables.Add(index.Range(0, 0), nrOfRows, columnsNeeded.Count);
            PropotionTargetTable(tableSelected, columnsNeeded, newTable);
            for (int i = 1; i <= nrOfRows; i++)
            {
                for (int j = 0; j < columnsNeeded.Count; j++)
                {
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
            var sourceCells = Enumerable.Range(1, tableSelected.Rows.Count)
                .Where(i => !IsHeadingRow(tableSelected.Rows[i]))
                .SelectMany(i => columnsNeeded.Select(j => tableSelected.Cell(i, j).Range))
                .Where(range => !string.IsNullOrWhiteSpace(range.Text?.Replace("\a", string.Empty).Replace("\r", string.Empty)))
                .ToList();
            if (sourceCells.Count == 0)
            {
                return;
            }

            int rows = (sourceCells.Count + BUILT_IN_LABEL_COLUMNS - 1) / BUILT_IN_LABEL_COLUMNS;
            var labelTable = labels.Tables.Add(labels.Range(0, 0), rows, BUILT_IN_LABEL_COLUMNS);
            for (int n = 0; n < sourceCells.Count; n++)
            {
                CopyTableRangeToTableRange(sourceCells[n], labelTable.Cell(n / BUILT_IN_LABEL_COLUMNS + 1, n % BUILT_IN_LABEL_COLUMNS + 1).Range, labels);
            }
        }
    }
}
