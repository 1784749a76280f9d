// Stands in for what Word's object model (Microsoft.Office.Interop.Word) gives the addenda insert
// window: a range's words, borders and bold, symbols, a horizontal line, row alignment, cell width
// and text boxes in headers and footers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdRowAlignment { wdAlignRowLeft = 0, wdAlignRowCenter = 1, wdAlignRowRight = 2 }

    public partial class Range
    {
        /// <summary>Word's words: a run of letters and digits, or one other character, each with the spaces after it.</summary>
        public Words Words
        {
            get
            {
                var list = new List<Range>();
                int i = Start;
                while (i < End)
                {
                    int s = i;
                    if (char.IsLetterOrDigit(Story.Chars[i])) while (i < End && char.IsLetterOrDigit(Story.Chars[i])) i++;
                    else i++;
                    while (i < End && Story.Chars[i] == ' ') i++;
                    list.Add(new Range(Story, s, i));
                }
                return new Words(list);
            }
        }

        public Borders Borders => new Borders(this);
        public int Bold { get => Font.Bold; set => Font.Bold = value; }

        /// <summary>Puts the character of the font in place of the range.</summary>
        public void InsertSymbol(int CharacterNumber, object Font = null, object Unicode = null, object Bias = null)
        {
            Text = ((char)CharacterNumber).ToString();
            if (Opt.Given(Font)) this.Font.Name = Font.ToString();
        }
    }

    public class Words : IEnumerable
    {
        private readonly List<Range> items;
        internal Words(List<Range> items) { this.items = items; }
        public int Count => items.Count;
        public Range First => items.FirstOrDefault();
        public Range Last => items.LastOrDefault();
        public Range this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class InlineShapes
    {
        /// <summary>A horizontal line, held like a picture, at the start of the range.</summary>
        public InlineShape AddHorizontalLineStandard(object Range = null)
        {
            var at = Range as Range ?? range;
            int s = at.Start;
            at.Story.Replace(s, s, Story.Picture.ToString());
            at.Story.Fmt[s]["pic.File"] = "HorizontalLine";
            return new InlineShape(at.Story, s);
        }
    }

    public partial class Rows
    {
        public WdRowAlignment Alignment { get => (WdRowAlignment)table.Range.Story.Get(table.Range.Start, "t.RowAlignment", WdRowAlignment.wdAlignRowLeft); set => table.Range.Story.Fmt[table.Range.Start]["t.RowAlignment"] = value; }
    }

    public partial class Cell
    {
        public float PreferredWidth { get => Width; set => Width = value; }
    }

    public partial class HeaderFooter
    {
        private Shapes shapes;
        public Shapes Shapes => shapes ?? (shapes = new Shapes(section.Document));
    }

    /// <summary>The floating shapes of a header or footer: text boxes, each with its own text.</summary>
    public partial class Shapes : IEnumerable
    {
        private readonly Document document;
        private readonly List<Shape> items = new List<Shape>();
        internal Shapes(Document document) { this.document = document; }
        public int Count => items.Count;
        public Shape this[int Index] => items[Index - 1];

        public Shape AddTextbox(int Orientation, float Left, float Top, float Width, float Height, object Anchor = null)
        {
            var shape = new Shape(document);
            items.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
