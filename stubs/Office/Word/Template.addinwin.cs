// Stands in for Word's attached template and document closing (Microsoft.Office.Interop.Word): a
// document keeps the path of the template attached to it; UpdateStyles takes into the document the
// styles of that template (read from its package) that it lacks; Close takes the document off the list
// and, when it was the active one, activates the last one opened.
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }

    public partial interface _Document
    {
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public partial class Document : _Document
    {
        private string attachedTemplate = "";

        public object get_AttachedTemplate() => attachedTemplate;
        public void set_AttachedTemplate(ref object Template) => attachedTemplate = Template?.ToString() ?? "";

        /// <summary>Adds the attached template's styles the document does not have yet.</summary>
        public void UpdateStyles()
        {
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
            if (Opt.Get(SaveChanges, WdSaveOptions.wdPromptToSaveChanges) == WdSaveOptions.wdSaveChanges) Save();
            Application.Documents.Items.Remove(this);
            if (Application.ActiveDocument == this && Application.Documents.Count > 0) Application.Activate(Application.Documents.Items.Last());
        }
    }
}
