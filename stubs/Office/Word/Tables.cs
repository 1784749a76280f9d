// Stands in for Word's tables (Microsoft.Office.Interop.Word: Tables, Table, Rows, Row, Columns, Column,
// Cells, Cell, Borders): a table is held in the story between two marks, each cell ending with an
// end-of-cell mark and each row with an end-of-row mark, so it is copied and deleted with its text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public class Tables : IEnumerable
    {
        private readonly Range range;
        internal Tables(Range range) { this.range = range; }

        private List<Table> Items => range.Story.Pairs(Story.TableStart, Story.TableEnd)
            .Where(p => range.Start == range.End ? p[0] < range.Start && p[1] >= range.Start : p[0] < range.End && p[1] >= range.Start)
            .Select(p => new Table(range.Story, p[0], p[1], p[2])).ToList();

        public int Count => Items.Count;
        public Table this[int Index] => Items[Index - 1];

        /// <summary>Puts an empty table of the given size in place of the range.</summary>
        public Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null)
        {
            var sb = new StringBuilder().Append(Story.TableStart);
            for (int r = 0; r < NumRows; r++) sb.Append(Story.CellEnd, NumColumns).Append(Story.RowEnd);
            sb.Append(Story.TableEnd);
            int s = Range.Start;
            Range.Story.Replace(s, Range.End, sb.ToString());
            return new Table(Range.Story, s, s + sb.Length - 1, 1);
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class Table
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
    }

    public partial class Rows : IEnumerable
    {
        private readonly Table table; private readonly List<int> indexes;
        internal Rows(Table table, List<int> indexes) { this.table = table; this.indexes = indexes; }
        public int Count => indexes.Count;
        public Row this[int Index] => new Row(table, indexes[Index - 1]);
        public Row First => this[1];
        public Row Last => this[Count];
        public float LeftIndent { get => (float)table.Range.Story.Get(table.Range.Start, "t.RowIndent", 0f); set => table.Range.Story.Fmt[table.Range.Start]["t.RowIndent"] = value; }
        public IEnumerator GetEnumerator() { for (int i = 1; i <= Count; i++) yield return this[i]; }
    }

    public partial class Row
    {
        private readonly Table table;
        internal Row(Table table, int index) { this.table = table; Index = index; }
        public int Index { get; }
        public Range Range => table.RowRange(Index);
        public Cells Cells => new Cells(Enumerable.Range(1, table.Layout()[Index - 1].Count).Select(c => table.Cell(Index, c)).ToList());
        public void Delete() => Range.Delete();
    }

    public class Columns : IEnumerable
    {
        private readonly Table table;
        internal Columns(Table table) { this.table = table; }
        public int Count => table.Layout().Select(r => r.Count).DefaultIfEmpty(0).Max();
        public Column this[int Index] => new Column(table, Index);
        public IEnumerator GetEnumerator() { for (int i = 1; i <= Count; i++) yield return this[i]; }
    }

    public partial class Column
    {
        private readonly Table table; private readonly int index;
        internal Column(Table table, int index) { this.table = table; this.index = index; }
        private Props Props => table.Range.Story.Fmt[table.Range.Start];
        public float PreferredWidth { get => Props.TryGetValue("t.Width" + index, out var v) ? (float)v : 0f; set => Props["t.Width" + index] = value; }
        public WdPreferredWidthType PreferredWidthType { get => Props.TryGetValue("t.WidthType" + index, out var v) ? (WdPreferredWidthType)v : WdPreferredWidthType.wdPreferredWidthAuto; set => Props["t.WidthType" + index] = value; }
    }

    public partial class Cells : IEnumerable
    {
        private readonly List<Cell> items;
        internal Cells(List<Cell> items) { this.items = items; }
        public int Count => items.Count;
        public Cell this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class Cell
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
    }

    public partial class Borders
    {
        private readonly Action<int> set; private readonly Func<int> get;
        internal Borders(Action<int> set, Func<int> get) { this.set = set; this.get = get; }
        public int Enable { get => get(); set => set(value); }
    }
}
