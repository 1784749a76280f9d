namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// List constraint item values.
    /// </summary>
    public class ListConstraintItem
        : DomainObject
    {

        /// <summary>
        /// Id of an additional field list constraint item within a Field Definition.
        /// This will be null when returned from a data system.
        /// </summary>
        public Interface.Foundation.Common.DomainId FieldDefinitionId
        {
            get
            {

                return (m_fieldDefinitionId);
            }
            set
            {

                // SetValue receives the name for change reporting, and the name matches the
                // property.
                SetValue(nameof(FieldDefinitionId), ref m_fieldDefinitionId, value);
            }
        }


        /// <summary>
        /// Name.
        /// </summary>
        public string Name
        {
            get
            {

                return (m_name);
            }
            set
            {

                // Name is what text matching in list field values compares against, exactly and
                // case-sensitively.
                SetValue(nameof(Name), ref m_name, value);
            }
        }


        /// <summary>
        /// External system name.
        /// </summary>
        public string ExternalSystemName
        {
            get
            {

                return (m_externalSystemName);
            }
            set
            {

                SetValue(nameof(ExternalSystemName), ref m_externalSystemName, value);
            }
        }


        /// <summary>
        /// Is this item active.
        /// </summary>
        public bool IsActive
        {
            get
            {

                // Inactive items are not filtered out by the list field lookups here.
                return (m_isActive);
            }
            set
            {

                SetValue(nameof(IsActive), ref m_isActive, value);
            }
        }


        /// <summary>
        /// Is this item searchable.
        /// </summary>
        public bool IsSearchable
        {
            get
            {

                return (m_isSearchable);
            }
            set
            {

                SetValue(nameof(IsSearchable), ref m_isSearchable, value);
            }
        }


        private Interface.Foundation.Common.DomainId m_fieldDefinitionId;

        private string m_name;

        private string m_externalSystemName;

        private bool m_isActive;

        private bool m_isSearchable;
    }
}
