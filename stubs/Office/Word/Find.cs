// Stands in for Word's Find and Replacement (Microsoft.Office.Interop.Word): searches a range's text,
// plain or with Word's wildcards, moves the range onto the match and replaces one or all matches; a
// format-only search finds paragraphs by style and gives them the replacement style.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1, wdFindAsk = 2 }

    public class Find
    {
        private readonly Range range;
        internal Find(Range range) { this.range = range; Replacement = new Replacement(); }

        public string Text { get; set; } = "";
        public bool Forward { get; set; } = true;
        public WdFindWrap Wrap { get; set; } = WdFindWrap.wdFindStop;
        public bool Format { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool MatchWildcards { get; set; }
        public bool Found { get; private set; }
        public Replacement Replacement { get; }
        /// <summary>
        /// Clears only the Format flag, while the style set through set_Style stays; Word's
        /// ClearFormatting also drops the style being searched for.
        /// </summary>
        public void ClearFormatting() => Format = false;

        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards, ref object MatchSoundsLike,
            ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace,
            ref object MatchKashida, ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl)
            => Execute(FindText, MatchCase, MatchWholeWord, MatchWildcards, MatchSoundsLike, MatchAllWordForms, Forward, Wrap, Format, ReplaceWith, Replace);

        public bool Execute(object FindText = null, object MatchCase = null, object MatchWholeWord = null, object MatchWildcards = null, object MatchSoundsLike = null,
            object MatchAllWordForms = null, object Forward = null, object Wrap = null, object Format = null, object ReplaceWith = null, object Replace = null,
            object MatchKashida = null, object MatchDiacritics = null, object MatchAlefHamza = null, object MatchControl = null)
        {
            if (Opt.Given(FindText)) Text = FindText.ToString();
            if (Opt.Given(MatchCase)) this.MatchCase = Convert.ToBoolean(MatchCase);
            if (Opt.Given(MatchWholeWord)) this.MatchWholeWord = Convert.ToBoolean(MatchWholeWord);
            if (Opt.Given(MatchWildcards)) this.MatchWildcards = Convert.ToBoolean(MatchWildcards);
            if (Opt.Given(Forward)) this.Forward = Convert.ToBoolean(Forward);
            if (Opt.Given(Wrap)) this.Wrap = (WdFindWrap)Convert.ToInt32(Wrap);
            if (Opt.Given(ReplaceWith)) Replacement.Text = ReplaceWith.ToString();
            var replace = Opt.Given(Replace) ? (WdReplace)Convert.ToInt32(Replace) : WdReplace.wdReplaceNone;

            if (this.Format && findStyle != null && string.IsNullOrEmpty(Text)) return ReplaceStyle(replace);
            var story = range.Story;
            int start = range.Start, end = range.End;
            bool whole = start == end;
            // A collapsed range is searched over its whole story from the start, and Wrap is never
            // read; Word searches from the insertion point onward and wraps only as Wrap says.
            if (whole) { start = 0; end = story.Length; }
            // Wildcard searches ignore case here unless MatchCase is set, while Word's wildcard
            // searches always match case.
            var regex = new Regex(Pattern(), this.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            Found = false;
            if (replace == WdReplace.wdReplaceAll)
            {
                // Matches are replaced from the last one back, so earlier positions stay valid.
                var matches = Matches(regex, story, start, end);
                for (int i = matches.Count - 1; i >= 0; i--)
                {
                    // Replacement text goes in as given after Story.Normalize, so a \1 in a
                    // wildcard replacement is not swapped for the group it names, as Word does.
                    story.Replace(matches[i][0], matches[i][1], Story.Normalize(Replacement.Text));
                    Found = true;
                }
                return Found;
            }
            var all = Matches(regex, story, start, end);
            if (all.Count == 0) return false;
            var match = this.Forward ? all[0] : all[all.Count - 1];
            Found = true;
            range.Start = match[0]; range.End = match[1];
            if (replace == WdReplace.wdReplaceOne)
            {
                range.Text = Replacement.Text;
            }
            return true;
        }

        /// <summary>Start and end in the story of each match in [start, end); control and table marks are skipped over.</summary>
        private static List<int[]> Matches(Regex regex, Story story, int start, int end)
        {
            var text = new StringBuilder();
            var positions = new List<int>();
            for (int i = start; i < end; i++)
            {
                if (Story.IsMark(story.Chars[i])) continue;
                text.Append(story.Chars[i]);
                positions.Add(i);
            }
            positions.Add(end);
            var result = new List<int[]>();
            foreach (Match m in regex.Matches(text.ToString()))
            {
                if (m.Length == 0) continue;
                result.Add(new[] { positions[m.Index], positions[m.Index + m.Length - 1] + 1 });
            }
            return result;
        }

        private string Pattern()
        {
            // Word's ^ codes, such as ^p, ^t, ^# or ^?, are searched for as literal characters
            // here, while Word reads them as a paragraph mark, a tab, any digit and any character.
            string pattern = MatchWildcards ? WildcardToRegex(Text) : Regex.Escape(Text ?? "");
            return MatchWholeWord && !MatchWildcards ? @"\b" + pattern + @"\b" : pattern;
        }

        /// <summary>Word's wildcards as a .NET pattern: ? one character, * any run, @ one or more, [ ] and { } as in Word, &lt; &gt; word edges, \ escapes.</summary>
        private static string WildcardToRegex(string text)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                switch (c)
                {
                    case '\\': if (i + 1 < text.Length) sb.Append(Regex.Escape(text[++i].ToString())); break;
                    case '?': sb.Append('.'); break;
                    case '*': sb.Append(".*?"); break;
                    case '@': sb.Append('+'); break;
                    case '<': sb.Append(@"\b(?=\w)"); break;
                    case '>': sb.Append(@"\b(?<=\w)"); break;
                    case '(': case ')': sb.Append(c); break;
                    case '{':
                        int close = text.IndexOf('}', i);
                        if (close < 0) { sb.Append(@"\{"); break; }
                        sb.Append(text.Substring(i, close - i + 1)); i = close; break;
                    case '[':
                        int end = text.IndexOf(']', i + 1);
                        if (end < 0) { sb.Append(@"\["); break; }
                        string set = text.Substring(i + 1, end - i - 1);
                        sb.Append('[').Append(set.StartsWith("!") ? "^" + Regex.Escape(set.Substring(1)).Replace(@"\-", "-") : Regex.Escape(set).Replace(@"\-", "-")).Append(']');
                        i = end; break;
                    default: sb.Append(Regex.Escape(c.ToString())); break;
                }
            }
            return sb.ToString();
        }

        public void set_Style(object style) => set_Style(ref style);

        private object findStyle;
        public void set_Style(ref object style) => findStyle = style;

        /// <summary>Format-only search: every paragraph of the range in the style looked for; replacing gives them the replacement style.</summary>
        private bool ReplaceStyle(WdReplace replace)
        {
            var doc = range.Document;
            string name = doc.Styles.Resolve(findStyle).NameLocal;
            var hits = range.Paragraphs.Cast<Paragraph>().Where(p => (p.get_Style() as Style)?.NameLocal == name).ToList();
            Found = hits.Count > 0;
            if (replace == WdReplace.wdReplaceNone || Replacement.Style == null) return Found;
            foreach (var p in replace == WdReplace.wdReplaceOne ? hits.Take(1) : hits) { object s = Replacement.Style; p.set_Style(ref s); }
            return Found;
        }
    }

    public class Replacement
    {
        public string Text { get; set; } = "";
        /// <summary>
        /// Does nothing, so a replacement style set earlier stays; Word's
        /// Replacement.ClearFormatting removes it.
        /// </summary>
        public void ClearFormatting() { }

        internal object Style;
        public void set_Style(ref object style) => Style = style;
    }
}
