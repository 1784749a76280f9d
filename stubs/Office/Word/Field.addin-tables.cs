// Stands in for Word's field results (Microsoft.Office.Interop.Word): a SEQ field shows its number in
// the sequence of its identifier, counted over the SEQ fields before it in its story (\r restarts it,
// \* gives the numeral); a range moved forward from the end of a field's code lands after the field.
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public partial class Field
    {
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
            return n.ToString();
        }
    }

    public partial class Range
    {
        /// <summary>Moves a range at the end of a field's code to just after the field, as Word does.</summary>
        private bool LeaveFieldCode()
        {
            Field field = Document?.FieldList.FirstOrDefault(f => f.IsCode(Story));
            if (field == null) return false;
            Span.Story = field.Span.Story;
            Span.Start = Span.End = field.Span.End;
            Span.Story.Track(Span);
            return true;
        }
    }
}
