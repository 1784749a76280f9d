/*
 * Models a person contact: name parts, job details, assistant, department and former employment,
 * each stored through the inherited SetValue under its property name. It also links the person to
 * a Company and to a proxy Person. Setting AssociatedCompany copies that company's CompanyName
 * onto the person before the link is stored.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    public class Person : Contact
    {
        /// <summary>
        /// Internal rather than private, so other code in this assembly can assign the company
        /// directly, skipping the setter and its CompanyName copy.
        /// </summary>
        internal Company m_associatedCompany;

        private string m_firstName;
        private string m_middleName;
        private string m_lastName;
        private string m_jobTitle;
        private string m_assistantName;
        private string m_department;
        private string m_suffix;
        private string m_title;
        private string m_goesBy;
        private string m_formerEmploymentDetails;

        /// <summary>
        /// Another Person linked to this one; only this assembly can assign it.
        /// </summary>
        public Person ProxyUser { get; internal set; }

        public string FirstName
        {
            get
            {
                return m_firstName;
            }
            set
            {
                SetValue("FirstName", ref m_firstName, value);
            }
        }
        public string LastName
        {
            get
            {
                return m_lastName;
            }
            set
            {
                SetValue("LastName", ref m_lastName, value);
            }
        }
        public string JobTitle
        {
            get
            {
                return m_jobTitle;
            }
            set
            {
                SetValue("JobTitle", ref m_jobTitle, value);
            }
        }
        public string AssistantName
        {
            get
            {
                return m_assistantName;
            }
            set
            {
                SetValue("AssistantName", ref m_assistantName, value);
            }
        }
        public string Department
        {
            get
            {
                return m_department;
            }
            set
            {
                SetValue("Department", ref m_department, value);
            }
        }
        public string MiddleName
        {
            get
            {
                return m_middleName;
            }
            set
            {
                SetValue("MiddleName", ref m_middleName, value);
            }
        }
        public string Suffix
        {
            get
            {
                return m_suffix;
            }
            set
            {
                SetValue("Suffix", ref m_suffix, value);
            }
        }
        public string Title
        {
            get
            {
                return m_title;
            }
            set
            {
                SetValue("Title", ref m_title, value);
            }
        }
        public string GoesBy
        {
            get
            {
                return m_goesBy;
            }
            set
            {
                SetValue("GoesBy", ref m_goesBy, value);
            }
        }
        public Company AssociatedCompany
        {
            get
            {
                return m_associatedCompany;
            }
            set
            {
                // The field is cleared first, so SetValue receives null as the previous value
                // rather than the old company. Assigning a company whose CompanyName is "North
                // Ltd" sets this person's CompanyName to "North Ltd". Assigning null only clears
                // the link and leaves CompanyName as it was.
                m_associatedCompany = null;
                if (value != null)
                {
                    CompanyName = value.CompanyName;
                }
                SetValue("AssociatedCompany", ref m_associatedCompany, value);
            }
        }
        /// <summary>
        /// UnknownContact has no counterpart to this field.
        /// </summary>
        public string FormerEmploymentDetails
        {
            get
            {
                return m_formerEmploymentDetails;
            }
            set
            {
                SetValue("FormerEmploymentDetails", ref m_formerEmploymentDetails, value);
            }
        }
    }
}
