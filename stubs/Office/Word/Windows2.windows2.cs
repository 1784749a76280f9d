// Stands in for the parts of Word (Microsoft.Office.Interop.Word) that the add-in's windows and document
// helpers call: find and replace by style, the style dialog, the window's selection, copying and pasting
// character formatting, style separators, compatibility mode and save formats, and built-in property ids.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdBuiltInProperty { wdPropertyTitle = 1, wdPropertyAuthor = 3, wdPropertyLastAuthor = 7, wdPropertyTimeCreated = 11, wdPropertyTimeLastSaved = 12 }
    public enum WdWordDialog { wdDialogFormatStyle = 180, wdDialogFormatBordersAndShading = 189 }
    public enum WdCompatibilityMode { wdWord2003 = 11, wdWord2007 = 12, wdWord2010 = 14, wdWord2013 = 15, wdCurrent = 65535 }
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatTemplate = 1, wdFormatText = 2, wdFormatRTF = 6, wdFormatXMLDocument = 12, wdFormatXMLTemplate = 14, wdFormatDocumentDefault = 16, wdFormatPDF = 17, wdFormatXPS = 18 }

    public partial class Find
    {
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

    public partial class Replacement
    {
        internal object Style;
        public void set_Style(ref object style) => Style = style;
    }

    public partial class Application
    {
        internal Dictionary<string, object> CopiedFormat;
        public Dialogs Dialogs => new Dialogs(this);
    }

    public class Dialogs
    {
        private readonly Application application;
        internal Dialogs(Application application) { this.application = application; }
        public Dialog this[WdWordDialog Type] => new Dialog(application, Type);
    }

    /// <summary>A built-in dialog run without showing it: the style dialog applies Name to the selection.</summary>
    public partial class Dialog
    {
        private readonly Application application;
        private readonly WdWordDialog type;
        internal Dialog(Application application, WdWordDialog type) { this.application = application; this.type = type; }
        public string Name { get; set; }
        public int Execute()
        {
            if (type == WdWordDialog.wdDialogFormatStyle) application.Selection.Range.set_Style(Name);
            return -1;
        }
    }

    public enum WdPasteDataType { wdPasteOLEObject = 0, wdPasteRTF = 1, wdPasteText = 2, wdPasteMetafilePicture = 3, wdPasteBitmap = 4, wdPasteHTML = 10 }

    public partial class Range
    {
        /// <summary>Pastes the clipboard; as text (wdPasteText) it takes the range's own formatting.</summary>
        public void PasteSpecial(object IconIndex = null, object Link = null, object Placement = null, object DisplayAsIcon = null, object DataType = null, object IconFileName = null, object IconLabel = null)
        {
            if (!(Opt.Given(DataType) && System.Convert.ToInt32(DataType) == (int)WdPasteDataType.wdPasteText)) { Paste(); return; }
            var snap = Application?.Clipboard ?? throw new System.Runtime.InteropServices.COMException("The clipboard is empty.");
            Text = string.Concat(snap.Text.Where(c => !Story.IsMark(c)));
        }
    }

    public partial class Window
    {
        public Selection Selection => Document.Application.Selection;
    }

    public partial class Selection
    {
        public void InsertParagraphAfter() { var r = Range; r.InsertParagraphAfter(); r.Select(); }

        /// <summary>Hides the mark of the selection's first paragraph, so it runs on into the next one.</summary>
        public void InsertStyleSeparator() => Range.Paragraphs.First.IsStyleSeparator = true;

        public void CopyFormat()
        {
            var r = Range;
            application.CopiedFormat = r.Story.Fmt[Math.Min(r.Start, r.Story.Length - 1)].Where(p => p.Key != "Style").ToDictionary(p => p.Key, p => p.Value);
        }

        public void PasteFormat()
        {
            var r = Range;
            if (application.CopiedFormat == null) return;
            for (int i = r.Start; i < r.End; i++)
                foreach (var p in application.CopiedFormat) r.Story.Fmt[i][p.Key] = p.Value;
        }
    }

    public partial class Paragraph
    {
        public bool IsStyleSeparator
        {
            get => (bool)range.Story.Get(Mark, "StyleSeparator", false);
            internal set => range.Story.Fmt[Mark]["StyleSeparator"] = value;
        }
    }

    public enum WdNewDocumentType { wdNewBlankDocument = 0, wdNewWebPage = 1, wdNewEmailMessage = 2, wdNewFrameset = 3, wdNewXMLDocument = 4 }

    /// <summary>A copy of the document is written and read back as its text, as Save does.</summary>
    public partial class Document : System.Runtime.InteropServices.ComTypes.IPersistFile
    {
        public void Activate() => Application.Activate(this);

        internal void LoadText(string path)
        {
            var text = System.IO.File.ReadAllText(path);
            Range(0, Main.Length - 1).Text = text.EndsWith("\r") ? text.Substring(0, text.Length - 1) : text;
        }

        public void GetClassID(out Guid pClassID) => pClassID = Guid.Empty;
        public int IsDirty() => Saved ? 1 : 0;
        public void Load(string pszFileName, int dwMode) => LoadText(pszFileName);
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
            if (Opt.Given(FileName)) { Path = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(FileName.ToString())); Name = System.IO.Path.GetFileName(FileName.ToString()); }
            if (Opt.Given(FileFormat)) SaveFormat = System.Convert.ToInt32(FileFormat);
            Save();
        }
    }
}

namespace Microsoft.Office.Core
{
    public partial class CommandBars
    {
        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null)
            => new CommandBarControl(System.Convert.ToInt32(Id), run);
    }

    public partial class DocumentProperties
    {
        private static string BuiltInName(Enum id)
        {
            switch ((Microsoft.Office.Interop.Word.WdBuiltInProperty)System.Convert.ToInt32(id))
            {
                case Microsoft.Office.Interop.Word.WdBuiltInProperty.wdPropertyTitle: return "Title";
                case Microsoft.Office.Interop.Word.WdBuiltInProperty.wdPropertyAuthor: return "Author";
                case Microsoft.Office.Interop.Word.WdBuiltInProperty.wdPropertyLastAuthor: return "Last Author";
                case Microsoft.Office.Interop.Word.WdBuiltInProperty.wdPropertyTimeCreated: return "Creation Date";
                default: return "Last Save Time";
            }
        }
    }
}
