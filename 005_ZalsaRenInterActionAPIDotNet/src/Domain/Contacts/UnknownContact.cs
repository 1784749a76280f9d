/*
 * Models a contact whose kind is not known, with the same person-style name and job fields as
 * Person. Each value is stored through the inherited SetValue under its property name. Unlike
 * Person, it declares no LastName, AssociatedCompany, ProxyUser or former-employment field.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    public class UnknownContact : Contact
    {
        private string m_firstName;
        private string m_middleName;
        private string m_jobTitle;
        private string m_assistantName;
        private string m_department;
        private string m_suffix;
        private string m_title;
        private string m_goesBy;

        /// <summary>
        /// Explicit parameterless constructor that only calls the Contact base constructor and adds
        /// no setup of its own.
        /// </summary>
        public UnknownContact():base()
        {
        }

        /// <summary>
        /// The property names passed to SetValue here match those used in Person, so one name
        /// refers to the same field on both types.
        /// </summary>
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
    }
}
