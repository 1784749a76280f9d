// Stands in for Word's Document, Documents and Variables (Microsoft.Office.Interop.Word): a document held
// in memory with its main story, sections (headers and footers), bookmarks, styles, variables,
// properties, protection and track-changes state. Pasting or deleting text with section breaks changes
// the sections: each keeps its object while text elsewhere comes and goes. Edits are recorded for Undo;
// a document keeps the path of the template attached to it, and UpdateStyles takes into it the styles of
// that template (read from its package) that it lacks; Close takes it off the list and, when it was the
// active one, activates the last one opened; a copy is written and read back as its text (SaveAs,
// IPersistFile).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public enum WdPrintOutRange { wdPrintAllDocument = 0, wdPrintSelection = 1, wdPrintCurrentPage = 2, wdPrintFromTo = 3, wdPrintRangeOfPages = 4 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }
    public enum WdGoToItem { wdGoToBookmark = -1, wdGoToSection = 0, wdGoToPage = 1, wdGoToTable = 2, wdGoToLine = 3, wdGoToField = 7 }
    public enum WdGoToDirection { wdGoToLast = -1, wdGoToFirst = 1, wdGoToAbsolute = 1, wdGoToNext = 2, wdGoToRelative = 2, wdGoToPrevious = 3 }
    public enum WdBuiltInProperty { wdPropertyTitle = 1, wdPropertyAuthor = 3, wdPropertyLastAuthor = 7, wdPropertyTimeCreated = 11, wdPropertyTimeLastSaved = 12 }
    public enum WdCompatibilityMode { wdWord2003 = 11, wdWord2007 = 12, wdWord2010 = 14, wdWord2013 = 15, wdCurrent = 65535 }
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatTemplate = 1, wdFormatText = 2, wdFormatRTF = 6, wdFormatXMLDocument = 12, wdFormatXMLTemplate = 14, wdFormatDocumentDefault = 16, wdFormatPDF = 17, wdFormatXPS = 18 }
    public enum WdNewDocumentType { wdNewBlankDocument = 0, wdNewWebPage = 1, wdNewEmailMessage = 2, wdNewFrameset = 3, wdNewXMLDocument = 4 }

    public class Document : _Document, System.Runtime.InteropServices.ComTypes.IPersistFile
    {
        internal readonly Story Main;
        internal readonly List<Bookmark> BookmarkList = new List<Bookmark>();
        internal readonly List<Section> SectionObjects = new List<Section>();
        private WdProtectionType protection = WdProtectionType.wdNoProtection;
        private string protectionPassword;
        private bool trackRevisions;

        internal Document(Application application, string name)
        {
            Application = application; Name = name;
            Main = new Story(this, WdStoryType.wdMainTextStory);
            SectionObjects.Add(new Section(this));
            Styles = new Styles();
            Variables = new Variables();
            CustomProperties = new DocumentProperties();
            BuiltInProperties = new DocumentProperties();
            BuiltInProperties.Add("Title", false, MsoDocProperties.msoPropertyTypeString, "");
            // Author and Last Author take the system user name here, where Word fills them from
            // its own user name option.
            BuiltInProperties.Add("Author", false, MsoDocProperties.msoPropertyTypeString, Environment.UserName);
            BuiltInProperties.Add("Last Author", false, MsoDocProperties.msoPropertyTypeString, Environment.UserName);
            BuiltInProperties.Add("Creation Date", false, MsoDocProperties.msoPropertyTypeDate, DateTime.Now);
            BuiltInProperties.Add("Last Save Time", false, MsoDocProperties.msoPropertyTypeDate, DateTime.Now);
            CommandBars = new CommandBars(id => { if (id == 3) Save(); });
            Saved = true;
        }

        public Application Application { get; }
        public string Name { get; private set; }
        public string Path { get; private set; } = "";
        public string FullName => Path.Length == 0 ? Name : System.IO.Path.Combine(Path, Name);
        public bool Saved { get; set; }
        /// <summary>
        /// Fixed false here, while Word gives true for a document opened read-only.
        /// </summary>
        public bool ReadOnly => false;
        public Styles Styles { get; }
        public Variables Variables { get; }
        public CommandBars CommandBars { get; }
        internal readonly DocumentProperties CustomProperties, BuiltInProperties;
        public dynamic CustomDocumentProperties => CustomProperties;
        public dynamic BuiltInDocumentProperties => BuiltInProperties;

        public Range Content => new Range(Main, 0, Main.Length);
        public Range Range(ref object Start, ref object End) => Range(Start, End);
        public Range Range(object Start = null, object End = null)
        {
            int s = Opt.Get(Start, 0), e = Opt.Get(End, Main.Length);
            return new Range(Main, Math.Max(0, Math.Min(s, Main.Length)), Math.Max(0, Math.Min(e, Main.Length)));
        }
        public Paragraphs Paragraphs => Content.Paragraphs;
        public Tables Tables => Content.Tables;
        public ContentControls ContentControls => Content.ContentControls;
        public Bookmarks Bookmarks => new Bookmarks(this);
        public Sections Sections => new Sections(this);
        public Window ActiveWindow => Application.WindowOf(this);
        public PageSetup PageSetup => SectionObjects[0].PageSetup;

        /// <summary>The main story, then each header and footer story; further sections' own stories follow through NextStoryRange.</summary>
        public StoryRanges StoryRanges
        {
            get
            {
                var list = new List<Range> { Content };
                foreach (var story in SectionObjects[0].HeaderItems.Concat(SectionObjects[0].FooterItems).Select(h => h.OwnStory))
                    list.Add(new Range(story, 0, story.Length));
                return list;
            }
        }

        internal Range NextStoryRange(Story story)
        {
            var owners = SectionObjects.SelectMany(s => s.HeaderItems.Concat(s.FooterItems)).Where(h => h.OwnStory.Type == story.Type).ToList();
            int i = owners.FindIndex(h => h.OwnStory == story);
            var next = i < 0 ? null : owners.Skip(i + 1).FirstOrDefault(h => !h.LinkToPrevious);
            return next == null ? null : new Range(next.OwnStory, 0, next.OwnStory.Length);
        }

        internal List<int[]> SectionBounds()
        {
            var bounds = new List<int[]>(); int start = 0;
            for (int i = 0; i < Main.Length; i++)
                if (Main.Chars[i] == Story.SectionBreak) { bounds.Add(new[] { start, i + 1 }); start = i + 1; }
            bounds.Add(new[] { start, Main.Length });
            return bounds;
        }

        internal List<Section> SectionList()
        {
            int count = SectionBounds().Count;
            while (SectionObjects.Count > count) SectionObjects.RemoveAt(SectionObjects.Count - 1);
            while (SectionObjects.Count < count) AddSectionObject(SectionObjects.Count);
            return SectionObjects.ToList();
        }

        private void AddSectionObject(int index)
        {
            var section = new Section(this);
            SectionObjects[Math.Max(0, index - 1)].PageSetup.CopyTo(section.PageSetup);
            SectionObjects.Insert(index, section);
        }

        internal void AddSectionAt(Range at, WdBreakType type)
        {
            int before = Main.Chars.ToString(0, at.Start).Count(c => c == Story.SectionBreak);
            at.Text = Story.SectionBreak.ToString();
            AddSectionObject(before + 1);
            SectionObjects[before + 1].PageSetup.SectionStart = type == WdBreakType.wdSectionBreakContinuous ? WdSectionStart.wdSectionContinuous : WdSectionStart.wdSectionNewPage;
        }

        public WdProtectionType ProtectionType => protection;

        public void Protect(WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock)
            => Protect(Type, NoReset, Password, UseIRM, EnforceStyleLock);
        public void Protect(WdProtectionType Type, object NoReset = null, object Password = null, object UseIRM = null, object EnforceStyleLock = null)
        {
            if (protection != WdProtectionType.wdNoProtection) throw new COMException("The document is already protected.", unchecked((int)0x800A11FD));
            protection = Type;
            protectionPassword = Opt.Given(Password) ? Password.ToString() : null;
        }

        public void Unprotect(ref object Password) => Unprotect(Password);
        public void Unprotect(object Password = null)
        {
            if (protection == WdProtectionType.wdNoProtection) return;
            if (protectionPassword != null && (Opt.Given(Password) ? Password.ToString() : null) != protectionPassword)
                throw new COMException("The password is incorrect.", unchecked((int)0x800A1520));
            protection = WdProtectionType.wdNoProtection;
            protectionPassword = null;
        }

        /// <summary>While protection holds the revisions, tracking cannot be changed.</summary>
        public bool TrackRevisions
        {
            get => trackRevisions;
            set
            {
                if (protection != WdProtectionType.wdNoProtection) throw new COMException("This method or property is not available because the document is protected.", unchecked((int)0x800A11FD));
                trackRevisions = value;
            }
        }

        /// <summary>
        /// Writes only the plain text, and with no path writes nothing but still marks the document
        /// saved. Word saves in the document's file format and asks for a name when there is no
        /// path.
        /// </summary>
        public void Save() { if (Path.Length > 0) File.WriteAllText(FullName, Main.TextOf(0, Main.Length)); Saved = true; }

        internal readonly List<Field> FieldList = new List<Field>();

        private ListTemplates listTemplates;
        public ListTemplates ListTemplates => listTemplates ?? (listTemplates = new ListTemplates());

        /// <summary>One list per list template in use, in the order of their first paragraphs.</summary>
        public Lists Lists => new Lists(this);

        private static int lastDocId;
        private int docId;

        /// <summary>A number that tells the open documents apart, given on first read.</summary>
        public int DocID => docId != 0 ? docId : (docId = System.Threading.Interlocked.Increment(ref lastDocId));

        /// <summary>
        /// Replaces [s, e) of the story. In the main story a section whose break goes is merged into the one
        /// after it, and each break put in starts a new section where it lands.
        /// </summary>
        internal static void ReplaceKeepingSections(Story story, int s, int e, string text, IList<Props> fmt = null)
        {
            Document document = story.Doc;
            if (document == null || story != document.Main)
            {
                story.Replace(s, e, text, fmt);
                return;
            }
            document.ReplaceInMain(s, e, text, fmt);
        }

        private void ReplaceInMain(int s, int e, string text, IList<Props> fmt)
        {
            SectionList();
            s = System.Math.Max(0, System.Math.Min(s, Main.Length)); e = System.Math.Max(s, System.Math.Min(e, Main.Length));
            int before = Main.Chars.ToString(0, s).Count(c => c == Story.SectionBreak);
            int removed = Main.Chars.ToString(s, e - s).Count(c => c == Story.SectionBreak);
            Main.Replace(s, e, text, fmt);
            SectionObjects.RemoveRange(before, removed);
            for (int i = (text ?? "").Count(c => c == Story.SectionBreak); i > 0; i--)
            {
                var section = new Section(this);
                SectionObjects[System.Math.Min(before, SectionObjects.Count - 1)].PageSetup.CopyTo(section.PageSetup);
                SectionObjects.Insert(before, section);
            }
        }

        internal readonly List<Hyperlink> HyperlinkList = new List<Hyperlink>();
        public Hyperlinks Hyperlinks => new Hyperlinks(this);

        private readonly Stack<(Story story, int start, string text, List<Props> fmt, int length)> undoList =
            new Stack<(Story, int, string, List<Props>, int)>();
        private bool undoing;

        internal void RecordEdit(Story story, int start, string oldText, List<Props> oldFmt, int newLength)
        {
            if (!undoing) undoList.Push((story, start, oldText, oldFmt, newLength));
        }

        /// <summary>Reverts the last Times edits; false when there were fewer to undo.</summary>
        public bool Undo(object Times = null)
        {
            int times = Opt.Get(Times, 1);
            undoing = true;
            try
            {
                for (int i = 0; i < times; i++)
                {
                    if (undoList.Count == 0) return false;
                    var edit = undoList.Pop();
                    edit.story.Replace(edit.start, edit.start + edit.length, edit.text, edit.fmt);
                }
            }
            finally { undoing = false; }
            return true;
        }

        private Footnotes footnotes;
        private Endnotes endnotes;
        public Footnotes Footnotes => footnotes ?? (footnotes = new Footnotes());
        public Endnotes Endnotes => endnotes ?? (endnotes = new Endnotes());

        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
            => ((_Document)this).Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);

        /// <summary>The whole text, or (wdPrintCurrentPage) the page holding the selection, pages ending at page and section breaks.</summary>
        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From, ref object To,
            ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile, ref object Collate,
            ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            string text = Content.Text;
            if (Opt.Get(Range, WdPrintOutRange.wdPrintAllDocument) == WdPrintOutRange.wdPrintCurrentPage)
            {
                int at = Application.Selection?.Start ?? 0, start = 0;
                string[] pages = text.Split('\f');
                // Pages here end only at '\f' characters, while Word also starts a new page where
                // the text fills one.
                text = pages.First(p => (start += p.Length + 1) > at);
            }
            // Only the range choice is read. Word also honours Copies, From, To, Pages and the
            // other arguments, and sends the job to a printer.
            Application.PrintJobs.Add(new PrintJob { Printer = Application.ActivePrinter, Document = Name, Text = text });
        }

        /// <summary>Forgets the edits recorded for undo.</summary>
        public void UndoClear() => undoList.Clear();

        internal readonly List<TableOfContents> TocList = new List<TableOfContents>();
        public TablesOfContents TablesOfContents => new TablesOfContents(this);
        public Fields Fields => Content.Fields;

        private string attachedTemplate = "";

        /// <summary>
        /// Starts empty here. A Word document has the Normal template attached unless it is based
        /// on another, and Word hands back a Template object, not a path.
        /// </summary>
        public object get_AttachedTemplate() => attachedTemplate;
        public void set_AttachedTemplate(ref object Template) => attachedTemplate = Template?.ToString() ?? "";

        /// <summary>Adds the attached template's styles the document does not have yet.</summary>
        public void UpdateStyles()
        {
            // Word copies every style of the template and overwrites styles of the same name with
            // the template's formatting. Here only missing names are added, by name and type
            // alone.
            if (!File.Exists(attachedTemplate)) return;
            using (var package = WordprocessingDocument.Open(attachedTemplate, false))
            {
                var styles = package.MainDocumentPart?.StyleDefinitionsPart?.Styles?.Elements<W.Style>() ?? Enumerable.Empty<W.Style>();
                foreach (var style in styles)
                {
                    string name = style.StyleName?.Val?.Value;
                    if (string.IsNullOrEmpty(name) || Styles.Find(name) != null) continue;
                    var type = style.Type?.Value == W.StyleValues.Character ? WdStyleType.wdStyleTypeCharacter
                        : style.Type?.Value == W.StyleValues.Table ? WdStyleType.wdStyleTypeTable : WdStyleType.wdStyleTypeParagraph;
                    Styles.Add(name, type);
                }
            }
        }

        void _Document.Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // With SaveChanges omitted, Word asks whether to save a changed document. Here it
            // closes without saving and without asking.
            if (Opt.Get(SaveChanges, WdSaveOptions.wdPromptToSaveChanges) == WdSaveOptions.wdSaveChanges) Save();
            Application.Documents.Items.Remove(this);
            if (Application.ActiveDocument == this && Application.Documents.Count > 0) Application.Activate(Application.Documents.Items.Last());
        }

        /// <summary>The start of the item asked for: the first, last, next or previous table, section or bookmark.</summary>
        public Range GoTo(object What = null, object Which = null, object Count = null, object Name = null)
        {
            var item = Opt.Get(What, WdGoToItem.wdGoToPage);
            var direction = Opt.Get(Which, WdGoToDirection.wdGoToNext);
            int here = Application?.Selection?.Start ?? 0;
            // Only tables, sections and named bookmarks are found here. Pages, lines, fields and
            // the default page item all give the start of the story, and Count is ignored, where
            // Word moves to the page, line or field, Count items along.
            var starts = item == WdGoToItem.wdGoToTable ? Content.Tables.Cast<Table>().Select(t => t.Range.Start)
                : item == WdGoToItem.wdGoToSection ? Sections.Cast<Section>().Select(s => s.Range.Start)
                : item == WdGoToItem.wdGoToBookmark && Opt.Given(Name) ? new[] { Bookmarks[Name.ToString()].Range.Start }
                : new[] { 0 };
            var list = starts.OrderBy(s => s).ToList();
            int at = list.Count == 0 ? here
                : direction == WdGoToDirection.wdGoToLast ? list.Last()
                : direction == WdGoToDirection.wdGoToNext ? list.FirstOrDefault(s => s > here)
                : direction == WdGoToDirection.wdGoToPrevious ? list.LastOrDefault(s => s < here)
                : list.First();
            return Range(at, at);
        }

        public void Activate() => Application.Activate(this);

        internal void LoadText(string path)
        {
            var text = System.IO.File.ReadAllText(path);
            Range(0, Main.Length - 1).Text = text.EndsWith("\r") ? text.Substring(0, text.Length - 1) : text;
        }

        // IPersistFile: a copy of the document is written and read back as its text, as Save does.
        public void GetClassID(out Guid pClassID) => pClassID = Guid.Empty;
        public int IsDirty() => Saved ? 1 : 0;
        public void Load(string pszFileName, int dwMode) => LoadText(pszFileName);
        /// <summary>
        /// Writes plain text, as Save does, where Word writes the document in its own format.
        /// </summary>
        public void Save(string pszFileName, bool fRemember) => System.IO.File.WriteAllText(pszFileName, Main.TextOf(0, Main.Length));
        public void SaveCompleted(string pszFileName) { }
        public void GetCurFile(out string ppszFileName) => ppszFileName = FullName;

        public int CompatibilityMode { get; private set; } = (int)WdCompatibilityMode.wdWord2013;
        public int SaveFormat { get; private set; } = (int)WdSaveFormat.wdFormatXMLDocument;
        public void Convert() => CompatibilityMode = (int)WdCompatibilityMode.wdCurrent;

        public void SaveAs(object FileName = null, object FileFormat = null, object LockComments = null, object Password = null, object AddToRecentFiles = null,
            object WritePassword = null, object ReadOnlyRecommended = null, object EmbedTrueTypeFonts = null, object SaveNativePictureFormat = null, object SaveFormsData = null,
            object SaveAsAOCELetter = null, object Encoding = null, object InsertLineBreaks = null, object AllowSubstitutions = null, object LineEnding = null, object AddBiDiMarks = null)
        {
            // FileFormat is kept, but the file is written as plain text whatever it says. Word
            // writes the format asked for, such as PDF.
            if (Opt.Given(FileName)) { Path = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(FileName.ToString())); Name = System.IO.Path.GetFileName(FileName.ToString()); }
            if (Opt.Given(FileFormat)) SaveFormat = System.Convert.ToInt32(FileFormat);
            Save();
        }
    }

    public class Documents : IEnumerable
    {
        private readonly Application application;
        internal readonly List<Document> Items = new List<Document>();
        internal Documents(Application application) { this.application = application; }
        public int Count => Items.Count;
        /// <summary>
        /// A missing name throws InvalidOperationException here, while Word raises a COM error.
        /// </summary>
        public Document this[object Index] => Index is string n ? Items.First(d => d.Name == n || d.FullName == n) : Items[Convert.ToInt32(Index) - 1];

        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            var doc = new Document(application, "Document" + ++application.DocumentCounter);
            // The template file is read as plain text and not attached. Word bases the new
            // document on the template, taking its formatted content and attaching it.
            if (Template is string path && File.Exists(path)) doc.LoadText(path);
            Items.Add(doc);
            application.Activate(doc);
            application.OnNewDocument(doc);
            return doc;
        }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Variables : IEnumerable
    {
        private readonly List<Variable> items = new List<Variable>();
        public int Count => items.Count;
        public Variable this[object Index] => Index is string n
            ? items.FirstOrDefault(v => string.Equals(v.Name, n, StringComparison.OrdinalIgnoreCase)) ?? throw new COMException("The requested member of the collection does not exist.")
            : items[Convert.ToInt32(Index) - 1];
        public Variable Add(string Name, object Value = null)
        {
            if (items.Any(v => string.Equals(v.Name, Name, StringComparison.OrdinalIgnoreCase))) throw new COMException("This variable already exists.");
            var v = new Variable(this, Name) { Value = Opt.Given(Value) ? Value.ToString() : "" };
            items.Add(v);
            return v;
        }
        internal void Remove(Variable v) => items.Remove(v);
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class Variable
    {
        private readonly Variables owner;
        internal Variable(Variables owner, string name) { this.owner = owner; Name = name; }
        public string Name { get; }
        public string Value { get; set; }
        public void Delete() => owner.Remove(this);
    }

    /// <summary>The stories of a document, by type; the main story and the first section's headers and footers.</summary>
    public class StoryRanges : IEnumerable
    {
        private readonly List<Range> items;
        private StoryRanges(List<Range> items) { this.items = items; }
        public static implicit operator StoryRanges(List<Range> items) => new StoryRanges(items);
        public int Count => items.Count;
        public Range this[WdStoryType Index] => items.FirstOrDefault(r => r.StoryType == Index) ?? throw new System.Runtime.InteropServices.COMException("The requested member of the collection does not exist.");
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public interface _Document
    {
        void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From, ref object To,
            ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile, ref object Collate,
            ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight);

        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }
}
