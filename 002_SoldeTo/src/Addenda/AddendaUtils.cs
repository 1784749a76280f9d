using System.Linq;
using System.Windows;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Body = DocumentFormat.OpenXml.Wordprocessing.Body;
using BreakValues = DocumentFormat.OpenXml.Wordprocessing.BreakValues;
using SectionType = DocumentFormat.OpenXml.Wordprocessing.SectionType;
using SoldeTo.Common;

namespace SoldeTo.Addenda
{
    public class AddendaUtils
    {
        /// <summary>
        /// The number of the addendum that starts the section (the text of the numbering control
        /// inside its "Addenda title" control), or null when the section holds none.
        /// </summary>
        public static string GetAddendaNumber(Section section)
        {
            ContentControl title = section.Range.ContentControls.Cast<ContentControl>().FirstOrDefault(cc => cc.Title == "Addenda title");
            ContentControl number = title?.Range.ContentControls.Cast<ContentControl>().FirstOrDefault(cc => cc.Title != "Addenda title");
            return number?.Range.Text;
        }
    }
}
