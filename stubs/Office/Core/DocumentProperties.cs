// Stands in for Office's DocumentProperties and DocumentProperty (Microsoft.Office.Core): named, typed document
// properties, reached by name or by number.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoDocProperties { msoPropertyTypeNumber = 1, msoPropertyTypeBoolean = 2, msoPropertyTypeDate = 3, msoPropertyTypeString = 4, msoPropertyTypeFloat = 5 }

    public class DocumentProperties : IEnumerable
    {
        private readonly List<DocumentProperty> items = new List<DocumentProperty>();
        public int Count => items.Count;

        public DocumentProperty this[object Index] => Index is string name
            ? items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("Value does not fall within the expected range.")
            : Index is Enum builtIn ? this[BuiltInName(builtIn)] : items[Convert.ToInt32(Index) - 1];

        /// <summary>
        /// LinkSource is ignored, so a linked property here only keeps the value it was given.
        /// Office ties such a property to the linked content.
        /// </summary>
        public DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null)
        {
            if (items.Any(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase))) throw new COMException("A property with this name already exists.");
            var p = new DocumentProperty(this, Name) { Type = Type is MsoDocProperties t ? t : MsoDocProperties.msoPropertyTypeString, Value = Value, LinkToContent = LinkToContent };
            items.Add(p);
            return p;
        }

        internal void Remove(DocumentProperty p) => items.Remove(p);
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();

        private static string BuiltInName(Enum id)
        {
            // Only title, author, last author and creation date are mapped; every other built-in
            // id reads the property named Last Save Time. In Office, each id names its own
            // property, and built-in properties exist without being added.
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

    public class DocumentProperty
    {
        private readonly DocumentProperties owner;
        internal DocumentProperty(DocumentProperties owner, string name) { this.owner = owner; Name = name; }
        public string Name { get; }
        public dynamic Value { get; set; }
        public MsoDocProperties Type { get; set; }
        public bool LinkToContent { get; set; }
        public string LinkSource { get; set; }
        public void Delete() => owner.Remove(this);
    }
}
