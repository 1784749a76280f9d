using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Wrapper object that encapsulates the value of an app server method parameter;
    /// </summary>
    [DataContract(Name = "IAAppServerMethodParameter", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class IAAppServerMethodParameter : Objects.TransportDataObject
    {
        #region attributes

        /// <summary>
        /// Name and value are both carried as strings, whatever type the app server method expects.
        /// </summary>
        private string m_name;

        private string m_value;

        #endregion attributes

        #region properties

        /// <summary>
        /// Name of the parameter
        /// </summary>
        [DataMember(Order = 1)]
        public string Name
        {
            // Plain pass-through accessors with no validation, so null or empty names are
            // accepted.
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Value of the parameter
        /// </summary>
        [DataMember(Order = 1)]
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }


        #endregion properties
    }
}
