using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// Brings the numbers in the TC entries of run-in headings up to date: an entry that
        /// starts with its paragraph's list number gets the paragraph's current number, so the
        /// table of contents built from them shows the numbering as it is now.
        /// </summary>
        public static void ReplaceTcFieldsInDocument(Document document)
        {
            foreach (Field field in document.Content.Fields.Cast<Field>().Where(f => f.Type == WdFieldType.wdFieldTOCEntry).ToList())
            {
                Range paragraph = field.Result.Paragraphs[1].Range;
                string listString = paragraph.ListFormat?.ListString;
                if (string.IsNullOrWhiteSpace(listString)) continue;

                string number = listString + ConvertTrailingCharacterToText(paragraph.ListFormat.ListTemplate.ListLevels[paragraph.ListFormat.ListLevelNumber]);
                Range code = field.Code;
                code.Text = Regex.Replace(code.Text, "^(\\s*\")\\(?(\\d+(\\.\\d+)*|[A-Za-z]|[ivxlcdmIVXLCDM]+)[.)]?[\\t ]", m => m.Groups[1].Value + number);
            }
        }
    }
}
