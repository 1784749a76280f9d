using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <remarks>
    ///   Abstracts the project type around explicit project types. The ProjectType object
    ///   is merely a logical representation of a collection of project fields. 
    /// </remarks>
    internal class ProjectFieldDataAdapter
    {
        /// <summary>
        /// Gets the logical fields.
        /// </summary>
        public Dictionary<DomainId, ProjectField> Fields
        {
            get { return m_fields; }
        }

        private Dictionary<DomainId, ProjectField> m_fields = new Dictionary<DomainId, ProjectField>();

        /// <summary>
        /// Constructs an instance of this class from the result of a 
        /// db query for a specific project type.
        /// </summary>
        /// <param name="rawProject">A project type row from the db.</param>
        public ProjectFieldDataAdapter(RawProject rawProject, DomainId moduleId)
        {
            ModuleId = moduleId;

            // Fields are keyed by definition id. A duplicate definition id in the raw project
            // throws ArgumentException from Dictionary.Add.
            foreach (ProjectField item in rawProject.Fields)
            {
                Fields.Add(item.Definition.Id, item);

			    // Clears pending actions so that loaded data does not look like fresh edits.
			    item.ResetPendingAction();
				foreach (FieldValue value in item.Values)
				    value.ResetPendingAction();
            }
        }

        public DomainId ModuleId { get; set; }

        /// <summary>
        /// An unknown definition id never fails. A placeholder field is created and stored, so
        /// later calls with the same id return that same instance.
        /// </summary>
        public ProjectField GetField(DomainId fieldDefId)
        {
            if (Fields.ContainsKey(fieldDefId))
                return Fields[fieldDefId];

            // New field, add it.

            ProjectField fieldDef = new ProjectField();
            // The definition subtype follows the module set in the constructor. Its Id is set
            // right after creation.
            fieldDef.Definition = ProjectFieldDefinition.CreateByModuleId(ModuleId);
            fieldDef.Definition.Id = fieldDefId;

            Fields.Add(fieldDefId, fieldDef);
            return fieldDef;
        }

        /// <summary>
        /// Reads only the first value of a multi-value field. With no values it returns an empty
        /// string, never null.
        /// </summary>
        public string GetFieldValue(DomainId fieldDefId)
        {
            ProjectField fieldDef = GetField(fieldDefId);

            if (fieldDef.Values.Count > 0)
                return fieldDef.Values[0].GetValueAsString().GetNonNull();

            return string.Empty;
        }

        /// <summary>
        /// Overwrites the first value in place. A new value is created only when the field has
        /// none, so the value count never goes above one here.
        /// </summary>
        public void SetFieldValue(ProjectField fieldDef, string fieldValue)
        {
            if (fieldDef.Values.Count > 0)
            {
                fieldDef.Values[0].SetValue(fieldValue);
            }
            else
            {
                FieldValue newValue = new FieldValue(null);
                newValue.GenericValue = fieldValue;
                fieldDef.Values.Add(newValue);
            }
        }

        public void SetFieldValue(ProjectField fieldDef, DateTime dateTimeFieldValue)
        {
            SetFieldValue(fieldDef, dateTimeFieldValue.ToString(GlobalDate.FormatString));
        }

        /// <summary>
        /// A null date is stored as a null string, not as an empty one.
        /// </summary>
        public void SetFieldValue(ProjectField fieldDef, DateTime? dateTimeFieldValue)
        {
            string value = null;

            if (dateTimeFieldValue.HasValue)
                value = dateTimeFieldValue.Value.ToString(GlobalDate.FormatString);

            SetFieldValue(fieldDef, value);
        }
    }
}
