// Stands in for Word's Document, Documents and Variables (Microsoft.Office.Interop.Word): a document held
// in memory with its main story, sections (headers and footers), bookmarks, styles, variables,
// properties, protection and track-changes state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document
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

        public void Save() { if (Path.Length > 0) File.WriteAllText(FullName, Main.TextOf(0, Main.Length)); Saved = true; }
    }

    public class Documents : IEnumerable
    {
        private readonly Application application;
        internal readonly List<Document> Items = new List<Document>();
        internal Documents(Application application) { this.application = application; }
        public int Count => Items.Count;
        public Document this[object Index] => Index is string n ? Items.First(d => d.Name == n || d.FullName == n) : Items[Convert.ToInt32(Index) - 1];

        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            var doc = new Document(application, "Document" + ++application.DocumentCounter);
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
}
