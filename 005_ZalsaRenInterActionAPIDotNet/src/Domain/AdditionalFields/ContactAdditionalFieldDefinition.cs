/*
 * Extends the additional-field definition with contact-specific settings: which of persons and
 * companies may use it, a folder id, a category name and a user flag.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields
{
    public class ContactAdditionalFieldDefinition : AdditionalFieldDefinition
    {
        private PersonCompanyAllowedIndicator m_personCompanyAllowed;
        private DomainId m_folderId;
        /// <summary>
        /// These backing fields are written only through SetValue, keyed by the property names
        /// below.
        /// </summary>
        private string m_categoryName;

        public PersonCompanyAllowedIndicator PersonCompanyAllowed
        {
            get
            {
                return m_personCompanyAllowed;
            }
            set
            {
                SetValue("PersonCompanyAllowed", ref m_personCompanyAllowed, value);
            }
        }

        /// <summary>
        /// IsUser is a plain auto-property, so unlike the other three properties its assignments
        /// never pass through SetValue.
        /// </summary>
        public bool IsUser {get; set;}

        public DomainId FolderId
        {
            get
            {
                return m_folderId;
            }
            set
            {
                SetValue("FolderId", ref m_folderId, value);
            }
        }

        public string CategoryName
        {
            get
            {
                return m_categoryName;
            }
            set
            {
                SetValue("CategoryName", ref m_categoryName, value);
            }
        }
    }
}
