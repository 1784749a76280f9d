// Stands in for Word's tables (Microsoft.Office.Interop.Word: Tables, Table, Rows, Row, Columns, Column,
// Cells, Cell): a table is held in the story between two marks, each cell ending with an
// end-of-cell mark and each row with an end-of-row mark, so it is copied and deleted with its text.
// Rows keep their alignment, shading, repeated heading and breaking across pages; tables their autofit,
// preferred width and style; cells their width and vertical alignment, and merge within a row.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdRowAlignment { wdAlignRowLeft = 0, wdAlignRowCenter = 1, wdAlignRowRight = 2 }
    public enum WdCellVerticalAlignment { wdCellAlignVerticalTop = 0, wdCellAlignVerticalCenter = 1, wdCellAlignVerticalBottom = 3 }
    public enum WdAutoFitBehavior { wdAutoFitFixed = 0, wdAutoFitContent = 1, wdAutoFitWindow = 2 }

    public class Tables : IEnumerable
    {
        private readonly Range range;
        internal Tables(Range range) { this.range = range; }

        private List<Table> Items => range.Story.Pairs(Story.TableStart, Story.TableEnd)
            .Where(p => range.Start == range.End ? p[0] < range.Start && p[1] >= range.Start : p[0] < range.End && p[1] >= range.Start)
            .Select(p => new Table(range.Story, p[0], p[1], p[2])).ToList();

        public int Count => Items.Count;
        /// <summary>
        /// An Index outside 1 to Count throws ArgumentOutOfRangeException here, as the Rows and
        /// Cells indexers also do, where Word raises a COMException.
        /// </summary>
        public Table this[int Index] => Items[Index - 1];

        /// <summary>Puts an empty table of the given size in place of the range.</summary>
        public Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null)
        {
            // DefaultTableBehavior and AutoFitBehavior are never read, so the new table holds only
            // its marks and its autofit settings read as the getters' defaults; in Word these
            // arguments set how the new table is sized.
            var sb = new StringBuilder().Append(Story.TableStart);
            for (int r = 0; r < NumRows; r++) sb.Append(Story.CellEnd, NumColumns).Append(Story.RowEnd);
            sb.Append(Story.TableEnd);
            int s = Range.Start;
            Range.Story.Replace(s, Range.End, sb.ToString());
            return new Table(Range.Story, s, s + sb.Length - 1, 1);
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Table
    {
        private readonly Span span;
        internal Table(Story story, int open, int close, int level) { span = new Span(story, open, close + 1, true); NestingLevel = level; }
        private Story Story => span.Story;
        private object Get(string key, object dflt) => Story.Get(span.Start, "t." + key, dflt);
        private void Set(string key, object value) => Story.Fmt[span.Start]["t." + key] = value;

        public int NestingLevel { get; }
        public Range Range => new Range(Story, span.Start, span.End);
        public float LeftPadding { get => (float)Get("LeftPadding", 5.4f); set => Set("LeftPadding", value); }
        public float RightPadding { get => (float)Get("RightPadding", 5.4f); set => Set("RightPadding", value); }
        public Borders Borders => new Borders(v => Set("Borders", v), () => (int)Get("Borders", -1));
        public Rows Rows => new Rows(this, Enumerable.Range(1, Layout().Count).ToList());
        public Columns Columns => new Columns(this);

        /// <summary>Rows of cells: for each cell its content start and end (the end-of-cell mark), at this nesting level.</summary>
        internal List<List<int[]>> Layout()
        {
            var rows = new List<List<int[]>>(); var row = new List<int[]>();
            int depth = 0, cellStart = span.Start + 1;
            for (int i = span.Start + 1; i < span.End - 1; i++)
            {
                char c = Story.Chars[i];
                if (c == Story.TableStart) depth++;
                else if (c == Story.TableEnd) depth--;
                else if (depth == 0 && c == Story.CellEnd) { row.Add(new[] { cellStart, i }); cellStart = i + 1; }
                else if (depth == 0 && c == Story.RowEnd) { rows.Add(row); row = new List<int[]>(); cellStart = i + 1; }
            }
            return rows;
        }

        public Cell Cell(int Row, int Column)
        {
            var rows = Layout();
            if (Row < 1 || Row > rows.Count || Column < 1 || Column > rows[Row - 1].Count) throw new COMException("The requested member of the collection does not exist.");
            var c = rows[Row - 1][Column - 1];
            return new Cell(this, Story, c[0], c[1], Row, Column);
        }

        internal Cell CellAt(int pos)
        {
            var rows = Layout();
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < rows[r].Count; c++)
                    if (pos >= rows[r][c][0] && pos <= rows[r][c][1]) return Cell(r + 1, c + 1);
            return null;
        }

        internal List<Cell> CellsIn(Range range)
        {
            var rows = Layout(); var list = new List<Cell>();
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < rows[r].Count; c++)
                    if (rows[r][c][0] <= range.End && rows[r][c][1] >= range.Start) list.Add(Cell(r + 1, c + 1));
            return list;
        }

        internal Rows RowsAround(Range range) => new Rows(this, CellsIn(range).Select(c => c.RowIndex).Distinct().ToList());

        internal Range RowRange(int row)
        {
            var cells = Layout()[row - 1];
            return new Range(Story, cells.First()[0], cells.Last()[1] + 2);
        }

        /// <summary>Turns the table into paragraphs, cells of a row parted by the separator (a tab by default).</summary>
        public Range ConvertToText(object Separator = null, object NestedTables = null)
        {
            string sep = Opt.Given(Separator) ? (Separator is WdTableFieldSeparator f ? (f == WdTableFieldSeparator.wdSeparateByParagraphs ? "\r" : f == WdTableFieldSeparator.wdSeparateByCommas ? "," : "\t") : Separator.ToString()) : "\t";
            var rows = Layout();
            var text = string.Join("\r", rows.Select(r => string.Join(sep, r.Select(c => Story.Chars.ToString(c[0], c[1] - c[0])))));
            int s = span.Start;
            Story.Replace(s, span.End, text + "\r");
            return new Range(Story, s, s + text.Length + 1);
        }

        public void Delete() => Story.Replace(span.Start, span.End, "");

        public bool AllowAutoFit { get => (bool)Get("AllowAutoFit", true); set => Set("AllowAutoFit", value); }
        public void AutoFitBehavior(WdAutoFitBehavior Behavior) { Set("AutoFitBehavior", Behavior); AllowAutoFit = Behavior != WdAutoFitBehavior.wdAutoFitFixed; }
        public WdPreferredWidthType PreferredWidthType { get => (WdPreferredWidthType)Get("PreferredWidthType", WdPreferredWidthType.wdPreferredWidthAuto); set => Set("PreferredWidthType", value); }
        public float PreferredWidth { get => (float)Get("PreferredWidth", 0f); set => Set("PreferredWidth", value); }

        /// <summary>The table style; tables start without one.</summary>
        public object get_Style() => Get("Style", null) is string name ? Range.Document.Styles.Find(name) : null;
        public void set_Style(ref object Style) => Set("Style", Range.Document.Styles.Resolve(Style).NameLocal);
    }

    public class Rows : IEnumerable
    {
        private readonly Table table; private readonly List<int> indexes;
        internal Rows(Table table, List<int> indexes) { this.table = table; this.indexes = indexes; }
        public int Count => indexes.Count;
        public Row this[int Index] => new Row(table, indexes[Index - 1]);
        public Row First => this[1];
        public Row Last => this[Count];
        public float LeftIndent { get => (float)table.Range.Story.Get(table.Range.Start, "t.RowIndent", 0f); set => table.Range.Story.Fmt[table.Range.Start]["t.RowIndent"] = value; }
        public IEnumerator GetEnumerator() { for (int i = 1; i <= Count; i++) yield return this[i]; }

        public WdRowAlignment Alignment { get => (WdRowAlignment)table.Range.Story.Get(table.Range.Start, "t.RowAlignment", WdRowAlignment.wdAlignRowLeft); set => table.Range.Story.Fmt[table.Range.Start]["t.RowAlignment"] = value; }

        /// <summary>A row like the last one, with empty cells, at the end of the table.</summary>
        public Row Add(object BeforeRow = null)
        {
            // BeforeRow is ignored and the row always goes after the last row of this collection,
            // where Word inserts the new row above BeforeRow when it is given.
            Row last = Last;
            Range end = last.Range;
            int at = end.End;
            end.Story.Replace(at, at, new string(Story.CellEnd, last.Cells.Count) + Story.RowEnd);
            return table.Rows.Last;
        }
    }

    public class Row
    {
        private readonly Table table;
        internal Row(Table table, int index) { this.table = table; Index = index; }
        public int Index { get; }
        public Range Range => table.RowRange(Index);
        public Cells Cells => new Cells(Enumerable.Range(1, table.Layout()[Index - 1].Count).Select(c => table.Cell(Index, c)).ToList());
        public void Delete() => Range.Delete();

        public Borders Borders => new Borders(Range);

        /// <summary>The row's settings, held on its first character.</summary>
        private Props RowProps => Range.Story.Fmt[Range.Start];
        public Shading Shading => new Shading(RowProps);
        /// <summary>-1 when the row repeats at the top of each page.</summary>
        public int HeadingFormat { get => RowProps.TryGetValue("r.HeadingFormat", out var v) ? (int)v : 0; set => RowProps["r.HeadingFormat"] = value; }
        public int AllowBreakAcrossPages { get => RowProps.TryGetValue("r.AllowBreak", out var v) ? (int)v : -1; set => RowProps["r.AllowBreak"] = value; }
    }

    public class Columns : IEnumerable
    {
        private readonly Table table;
        internal Columns(Table table) { this.table = table; }
        public int Count => table.Layout().Select(r => r.Count).DefaultIfEmpty(0).Max();
        /// <summary>
        /// Any Index is taken, even outside 1 to Count, and its width is stored and read like a
        /// real column's, where Word raises a COMException for a column that does not exist.
        /// </summary>
        public Column this[int Index] => new Column(table, Index);
        public IEnumerator GetEnumerator() { for (int i = 1; i <= Count; i++) yield return this[i]; }
    }

    public class Column
    {
        private readonly Table table; private readonly int index;
        internal Column(Table table, int index) { this.table = table; this.index = index; }
        private Props Props => table.Range.Story.Fmt[table.Range.Start];
        public float PreferredWidth { get => Props.TryGetValue("t.Width" + index, out var v) ? (float)v : 0f; set => Props["t.Width" + index] = value; }
        public WdPreferredWidthType PreferredWidthType { get => Props.TryGetValue("t.WidthType" + index, out var v) ? (WdPreferredWidthType)v : WdPreferredWidthType.wdPreferredWidthAuto; set => Props["t.WidthType" + index] = value; }

        /// <summary>The column's width in points; unset, the text width of a letter page parted evenly.</summary>
        public float Width { get => PreferredWidth > 0 ? PreferredWidth : 468f / table.Columns.Count; set { PreferredWidth = value; PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPoints; } }
    }

    public class Cells : IEnumerable
    {
        private readonly List<Cell> items;
        internal Cells(List<Cell> items) { this.items = items; }
        public int Count => items.Count;
        public Cell this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public WdCellVerticalAlignment VerticalAlignment
        {
            get => items.Select(c => c.VerticalAlignment).FirstOrDefault();
            set { foreach (var cell in items) cell.VerticalAlignment = value; }
        }

        /// <summary>Gives the cells the same width, their widths' total shared evenly.</summary>
        public void DistributeWidth()
        {
            float total = items.Sum(c => c.Width);
            foreach (var cell in items) cell.Width = total / items.Count;
        }
    }

    public class Cell
    {
        private readonly Table table; private readonly Span span;
        internal Cell(Table table, Story story, int start, int mark, int row, int column) { this.table = table; span = new Span(story, start, mark + 1); RowIndex = row; ColumnIndex = column; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
        public int NestingLevel => table.NestingLevel;
        public Row Row => new Row(table, RowIndex);
        /// <summary>The cell's text with its end-of-cell mark, as Word gives it.</summary>
        public Range Range => new Range(span.Story, span.Start, span.End);
        public float TopPadding { get => (float)span.Story.Get(span.End - 1, "c.TopPadding", 0f); set => span.Story.Fmt[span.End - 1]["c.TopPadding"] = value; }

        public float PreferredWidth { get => Width; set => Width = value; }

        /// <summary>Joins this cell and the ones up to MergeTo in its row into one; their texts become paragraphs.</summary>
        public void Merge(Cell MergeTo)
        {
            var story = span.Story;
            int from = System.Math.Min(span.Start, MergeTo.span.Start), to = System.Math.Max(span.End, MergeTo.span.End) - 1;
            // Any end-of-row mark between the two cells, outside nested tables, throws, so merging
            // here stays within one row, where Word's Merge also joins cells of different rows
            // into one block.
            for (int i = from, depth = 0; i < to; i++)
            {
                char c = story.Chars[i];
                if (c == Story.TableStart) depth++;
                else if (c == Story.TableEnd) depth--;
                else if (c == Story.RowEnd && depth == 0) throw new COMException("Cells in different rows cannot be merged here.");
            }
            // Cell ends of tables nested in the cells stay.
            for (int i = to - 1, depth = 0; i >= from; i--)
            {
                char c = story.Chars[i];
                if (c == Story.TableEnd) depth++;
                else if (c == Story.TableStart) depth--;
                else if (c == Story.CellEnd && depth == 0) story.Replace(i, i + 1, "\r");
            }
        }

        public WdCellVerticalAlignment VerticalAlignment { get => (WdCellVerticalAlignment)span.Story.Get(span.End - 1, "c.VerticalAlignment", WdCellVerticalAlignment.wdCellAlignVerticalTop); set => span.Story.Fmt[span.End - 1]["c.VerticalAlignment"] = value; }

        /// <summary>
        /// Width is kept per column, so setting it on one cell, directly or through PreferredWidth,
        /// resizes every cell in that column, where in Word each cell has its own width.
        /// </summary>
        public float Width { get => table.Columns[ColumnIndex].Width; set => table.Columns[ColumnIndex].Width = value; }
    }
}
