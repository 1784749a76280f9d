using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Common
{
    /// <summary>
    /// Extension methods on strings and Word objects, also callable as Extenders.Name(x).
    /// </summary>
    public static class Extenders
    {
        /// <summary>
        /// A single space for a null or empty value, so a content control shows it instead of its
        /// placeholder.
        /// </summary>
        public static string SpaceIfEmpty(this string value)
        {
            return string.IsNullOrEmpty(value) ? " " : value;
        }

        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// A deleted control throws when its range is read.
        /// </summary>
        public static bool IsContentControlDeleted(this ContentControl cc)
        {
            try
            {
                return cc.Range == null;
            }
            catch (COMException)
            {
                return true;
            }
        }

        /// <summary>
        /// The control itself and every control inside it.
        /// </summary>
        public static IEnumerable<ContentControl> GetContentControls(this ContentControl cc)
        {
            return new[] { cc }.Concat(cc.Range.ContentControls.Cast<ContentControl>());
        }

        /// <summary>
        /// The text of the range with its hidden text.
        /// </summary>
        public static string GetTrueTextOfRange(this Range range)
        {
            return range?.Text;
        }

        /// <summary>
        /// The proofing language of the document's text.
        /// </summary>
        public static MsoLanguageID GetDocumentLanguage(this Document document)
        {
            return (MsoLanguageID)(int)document.Content.LanguageID;
        }

        /// <summary>
        /// The text of the w:t elements of a range's XML, in document order.
        /// </summary>
        public static string GetTextText(this string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return xml;
            return string.Concat(System.Xml.Linq.XDocument.Parse(xml).Descendants().Where(e => e.Name.LocalName == "t").Select(e => e.Value));
        }
    }
}
