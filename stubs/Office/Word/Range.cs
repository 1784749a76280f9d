// Stands in for Word's Range (Microsoft.Office.Interop.Word.Range): a live stretch of one story of a
// document held in memory. Methods whose interop parameters are "ref object" come in both forms. Also
// its words, highlight, symbols, pasting as text, its text as WordprocessingML (get_XML), and InsertXML's
// content controls (w:sdt) of the inserted WordprocessingML, with their title (alias) and tag, around
// their text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdPasteDataType { wdPasteOLEObject = 0, wdPasteRTF = 1, wdPasteText = 2, wdPasteMetafilePicture = 3, wdPasteBitmap = 4, wdPasteHTML = 10 }

    public class Range : StyleHolder
    {
        internal readonly Span Span;
        internal Story Story => Span.Story;

        internal Range(Story story, int start, int end) { Span = new Span(story, start, end); }

        public int Start { get => Span.Start; set { Span.Start = Clamp(value); if (Span.End < Span.Start) Span.End = Span.Start; } }
        public int End { get => Span.End; set { Span.End = Clamp(value); if (Span.Start > Span.End) Span.Start = Span.End; } }
        private int Clamp(int v) => Math.Max(0, Math.Min(v, Story.Length));

        public Document Document => Story.Doc;
        public Application Application => Story.Doc?.Application;
        public WdStoryType StoryType => Story.Type;
        public Range Duplicate => new Range(Story, Start, End);

        public string Text
        {
            get => Story.TextOf(Start, End);
            set => Story.Replace(Start, ContentEnd, Story.Normalize(value));
        }

        /// <summary>The end before a closing end-of-cell or end-of-row mark, which text replacement keeps.</summary>
        private int ContentEnd => End > Start && (Story.Chars[End - 1] == Story.CellEnd || Story.Chars[End - 1] == Story.RowEnd) ? End - 1 : End;

        public Range FormattedText
        {
            get => Duplicate;
            set { var snap = Snapshot.Of(value); Story.Replace(Start, ContentEnd, snap.Text, snap.Fmt); }
        }

        public Font Font => new Font(this);
        /// <summary>The proofing language of the text; new documents are in US English.</summary>
        public WdLanguageID LanguageID { get => (WdLanguageID)Story.Get(Start, "F.LanguageID", WdLanguageID.wdEnglishUS); set => Story.Set(Start, End, "F.LanguageID", value); }
        public ParagraphFormat ParagraphFormat { get => new ParagraphFormat(this); set => value?.CopyTo(new ParagraphFormat(this)); }
        public Paragraphs Paragraphs => new Paragraphs(Story, Start, End);
        public ContentControls ContentControls => new ContentControls(this);
        public Tables Tables => new Tables(this);
        public Rows Rows => Tables.Count > 0 ? Tables[1].RowsAround(this) : throw new COMException("The selection is not in a table.");
        public Cells Cells => new Cells(Tables.Count > 0 ? Tables[1].CellsIn(this) : new List<Cell>());
        public Bookmarks Bookmarks => new Bookmarks(Document, this);
        public Sections Sections => new Sections(Document, this);
        public InlineShapes InlineShapes => new InlineShapes(this);
        /// <summary>
        /// This is always a new empty set with no link to the range, where Word returns the shapes
        /// anchored in it.
        /// </summary>
        public ShapeRange ShapeRange => new ShapeRange();
        public Characters Characters => new Characters(this);
        public Range NextStoryRange => Document?.NextStoryRange(Story);

        internal override object ReadStyle() => get_Style();
        internal override void WriteStyle(object style) => set_Style(ref style);
        /// <summary>The character style on the range's text where it has one, else its first paragraph's style.</summary>
        public object get_Style() => End > Start && Story.Get(Start, "CharStyle", null) is string c ? Document?.Styles.Find(c) : Paragraphs.First.get_Style();
        public new void set_Style(object style) => set_Style(ref style);
        /// <summary>A character style goes on the range's text only; a paragraph style on its paragraphs.</summary>
        public void set_Style(ref object style)
        {
            Style s = Document.Styles.Resolve(style);
            if (s.Type == WdStyleType.wdStyleTypeCharacter) Story.Set(Start, End, "CharStyle", s.NameLocal);
            else foreach (Paragraph p in Paragraphs) p.set_Style(ref style);
        }

        public void Collapse(ref object Direction) => Collapse(Direction);
        public void Collapse(object Direction = null)
        {
            if (Opt.Get(Direction, WdCollapseDirection.wdCollapseStart) == WdCollapseDirection.wdCollapseEnd) Start = End; else End = Start;
        }

        public int MoveStart(ref object Unit, ref object Count) => MoveStart(Unit, Count);
        public int MoveStart(ref object Unit, object Count) => MoveStart(Unit, Count);
        /// <summary>
        /// The result is the number of characters moved rather than the number of units: moving the
        /// start two words over "ab cd " gives 6 here and 2 in Word. MoveEnd and Move count the
        /// same way.
        /// </summary>
        public int MoveStart(object Unit = null, object Count = null)
        {
            int target = Step(Start, Opt.Get(Unit, WdUnits.wdCharacter), Opt.Get(Count, 1));
            int moved = target - Start; Start = target; return moved;
        }

        public int MoveEnd(ref object Unit, ref object Count) => MoveEnd(Unit, Count);
        public int MoveEnd(ref object Unit, object Count) => MoveEnd(Unit, Count);
        public int MoveEnd(object Unit = null, object Count = null)
        {
            int target = Step(End, Opt.Get(Unit, WdUnits.wdCharacter), Opt.Get(Count, 1));
            int moved = target - End; End = target; return moved;
        }

        /// <summary>Collapses the range, then moves it by the given units; returns the units moved.</summary>
        public int Move(object Unit = null, object Count = null)
        {
            int count = Opt.Get(Count, 1);
            Collapse(count < 0 ? WdCollapseDirection.wdCollapseStart : WdCollapseDirection.wdCollapseEnd);
            if (count > 0 && Start == Story.Length && LeaveFieldCode()) return 1;
            int target = Step(Start, Opt.Get(Unit, WdUnits.wdCharacter), count);
            int moved = target - Start; Start = target; End = target; return moved;
        }

        /// <summary>
        /// Units other than word, paragraph and story step one character per count, where Word
        /// moves by the sentence, line, cell or other unit asked for.
        /// </summary>
        private int Step(int pos, WdUnits unit, int count)
        {
            for (int k = 0; k < Math.Abs(count); k++)
            {
                int dir = Math.Sign(count), next = pos;
                if (unit == WdUnits.wdWord) next = dir > 0 ? WordEnd(pos) : WordStart(pos);
                else if (unit == WdUnits.wdParagraph) next = dir > 0 ? Story.ParagraphsIn(pos, pos).Last()[1] : Story.ParagraphStartBefore(Math.Max(0, pos - 1));
                else if (unit == WdUnits.wdStory) next = dir > 0 ? Story.Length : 0;
                else next = pos + dir;
                pos = Clamp(next);
            }
            return pos;
        }

        private int WordEnd(int pos)
        {
            int i = pos;
            if (i < Story.Length && char.IsLetterOrDigit(Story.Chars[i])) while (i < Story.Length && char.IsLetterOrDigit(Story.Chars[i])) i++;
            else i++;
            while (i < Story.Length && Story.Chars[i] == ' ') i++;
            return i;
        }

        private int WordStart(int pos)
        {
            int i = pos;
            while (i > 0 && Story.Chars[i - 1] == ' ') i--;
            if (i > 0 && char.IsLetterOrDigit(Story.Chars[i - 1])) while (i > 0 && char.IsLetterOrDigit(Story.Chars[i - 1])) i--;
            else if (i > 0) i--;
            return i;
        }

        public int MoveStartUntil(ref object Cset, ref object Count) => MoveStartUntil(Cset, Count);
        public int MoveStartUntil(object Cset, object Count = null)
        {
            int target = Until(Start, (string)Cset, Opt.Get(Count, (int)WdConstants.wdForward));
            int moved = target - Start; Start = target; return moved;
        }

        public int MoveEndUntil(ref object Cset, ref object Count) => MoveEndUntil(Cset, Count);
        public int MoveEndUntil(object Cset, object Count = null)
        {
            int target = Until(End, (string)Cset, Opt.Get(Count, (int)WdConstants.wdForward));
            int moved = target - End; End = target; return moved;
        }

        private int Until(int pos, string cset, int count)
        {
            cset = (cset ?? "").Replace("\n", "\r");
            if (count < 0) { while (pos > 0 && count++ < 0 && cset.IndexOf(Shown(pos - 1)) < 0) pos--; }
            else { while (pos < Story.Length && count-- > 0 && cset.IndexOf(Shown(pos)) < 0) pos++; }
            return pos;
        }

        private char Shown(int i) { char c = Story.Chars[i]; return c == Story.CellEnd || c == Story.RowEnd ? '\a' : c; }

        /// <summary>
        /// With a Count above one, Previous and Next give the whole stretch over that many units;
        /// Word returns only the unit that lies that many units away.
        /// </summary>
        public Range Previous(object Unit = null, object Count = null)
        {
            var unit = Opt.Get(Unit, WdUnits.wdWord);
            int end = Start, start = Step(end, unit, -Opt.Get(Count, 1));
            return start == end ? null : new Range(Story, start, end);
        }

        public Range Next(object Unit = null, object Count = null)
        {
            var unit = Opt.Get(Unit, WdUnits.wdWord);
            int start = End, end = Step(start, unit, Opt.Get(Count, 1));
            return start == end ? null : new Range(Story, start, end);
        }

        public int Delete(ref object Unit, ref object Count) => Delete(Unit, Count);
        /// <summary>
        /// Unit is ignored: a collapsed range loses Count characters whichever unit is given, and
        /// the result counts characters, where Word deletes and counts the units asked for.
        /// </summary>
        public int Delete(object Unit = null, object Count = null)
        {
            if (Start == End)
            {
                int count = Opt.Get(Count, 1);
                if (count > 0) End = Math.Min(Story.Length, End + count); else Start = Math.Max(0, Start + count);
            }
            int n = End - Start;
            Document.ReplaceKeepingSections(Story, Start, End, "");
            return n;
        }

        public void InsertAfter(string Text) => Story.Replace(End, End, Story.Normalize(Text));
        public void InsertBefore(string Text) { int s = Start, e = End; Story.Replace(s, s, Story.Normalize(Text)); Start = s; }
        public void InsertParagraphAfter() => InsertAfter("\r");
        public void InsertParagraphBefore() => InsertBefore("\r");
        public void InsertParagraph() => Text = "\r";

        public void InsertBreak(object Type = null)
        {
            // Only next-page and continuous section breaks make sections; every other break except
            // the line break, such as a column, even-page or odd-page break, goes in as a page
            // break character.
            var t = Opt.Get(Type, WdBreakType.wdPageBreak);
            if (t == WdBreakType.wdSectionBreakNextPage || t == WdBreakType.wdSectionBreakContinuous)
                Document.AddSectionAt(this, t);
            else
                Text = t == WdBreakType.wdLineBreak ? "\v" : Story.PageBreak.ToString();
        }

        public void Copy() { if (Application != null) Application.Clipboard = Snapshot.Of(this); }
        public void Paste()
        {
            var snap = Application?.Clipboard ?? throw new COMException("The clipboard is empty.");
            Document.ReplaceKeepingSections(Story, Start, End, snap.Text, snap.Fmt);
        }

        /// <summary>Puts the paragraphs and runs of a WordprocessingML or Flat OPC document in place of the range.</summary>
        public void InsertXML(string XML, ref object Transform) => InsertXML(XML, Transform);
        /// <summary>
        /// Transform is ignored and only text comes in: w:t, w:tab and w:br give characters, with
        /// every w:br becoming a line break, while run formatting, styles and tables are dropped,
        /// unlike Word, which inserts the formatted content.
        /// </summary>
        public void InsertXML(string XML, object Transform = null)
        {
            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            var doc = XDocument.Parse(XML);
            var body = doc.Descendants(w + "body").FirstOrDefault() ?? doc.Root;
            var paras = body.Descendants(w + "p").Select(p => string.Concat(p.Descendants().Select(e =>
                e.Name == w + "t" ? e.Value : e.Name == w + "tab" ? "\t" : e.Name == w + "br" ? "\v" : ""))).ToList();
            int start = Start;
            Story.Replace(Start, End, string.Join("\r", paras));
            AddContentControlsOf(body, start);
        }

        public dynamic get_Information(WdInformation Type)
        {
            switch (Type)
            {
                case WdInformation.wdWithInTable: return Tables.Count > 0;
                case WdInformation.wdEndOfRangeRowNumber:
                case WdInformation.wdEndOfRangeColumnNumber:
                case WdInformation.wdStartOfRangeRowNumber:
                case WdInformation.wdStartOfRangeColumnNumber:
                    {
                        bool atEnd = Type == WdInformation.wdEndOfRangeRowNumber || Type == WdInformation.wdEndOfRangeColumnNumber;
                        int pos = atEnd ? End : Start;
                        var table = new Range(Story, pos, pos).Tables.Cast<Table>().LastOrDefault();
                        if (table == null) return -1;
                        var cell = table.CellAt(pos);
                        bool row = Type == WdInformation.wdEndOfRangeRowNumber || Type == WdInformation.wdStartOfRangeRowNumber;
                        return cell == null ? -1 : row ? cell.RowIndex : cell.ColumnIndex;
                    }
                case WdInformation.wdActiveEndAdjustedPageNumber:
                    // Pages are counted only from form-feed characters before End, with no layout,
                    // and any other story gives 1; Word reports the page where the text is laid
                    // out.
                    return Story.Type == WdStoryType.wdMainTextStory ? Story.TextOf(0, End).Count(c => c == '\f') + 1 : 1;
                case WdInformation.wdActiveEndSectionNumber:
                    return Story.Type == WdStoryType.wdMainTextStory ? Story.TextOf(0, End).Count(c => c == '\f') - Story.Chars.ToString(0, End).Count(c => c == Story.PageBreak) + 1 : 1;
                default: throw new COMException("Information " + Type + " is not held by this document.");
            }
        }

        public bool InRange(Range Range) => Range != null && Range.Story == Story && Start >= Range.Start && End <= Range.End;
        public void Select() { if (Application != null) { Application.SelectedRange = Duplicate; Application.OnWindowSelectionChange(); } }

        /// <summary>The fields placed within the range.</summary>
        public Fields Fields => new Fields(this);

        private Find find;
        /// <summary>The range's search; a match moves the range onto it.</summary>
        public Find Find => find ?? (find = new Find(this));

        public ListFormat ListFormat => new ListFormat(this);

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

        /// <summary>The range's paragraphs as WordprocessingML, one run of text each.</summary>
        public string get_XML(bool DataOnly = false)
        {
            // DataOnly is ignored and the text goes out with no formatting, properties or styles,
            // one plain run per paragraph, where Word's XML carries the range's full formatting.
            var w = System.Xml.Linq.XNamespace.Get("http://schemas.microsoft.com/office/word/2003/wordml");
            var body = new System.Xml.Linq.XElement(w + "body");
            foreach (var text in (Text ?? string.Empty).Split('\r'))
                body.Add(new System.Xml.Linq.XElement(w + "p", new System.Xml.Linq.XElement(w + "r", new System.Xml.Linq.XElement(w + "t",
                    System.Text.RegularExpressions.Regex.Replace(text, "[\\x00-\\x08\\x0B\\x0C\\x0E-\\x1F]", "")))));
            return new System.Xml.Linq.XElement(w + "wordDocument", body).ToString();
        }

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

        public WdColorIndex HighlightColorIndex
        {
            get => (WdColorIndex)Story.Get(Start, "F.Highlight", WdColorIndex.wdNoHighlight);
            set => Story.Set(Start, End, "F.Highlight", value);
        }

        public void PasteSpecial(ref object IconIndex, ref object Link, ref object Placement, ref object DisplayAsIcon, object DataType, ref object IconFileName, ref object IconLabel)
            => PasteSpecial(IconIndex, Link, Placement, DisplayAsIcon, DataType, IconFileName, IconLabel);

        /// <summary>Wraps the text of each w:sdt of body, inserted as paragraphs at start, in a content control.</summary>
        internal void AddContentControlsOf(XElement body, int start)
        {
            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            // The offset of each piece of text, counted as InsertXML joins the paragraphs.
            var offsets = new Dictionary<XElement, int>();
            int at = start;
            foreach (XElement p in body.Descendants(w + "p"))
            {
                foreach (XElement e in p.Descendants().Where(e => e.Name == w + "t" || e.Name == w + "tab" || e.Name == w + "br"))
                {
                    offsets[e] = at;
                    at += e.Name == w + "t" ? e.Value.Length : 1;
                }
                at++;
            }
            var controls = body.Descendants(w + "sdt").Select(sdt => new { sdt, texts = sdt.Descendants().Where(offsets.ContainsKey).ToList() })
                .Where(c => c.texts.Count > 0).ToList();
            // From the last, so the marks of one control do not move the text of those before it.
            foreach (var c in controls.OrderByDescending(c => offsets[c.texts[0]]))
            {
                XElement last = c.texts.Last();
                var cc = ContentControls.Add(WdContentControlType.wdContentControlRichText,
                    new Range(Story, offsets[c.texts[0]], offsets[last] + (last.Name == w + "t" ? last.Value.Length : 1)));
                XElement pr = c.sdt.Element(w + "sdtPr");
                cc.Title = (string)pr?.Element(w + "alias")?.Attribute(w + "val");
                cc.Tag = (string)pr?.Element(w + "tag")?.Attribute(w + "val");
            }
        }

        /// <summary>Pastes the clipboard; as text (wdPasteText) it takes the range's own formatting.</summary>
        public void PasteSpecial(object IconIndex = null, object Link = null, object Placement = null, object DisplayAsIcon = null, object DataType = null, object IconFileName = null, object IconLabel = null)
        {
            // Link, Placement, DisplayAsIcon and the icon arguments are ignored, and any DataType
            // other than wdPasteText pastes as Paste does, where Word would make an OLE object,
            // picture, RTF or HTML paste.
            if (!(Opt.Given(DataType) && System.Convert.ToInt32(DataType) == (int)WdPasteDataType.wdPasteText)) { Paste(); return; }
            var snap = Application?.Clipboard ?? throw new System.Runtime.InteropServices.COMException("The clipboard is empty.");
            Text = string.Concat(snap.Text.Where(c => !Story.IsMark(c)));
        }
    }

    /// <summary>Text with its formatting, as Copy and FormattedText carry it.</summary>
    internal sealed class Snapshot
    {
        internal string Text; internal List<Props> Fmt;
        internal static Snapshot Of(Range r) => new Snapshot { Text = r.Story.Chars.ToString(r.Start, r.End - r.Start), Fmt = r.Story.Fmt.GetRange(r.Start, r.End - r.Start).Select(p => p.Clone()).ToList() };
    }

    public class Characters : IEnumerable<Range>
    {
        private readonly Range range;
        internal Characters(Range range) { this.range = range; }
        public int Count => range.End - range.Start;
        public Range First => this[1];
        public Range Last => this[Count];
        public Range this[int index] => new Range(range.Story, range.Start + index - 1, range.Start + index);
        public IEnumerator<Range> GetEnumerator() { for (int i = 1; i <= Count; i++) yield return this[i]; }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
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
}
