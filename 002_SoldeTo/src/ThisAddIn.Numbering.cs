using Microsoft.Office.Interop.Word;
using System.Collections.Generic;

namespace SoldeTo
{
    public partial class ThisAddIn
    {
        /// <summary>The firm's list document while the numbering window has it open.</summary>
        public static Document FirmListDocument { get; set; }

        /// <summary>Word's list separator, which also joins a style's name and its aliases.</summary>
        public static string InternationalWdListSeparator { get; set; } = ",";

        /// <summary>Names of the numbering schemes the numbering window has loaded.</summary>
        public List<string> KnownLists { get; set; } = new List<string>();
    }
}
