// Stands in for Word's text store (Microsoft Word, Microsoft.Office.Interop.Word): the characters of one
// story with per-character formatting, and the live positions (ranges, controls, bookmarks, tables) that
// follow the text as it changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    internal sealed class Props : Dictionary<string, object>
    {
        internal Props Clone() { var p = new Props(); foreach (var kv in this) p[kv.Key] = kv.Value; return p; }
    }

    internal sealed class Span
    {
        internal Story Story;
        internal int Start, End;
        /// <summary>Set for a span that begins and ends with its own marks: text put at either edge stays outside.</summary>
        internal bool Marked;
        internal Span(Story story, int start, int end, bool marked = false) { Story = story; Start = start; End = end; Marked = marked; story.Track(this); }
    }

    internal sealed class Story
    {
        // Marks held in the text: content-control start/end, page break, inline picture, cell end, row end.
        internal const char CcStart = '\uE000', CcEnd = '\uE001', PageBreak = '\uE002', Picture = '\uE003',
            TableStart = '\uE004', TableEnd = '\uE005', CellEnd = '\a', RowEnd = '\u0006', SectionBreak = '\f';
        internal static bool IsMark(char c) => c == CcStart || c == CcEnd || c == TableStart || c == TableEnd;

        internal readonly Document Doc;
        internal readonly WdStoryType Type;
        internal readonly StringBuilder Chars = new StringBuilder();
        internal readonly List<Props> Fmt = new List<Props>();
        private readonly List<WeakReference<Span>> spans = new List<WeakReference<Span>>();

        internal Story(Document doc, WdStoryType type, bool withParagraphMark = true)
        {
            Doc = doc; Type = type;
            if (withParagraphMark) { Chars.Append('\r'); Fmt.Add(new Props()); }
        }

        internal int Length => Chars.Length;

        /// <summary>Every pair of open/close marks: open position, close position, nesting depth.</summary>
        internal List<int[]> Pairs(char open, char close)
        {
            var list = new List<int[]>(); var stack = new Stack<int>();
            for (int i = 0; i < Chars.Length; i++)
            {
                if (Chars[i] == open) stack.Push(i);
                else if (Chars[i] == close && stack.Count > 0)
                {
                    int o = stack.Pop();
                    list.Add(new[] { o, i, stack.Count + 1 });
                }
            }
            return list.OrderBy(x => x[0]).ToList();
        }

        internal void Track(Span s) => spans.Add(new WeakReference<Span>(s));

        /// <summary>The text Word shows for [start, end): marks left out, cell and row ends as "\r\a".</summary>
        internal string TextOf(int start, int end)
        {
            var sb = new StringBuilder();
            for (int i = Math.Max(0, start); i < Math.Min(end, Chars.Length); i++)
            {
                char c = Chars[i];
                if (IsMark(c)) continue;
                if (c == CellEnd || c == RowEnd) sb.Append("\r\a");
                else if (c == PageBreak) sb.Append('\f');
                else if (c == Picture) sb.Append('/');
                else sb.Append(c);
            }
            return sb.ToString();
        }

        internal static string Normalize(string text) => (text ?? "").Replace("\r\n", "\r").Replace('\n', '\r');

        /// <summary>Replaces [s, e) with text; every live position follows the change.</summary>
        internal void Replace(int s, int e, string text, IList<Props> fmt = null)
        {
            // Any protection type blocks every edit in this stub; in Word, a document protected
            // for revisions only still takes edits and tracks them as revisions.
            if (Doc != null && Doc.ProtectionType != WdProtectionType.wdNoProtection)
                throw new COMException("This method or property is not available because the document is locked for editing.", unchecked((int)0x800A11FD));
            s = Math.Max(0, Math.Min(s, Chars.Length)); e = Math.Max(s, Math.Min(e, Chars.Length));
            text = text ?? "";
            // The last paragraph mark of a story stays.
            if (Chars.Length > 0 && Chars[Chars.Length - 1] == '\r' && e == Chars.Length) { e--; s = Math.Min(s, e); }
            Props template = (s > 0 ? Fmt[s - 1] : (Fmt.Count > 0 ? Fmt[0] : new Props()));
            if (s < e) template = Fmt[s];
            Doc?.RecordEdit(this, s, Chars.ToString(s, e - s), Fmt.GetRange(s, e - s), text.Length);
            Chars.Remove(s, e - s); Fmt.RemoveRange(s, e - s);
            Chars.Insert(s, text);
            var nf = new List<Props>();
            for (int i = 0; i < text.Length; i++) nf.Add(fmt != null && i < fmt.Count ? fmt[i].Clone() : template.Clone());
            Fmt.InsertRange(s, nf);
            int n = text.Length, delta = n - (e - s);
            spans.RemoveAll(w => !w.TryGetTarget(out _));
            foreach (var w in spans)
            {
                if (!w.TryGetTarget(out var sp)) continue;
                if (sp.Start >= e && (sp.Start > s || sp.Marked)) sp.Start += delta; else if (sp.Start > s) sp.Start = s;
                if (sp.Marked ? sp.End > e || sp.End == e && e > s : sp.End >= e && (sp.End > s || e == s)) sp.End += delta; else if (sp.End > s) sp.End = s + n;
            }
            if (Doc != null) Doc.Saved = false;
        }

        internal bool IsParagraphEnd(int i) { char c = Chars[i]; return c == '\r' || c == CellEnd || c == RowEnd || c == SectionBreak; }

        /// <summary>Start and end (after the mark) of every paragraph touching [start, end).</summary>
        internal List<int[]> ParagraphsIn(int start, int end)
        {
            var list = new List<int[]>();
            int p = 0;
            for (int i = 0; i < Chars.Length; i++)
            {
                if (!IsParagraphEnd(i)) continue;
                int q = i + 1;
                if (start == end ? (p <= start && start < q) : (p < end && q > start)) list.Add(new[] { p, q });
                p = q;
                if (p >= end && p > start) break;
            }
            if (p < Chars.Length && (start == end ? p <= start : p < end)) list.Add(new[] { p, Chars.Length });
            if (list.Count == 0 && Chars.Length > 0) list.Add(new[] { p == Chars.Length ? ParagraphStartBefore(Chars.Length - 1) : p, Chars.Length });
            return list;
        }

        internal int ParagraphStartBefore(int i)
        {
            int k = i - 1;
            while (k >= 0 && !IsParagraphEnd(k)) k--;
            return k + 1;
        }

        internal object Get(int pos, string key, object dflt)
        {
            if (Fmt.Count == 0) return dflt;
            pos = Math.Max(0, Math.Min(pos, Fmt.Count - 1));
            return Fmt[pos].TryGetValue(key, out var v) ? v : dflt;
        }

        internal void Set(int start, int end, string key, object value)
        {
            for (int i = Math.Max(0, start); i < Math.Min(end, Fmt.Count); i++) Fmt[i][key] = value;
        }
    }

    internal static class Opt
    {
        internal static bool Given(object o) => o != null && !(o is System.Reflection.Missing);
        internal static T Get<T>(object o, T dflt)
        {
            if (!Given(o)) return dflt;
            if (o is T t) return t;
            if (typeof(T).IsEnum) return (T)Enum.ToObject(typeof(T), Convert.ToInt32(o));
            return (T)Convert.ChangeType(o is Enum ? Convert.ToInt32(o) : o, typeof(T));
        }
    }
}
