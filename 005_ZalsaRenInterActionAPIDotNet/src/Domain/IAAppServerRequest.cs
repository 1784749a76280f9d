using System.Collections.Generic;


namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// This class represents a parameter for an IAAppServer method
    /// </summary>
    public class IAAppServerParameter
    {
        #region Private vars
        private string m_name;
        private string m_value;
        #endregion

        /// <summary>
        /// This constructor sets the name and value for the parameter
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public IAAppServerParameter( string name, string value)
        {
            m_name = name;
            m_value = value;
        }


        /// <summary>
        /// This property is used to store and retrieve the name of the parameter
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// This property is used to store and retrieve the parameter value.  The
        /// passed in value must be convertible to a string.
        /// </summary>
        public string Value
        {
            // Stored as given, with no conversion or check. Null is accepted.
            get { return m_value; }
            set { m_value = value; }
        }
    }

    /// <summary>
    /// This class represents a request to an IAAppServer method.  It can be used
    /// to provide any parameters needed to call the method as well as to retrieve
    /// any results from the method.
    /// </summary>
    public class IAAppServerRequest
    {
        #region Private vars
        private string m_methodName;

        //Note: Dictionary instead of List because we need to be able to delete
        //parameters just like how Headers are handled
        private Dictionary<string, IAAppServerParameter> m_parameters = new Dictionary<string, IAAppServerParameter>();
        #endregion

        /// <summary>
        /// This it the default constructor
        /// </summary>
        public IAAppServerRequest(){}


        /// <summary>
        /// This constructor sets the method name to be the indicated method
        /// </summary>
        /// <param name="methodName"></param>
        public IAAppServerRequest( string methodName)
        {
            m_methodName = methodName;
        }


        /// <summary>
        /// This property is used to store and retrieve the name of the server method
        /// </summary>
        public string MethodName
        {
            get { return m_methodName; }
            set { m_methodName = value; }
        }


        /// <summary>
        /// This property is used to store and retrieve the parameter list for the method.
        /// </summary>
        public Dictionary<string, IAAppServerParameter> Parameters
        {
            // Returns the live dictionary, so callers can change it directly. The setter allows
            // null, and a null dictionary makes SetParameter and DeleteAllParameters throw.
            get { return m_parameters; }
            set { m_parameters = value; }
        }


        /// <summary>
        /// This method provides a simple way to set a given parameter value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void SetParameter( string name, string value)
        {
            // The indexer overwrites any parameter with the same name instead of throwing as Add
            // would. A null name throws.
            m_parameters[ name] = new IAAppServerParameter( name, value);
        }


        /// <summary>
        /// This method deletes all the existing parameters
        /// </summary>
        public void DeleteAllParameters()
        {
            m_parameters.Clear();
        }
    }
}
