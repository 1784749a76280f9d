/*
 * An additional field tied to one contact by its DomainId. ContactId is stored through SetValue,
 * like the inherited Definition.
 */
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields
{
    public class ContactAdditionalField : AdditionalField
    {
        private DomainId m_contactId;

        public DomainId ContactId
        {
            get
            {
                return m_contactId;
            }
            set
            {
                SetValue("ContactId", ref m_contactId, value);
            }
        }
    }
}
