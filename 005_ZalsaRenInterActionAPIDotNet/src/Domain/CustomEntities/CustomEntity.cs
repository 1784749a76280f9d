/*
 * Holds one custom entity instance: its definition, its fields keyed by field identifier, and
 * modification info. SetField inserts or replaces a field under its definition's FieldIdentifier,
 * and GetField reads it back or returns null.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities
{
    public class CustomEntity : DomainObject
    {
        public enum CustomEntitySubObject
        {
            Project,
            Contact
        }

        public CustomEntity()
        {
            Fields = new Dictionary<string, CustomEntityField>();
            FieldList = new List<CustomEntityField>();
        }

        public CustomEntity(CustomEntityDefinition definition)
            : this()
        {
            Definition = definition;
        }

        /// <summary>
        /// A missing identifier gives null; a null identifier makes the dictionary lookup throw
        /// ArgumentNullException.
        /// </summary>
        public CustomEntityField GetField(String fieldIdentifier)
        {
            if (Fields.ContainsKey(fieldIdentifier))
                return Fields[fieldIdentifier];
            return null;
        }

        public void SetField(CustomEntityField field)
        {
            // A field whose identifier matches an existing one replaces it, so each identifier
            // holds at most one field.
            if (String.IsNullOrEmpty(field.Definition.FieldIdentifier))
                throw new ArgumentException("CustomEntityField.Definition.FieldIdentifier not set");
            if (Fields.ContainsKey(field.Definition.FieldIdentifier))
                Fields[field.Definition.FieldIdentifier] = field;
            else
                Fields.Add(field.Definition.FieldIdentifier, field);
        }

        public CustomEntityDefinition Definition { get; set; }

        /// <summary>
        /// FieldList is kept apart from Fields, and SetField does not update it.
        /// </summary>
        internal IList<CustomEntityField> FieldList { get; set; }

        public Dictionary<string, CustomEntityField> Fields { get; set; }

        /// <summary>
        /// Neither constructor sets this, so it stays null until assigned.
        /// </summary>
        public Dictionary<CustomEntitySubObject, List<DomainObject>> CustomEntitySubObjects { get; set; }

        public ModificationInfo Created { get { return GetCreatedInfo(); } internal set { SetCreatedInfo(value); } }

        public ModificationInfo LastModified { get { return GetLastModifiedInfo(); } internal set { SetLastModifiedInfo(value); } }
    }
}
