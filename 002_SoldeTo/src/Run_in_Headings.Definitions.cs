using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo.Util;
using SoldeTo.Windows.RunInHeading;

namespace SoldeTo
{
    public partial class Run_in_Headings_WPF
    {
        /// <summary>
        /// Run-in headings are made with style separators when setting
        /// RunInHeadingsUseStyleSeparators (section Styles) is on, else with TC fields.
        /// </summary>
        public static bool IsUsingStyleSeparators => RunInHeadingDefinition.IsUsingStyleSeparators;

        /// <summary>
        /// The run-in definitions of the active document by style name, read once from the
        /// document variable LXRunInDefs (JSON) and written back by SaveDefinitions.
        /// </summary>
        private Dictionary<string, RunInHeadingDefinition> CurrentDefinitions
        {
            get
            {
                if (currentDefinitions == null)
                {
                    string json = Utils.GetDocumentVariable(ThisAddIn.Instance.Application.ActiveDocument, DOC_VAR_NAME);
                    currentDefinitions = new Dictionary<string, RunInHeadingDefinition>();
                    if (!string.IsNullOrEmpty(json))
                    {
                        IEnumerable<RunInHeadingDefinition> definitions = IsUsingStyleSeparators
                            ? JsonConvert.DeserializeObject<List<StyleSeparatorRunInHeadingDefinition>>(json).Cast<RunInHeadingDefinition>()
                            : JsonConvert.DeserializeObject<List<TCFieldRunInHeadingDefinition>>(json);
                        foreach (var definition in definitions)
                        {
                            definition.IsChanged = false;
                            currentDefinitions[definition.StyleName] = definition;
                        }
                    }
                }
                return currentDefinitions;
            }
        }

        private void SaveDefinitions()
        {
            Utils.SetDocumentVariable(ThisAddIn.Instance.Application.ActiveDocument, DOC_VAR_NAME, JsonConvert.SerializeObject(CurrentDefinitions.Values.ToList()));
        }

        /// <summary>
        /// True when the heading ends with a space and the text after it starts with one, so the
        /// two halves joined by a style separator would show a double space.
        /// </summary>
        public static bool NeedToRemoveSpaceWhenAddingSS(Range headingRange)
        {
            string heading = headingRange.Text ?? string.Empty;
            Range next = headingRange.Document.Range(headingRange.End, headingRange.End + 1);
            return heading.EndsWith(" ") && next.Text == " ";
        }
    }
}
