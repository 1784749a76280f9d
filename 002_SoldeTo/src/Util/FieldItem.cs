using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Util
{
    /// <summary>
    /// One entry of the task-pane field order (setting "TaskPaneFieldOrder"): a standard field by
    /// its id, or a data-fill field by its data field name; either way it names the pane's panel.
    /// </summary>
    public class FieldItem
    {
        private static readonly string[] StandardFields =
        {
            "Author", "Assistant", "Date", "Recipients", "To", "City", "Firm", "FaxNumber", "PhoneNumber", "Email", "Country",
            "Salutation", "CC", "BCC", "FileNumber", "ClientFileNumber", "NoOfPages", "Delivery", "Handling", "Attention",
            "OfficeLocation", "ReLine", "StartAt", "NrOfLabels", "UseFirst", "Closing", "Enclosures", "EnclosureNo",
            "IncludeFirmName", "IncludePer", "IncludeAuthorFax", "IncludeJobTitle",
        };

        public string FieldID { get; set; }
        public string DataFieldName { get; set; }
        public string FieldStackPanelName { get; set; }

        /// <summary>
        /// The panel of each standard field ("Date" is in "DateField"), in the panes' default order.
        /// </summary>
        public static Dictionary<string, string> GetFieldDictionary()
        {
            return StandardFields.ToDictionary(id => id, id => id + "Field");
        }

        /// <summary>
        /// Names the panel of a standard field; an unknown id names none.
        /// </summary>
        public void TranslateFieldID()
        {
            FieldStackPanelName = FieldID != null && GetFieldDictionary().TryGetValue(FieldID, out string panel) ? panel : null;
        }

        /// <summary>
        /// Names the panel of a data-fill field, which carries its encoded data field name.
        /// </summary>
        public void EncodeDataFieldName()
        {
            FieldStackPanelName = TaskpaneFieldOrderer.EncodeDataFieldName(DataFieldName);
        }
    }
}
