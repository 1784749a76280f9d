// Stands in for Word's fields (Microsoft.Office.Interop.Word): a field is kept at its place in the text
// with its type and code. A SEQ field shows its number in the sequence of its identifier, counted over
// the SEQ fields before it in its story (\r restarts it, \* gives the numeral); other results show
// nothing (TC entries, the kind the add-in writes, show none). A range moved forward from the end of a
// field's code lands after the field.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public enum WdFieldType { wdFieldEmpty = -1, wdFieldRef = 3, wdFieldTOCEntry = 9, wdFieldTOC = 13, wdFieldNumPages = 26, wdFieldDate = 31, wdFieldCreateDate = 21, wdFieldPage = 33, wdFieldSequence = 12, wdFieldDocProperty = 85, wdFieldIf = 7, wdFieldSaveDate = 22, wdFieldDocVariable = 64 }

    public class Fields : IEnumerable
    {
        private readonly Range range;
        internal Fields(Range range) { this.range = range; }

        private List<Field> Items => range.Document.FieldList
            .Where(f => f.Span.Story == range.Story && f.Span.Start >= range.Start && f.Span.Start <= range.End && (f.Span.Start < range.End || range.Start == range.End))
            .OrderBy(f => f.Span.Start).ToList();

        public int Count => Items.Count;
        public Field this[int Index] => Items[Index - 1];

        /// <summary>Puts a field of the type, with its code text, at the start of the range.</summary>
        public Field Add(Range Range, object Type = null, object Text = null, object PreserveFormatting = null)
        {
            // The field is kept collapsed at the range's start and the range's text stays, while
            // Word replaces a range that is not collapsed; PreserveFormatting is ignored, and Text
            // alone becomes the code, where Word writes the field keyword before it.
            var field = new Field(Range.Document, new Span(Range.Story, Range.Start, Range.Start), Opt.Get(Type, WdFieldType.wdFieldEmpty), Opt.Given(Text) ? Text.ToString() : "");
            Range.Document.FieldList.Add(field);
            field.Update();
            return field;
        }

        /// <summary>
        /// Updates no field and always returns 0, while Word's Fields.Update updates every field in
        /// the collection.
        /// </summary>
        public int Update() => 0;
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Field
    {
        private readonly Document document;
        internal readonly Span Span;
        private readonly Story code;

        internal Field(Document document, Span span, WdFieldType type, string codeText)
        {
            this.document = document; Span = span; Type = type;
            code = new Story(document, WdStoryType.wdMainTextStory, false);
            code.Chars.Append(codeText);
            foreach (var _ in codeText) code.Fmt.Add(new Props());
        }

        public WdFieldType Type { get; }
        public Range Code => new Range(code, 0, code.Length);
        public Range Result => new Range(Span.Story, Span.Start, Span.End);
        /// <summary>
        /// Only drops the field from the document's list, so its result text stays in the story;
        /// Word's Delete removes the result as well.
        /// </summary>
        public void Delete() => document.FieldList.Remove(this);
        public bool Update() => UpdateResult();
        public void Unlink() => Delete();

        internal bool IsCode(Story story) => story == code;

        private string[] Tokens()
        {
            var tokens = Regex.Matches(code.Chars.ToString(), "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"')).ToList();
            if (tokens.Count > 0 && tokens[0].ToUpperInvariant() == "SEQ") tokens.RemoveAt(0);
            return tokens.ToArray();
        }

        private static string SwitchValue(string[] tokens, string name)
        {
            int i = System.Array.IndexOf(tokens, name);
            return i >= 0 && i + 1 < tokens.Length ? tokens[i + 1] : null;
        }

        private bool UpdateResult()
        {
            // Only SEQ fields get a result here; Word also computes PAGE, DATE, REF and other
            // field results.
            if (Type != WdFieldType.wdFieldSequence) return true;
            string[] tokens = Tokens();
            string identifier = tokens.FirstOrDefault()?.ToLowerInvariant();
            int number = 0;
            foreach (Field field in document.FieldList.Where(f => f.Type == WdFieldType.wdFieldSequence && f.Span.Story == Span.Story).OrderBy(f => f.Span.Start))
            {
                string[] other = field.Tokens();
                if (other.FirstOrDefault()?.ToLowerInvariant() == identifier)
                    number = int.TryParse(SwitchValue(other, "\\r"), out int restart) ? restart : number + 1;
                if (field == this) break;
            }
            string result = Numeral(number, SwitchValue(tokens, "\\*"));
            int s = Span.Start;
            Span.Story.Replace(s, Span.End, result);
            Span.Start = s; Span.End = s + result.Length; Span.Marked = true;
            return true;
        }

        private static string Numeral(int n, string format)
        {
            if (format == "ALPHABETIC" || format == "alphabetic")
            {
                string letters = new string((char)('A' + (n - 1) % 26), (n - 1) / 26 + 1);
                return format == "ALPHABETIC" ? letters : letters.ToLowerInvariant();
            }
            if (format == "ROMAN" || format == "roman")
            {
                string roman = "";
                int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
                string[] marks = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
                for (int i = 0; i < values.Length; i++)
                    for (; n >= values[i]; n -= values[i]) roman += marks[i];
                return format == "ROMAN" ? roman : roman.ToLowerInvariant();
            }
            // Any other \* format, such as CardText or Ordinal, gives plain digits here, while
            // Word spells the number out or gives it as an ordinal.
            return n.ToString();
        }
    }
}
