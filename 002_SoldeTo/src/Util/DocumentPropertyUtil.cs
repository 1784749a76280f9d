/*
 * Stores and reads string values as custom properties of Word documents, using the add-in
 * application's active document whenever no document is passed. SaveLongProperty splits a value
 * into numbered pieces plus a "-SIZE" count property, and ReadLongProperty reads that count and
 * joins the pieces back in order. Removal works either by exact name or by name prefix; the prefix
 * form collects its matches first and deletes them after the scan. CopyDocumentProperties moves
 * every custom property of one document onto another, replacing same-named ones.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SoldeTo.Util
{
    class DocumentPropertyUtil
    {

        /// <summary>
        /// Upper length of each piece that SaveLongProperty writes; only the last piece can be
        /// shorter.
        /// </summary>
        private const int MAX_PROPERTY_VALUE_SIZE = 255;
        private const string PROPERTY_VALUE_SIZE_SUFFIX = "-SIZE";


        public static void SaveLongProperty(string propertyName, string propertyValue)
        {
            // Removing the old size marker and every old piece by exact name means a shorter new
            // value leaves no stale pieces behind, while other properties are kept.
            int oldCount;
            // A missing or non-numeric size property leaves oldCount at 0, so no old pieces are
            // removed.
            int.TryParse(ReadProperty(propertyName + PROPERTY_VALUE_SIZE_SUFFIX), out oldCount);
            RemovePropertyByExactName(propertyName + PROPERTY_VALUE_SIZE_SUFFIX);
            for (int i = 0; i < oldCount; i++)
            {
                RemovePropertyByExactName(propertyName + i.ToString());
            }

            // For example, 600 characters give 600 / 255 = 2.35, rounded up to 3 pieces of 255,
            // 255 and 90. An empty value gives 0 pieces with a size of "0", which ReadLongProperty
            // later returns as "" rather than null.
            int count = (int)Math.Ceiling(propertyValue.Length / (double)MAX_PROPERTY_VALUE_SIZE);

            // removeBefore stays false here, so this is a plain add that depends on the removals
            // above having cleared the old names.
            SaveShortProperty(propertyName + PROPERTY_VALUE_SIZE_SUFFIX, count.ToString());

            for (int i = 0; i < count; i++)
            {
                string value = new string(propertyValue.Skip(i * MAX_PROPERTY_VALUE_SIZE).Take(MAX_PROPERTY_VALUE_SIZE).ToArray());

                // Piece names are the base name with the index appended directly, such as "Notes0"
                // and "Notes1", matching what ReadLongProperty and the cleanup loop build.
                SaveShortProperty(string.Format("{0}{1}", propertyName, i), value);
            }
        }

        public static string ReadLongProperty(string propertyName, Document document=null)
        {
            // A missing size property means the value was never saved, which is reported as null.
            string countStr = ReadProperty(propertyName + PROPERTY_VALUE_SIZE_SUFFIX,document);

            if(countStr == null)
            {
                return null;
            }

            // Throws if the stored size is not an integer. A missing piece makes ReadProperty
            // return null, which Append adds as nothing, so the result is just shorter.
            int count = int.Parse(countStr);

            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < count; i++)
            {
                stringBuilder.Append(ReadProperty(propertyName + i.ToString(),document));
            }

            return stringBuilder.ToString();
        }

        public static string GetLongPropertySizePropertyName(string propertyName)
        {
            return propertyName + PROPERTY_VALUE_SIZE_SUFFIX;
        }

        /// <summary>
        /// Matching is a case-sensitive StartsWith, so the prefix "Notes" also removes "Notes0",
        /// "Notes-SIZE" and any other name that begins with it.
        /// </summary>
        public static void RemovePropertiesByNamePrefix(string propertyNamePrefix, Document fromDocument=null)
        {
            List<Microsoft.Office.Core.DocumentProperty> propertiesToRemove = new List<Microsoft.Office.Core.DocumentProperty>();

            var documentProperties = GetCustomProperties(fromDocument ?? Globals.ThisAddIn.Application.ActiveDocument);

            if (documentProperties != null)
            {
                foreach (Microsoft.Office.Core.DocumentProperty item in documentProperties)
                {
                    if (item.Name.StartsWith(propertyNamePrefix))
                    {
                        propertiesToRemove.Add(item);
                    }
                }
            }

            // Deletion waits until the loop ends so the collection does not change while it is
            // being enumerated.
            propertiesToRemove.ForEach(it =>
            {
                it.Delete();
            });
        }

        public static void CopyDocumentProperties(Document sourceDocument, Document destinationDocument)
        {
            var sourceDocumentProperties=GetCustomProperties(sourceDocument);

            var destinationDocumentProperties = GetCustomProperties(destinationDocument);

            // This name-to-property map is built once, before any source property is added.
            var destinationProperties=GetAllCustomProperties(destinationDocument);

            foreach (Microsoft.Office.Core.DocumentProperty item in sourceDocumentProperties)
            {
                if (destinationProperties.ContainsKey(item.Name))
                {
                    destinationProperties[item.Name].Delete();
                }

                // Copies the link flag, type, value and link source as they are, so linked
                // properties stay linked in the destination.
                destinationDocumentProperties.Add(item.Name, item.LinkToContent, item.Type, item.Value, item.LinkSource);
            }
        }

        private static Dictionary<string, Microsoft.Office.Core.DocumentProperty> GetAllCustomProperties(Document document)
        {
            var propertiesDictionary = new Dictionary<string, Microsoft.Office.Core.DocumentProperty>();

            var properties = GetCustomProperties(document);

            foreach (Microsoft.Office.Core.DocumentProperty item in properties)
            {
                propertiesDictionary.Add(item.Name, item);
            }

            return propertiesDictionary;
        }

        /// <summary>
        /// With removeBefore, the earlier removal goes by prefix, so other properties whose names
        /// start with propertyName are deleted too. If the document has no custom property
        /// collection, nothing is written.
        /// </summary>
        public static void SaveShortProperty(string propertyName, string propertyValue, bool removeBefore = false,Document fromDocument=null)
        {
            if (removeBefore)
            {
                RemoveShortProperty(propertyName, fromDocument ?? Globals.ThisAddIn.Application.ActiveDocument);
            }

            var customProperties=GetCustomProperties(fromDocument ?? Globals.ThisAddIn.Application.ActiveDocument);

            if (customProperties != null)
            {
                customProperties.Add(propertyName, false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, propertyValue, Type.Missing);
            }
        }

        /// <summary>
        /// Goes through the prefix removal, not the exact-name one.
        /// </summary>
        public static void RemoveShortProperty(string propertyName, Document fromDocument = null)
        {
            RemovePropertiesByNamePrefix(propertyName, fromDocument ?? Globals.ThisAddIn.Application.ActiveDocument);
        }

        /// <summary>
        /// The whole collection is scanned and only the last exact match is deleted; with no match,
        /// the call does nothing.
        /// </summary>
        public static void RemovePropertyByExactName(string propertyName,Document fromDocument=null)
        {
            Microsoft.Office.Core.DocumentProperty propertyToRemove = null;

            var properties = GetCustomProperties(fromDocument ?? Globals.ThisAddIn.Application.ActiveDocument);

            if (properties != null)
            {
                foreach (Microsoft.Office.Core.DocumentProperty item in properties)
                {
                    if (item.Name == propertyName)
                    {
                        propertyToRemove = item;
                    }
                }
            }

            if (propertyToRemove != null)
            {
                propertyToRemove.Delete();
            }
            
        }

        public static string ReadProperty(string propertyName, Document fromDocument=null)
        {
            // Without a document this goes through the overload that checks whether any document
            // is open, so it returns null instead of touching ActiveDocument.
            var properties = fromDocument == null ? GetCustomProperties() : GetCustomProperties(fromDocument);

            if (properties != null)
            {
                foreach (Microsoft.Office.Core.DocumentProperty item in properties)
                {
                    if (item.Name.Equals(propertyName))
                    {
                        // The first case-sensitive name match wins, and non-string values come
                        // back as their ToString text.
                        return item.Value.ToString();
                    }
                }
            }

            return null;
        }

        private static Microsoft.Office.Core.DocumentProperties GetCustomProperties()
        {
            Microsoft.Office.Core.DocumentProperties docCustomProperties=null;

            if (Globals.ThisAddIn.Application.Documents.Count >= 1)
            {
                docCustomProperties = GetCustomProperties(Globals.ThisAddIn.Application.ActiveDocument);
            }

            return docCustomProperties;
        }

        private static Microsoft.Office.Core.DocumentProperties GetCustomProperties(Document document)
        {
            return (Microsoft.Office.Core.DocumentProperties)document.CustomDocumentProperties;
        }


        /// <summary>
        /// Returns null when the property is missing or does not parse as an integer.
        /// </summary>
        public static int? GetTemplateCompanyID()
        {
            int companyId = 0;
            if (int.TryParse(ReadProperty("LX-COMPANY-ID"), out companyId))
                return companyId;

            return null;
        }
    }
}
