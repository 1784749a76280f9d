using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldeTo.Common;
using SoldeTo.Util;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.WordDa.Library
{
    /// <summary>
    /// What the clause library windows do to the firm's libraries and the document, apart from the
    /// windows: the libraries from the web API, the fixed clause (group) reference the library
    /// window's Insert puts at the selection, and the libraries' data-fill questions merged into
    /// the active document.
    /// </summary>
    public static class WordDaLibrary
    {
        public static readonly XNamespace wordNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        private static readonly string[] QUESTION_FILE_PROPERTY_NAMES = { "LX-WORDDA-QUESTIONFILE", "LX-WORDDA-INTEGERQUESTIONFILE" };

        public static List<ClauseLibrary> FetchClauseLibraries()
        {
            return (AdminPanelWebApi.GetTemplateList(TemplateType.WordDA, null, null) ?? new List<Common.Models.TemplateListModel>())
                .Select(t => new ClauseLibrary { Id = t.Id, FileName = t.Name })
                .ToList();
        }

        public static string FetchClauseLibraryAsXml(int clauseLibraryId)
        {
            return AdminPanelWebApi.GetTemplateAsXml(clauseLibraryId);
        }

        /// <summary>
        /// The library window's Insert: path is the chosen tree item's title ("FCGroup~name" per
        /// group, then "FCClause~name" for a clause), header its text.
        /// </summary>
        public static void InsertClauseReference(ClauseLibrary library, string path, string header, bool fixedClauses, bool? unformatted)
        {
            if (path == null || library == null || fixedClauses != path.Contains("FCClause~"))
                return;
            string title = "FCLibrary~" + library.FileName + path;
            if (fixedClauses)
                title += "FCUnformatted~" + (unformatted == true ? 1 : 0);
            Word.ContentControl contentControl = ThisAddIn.Instance.Application.Selection.Range.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText);
            contentControl.Title = title;
            contentControl.Range.Text = header;
        }

        /// <summary>
        /// Merges the library's question files (document properties in pieces) into those of the
        /// active document; a question of the same id takes the library's definition.
        /// </summary>
        public static void UpdateActiveDocument(string clauseLibraryXml)
        {
            foreach (string propertyName in QUESTION_FILE_PROPERTY_NAMES)
            {
                string libraryQuestions = ReadLibraryLongProperty(clauseLibraryXml, propertyName);
                if (string.IsNullOrEmpty(libraryQuestions))
                    continue;
                JObject questions = JObject.Parse(DocumentPropertyUtil.ReadLongProperty(propertyName) ?? "{}");
                questions.Merge(JObject.Parse(libraryQuestions));
                DocumentPropertyUtil.SaveLongProperty(propertyName, questions.ToString(Formatting.None));
            }
        }

        private static string ReadLibraryLongProperty(string clauseLibraryXml, string propertyName)
        {
            var properties = XDocument.Parse(clauseLibraryXml).Descendants()
                .Where(x => x.Name.LocalName == "property" && x.Attribute("name") != null)
                .ToDictionary(x => x.Attribute("name").Value, x => x.Value);
            if (!properties.TryGetValue(DocumentPropertyUtil.GetLongPropertySizePropertyName(propertyName), out string countText) || !int.TryParse(countText, out int count))
                return null;
            return string.Concat(Enumerable.Range(0, count).Select(i => properties.TryGetValue(propertyName + i, out string piece) ? piece : string.Empty));
        }
    }
}
