/*
 * Adds an also-known-as name to a Contact, stored through the inherited SetValue under
 * "CompanyAlsoKnownAs".
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    public class Company : Contact
    {
        private string m_companyAlsoKnownAs;

        public string CompanyAlsoKnownAs
        {
            get
            {
                return m_companyAlsoKnownAs;
            }
            set
            {
                SetValue("CompanyAlsoKnownAs", ref m_companyAlsoKnownAs, value);
            }
        }
    }
}
