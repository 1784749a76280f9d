using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Request transport object for executing a specified method on the IA AppServer
    /// </summary>
    [DataContract(Name = "ExecuteIAAppServerMethodRequest", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class ExecuteIAAppServerMethodRequest : TransportDataObject
    {
        #region Attributes

        /// <summary>
        /// Backing fields behind plain get and set properties.
        /// </summary>
        private string m_methodName;

        /// <summary>
        /// Starts as an empty list so Add calls work straight away, but the setter or a
        /// deserialized null can still replace it with null.
        /// </summary>
        private List<IAAppServerMethodParameter> m_parameters = new List<IAAppServerMethodParameter>();

        #endregion Attributes

        #region Properties

        /// <summary>
        /// The method name
        /// </summary>
        [DataMember(Order = 1)]
        public string MethodName
        {
            get { return m_methodName; }
            set { m_methodName = value; }
        }

        /// <summary>
        /// Method parameter information
        /// </summary>
        [DataMember(Order = 1)]
        public List<IAAppServerMethodParameter> Parameters
        {
            // Returns the list itself, not a copy, so changes made by callers change this request.
            get { return m_parameters; }
            set { m_parameters = value; }
        }

        #endregion Properties
    }
}
