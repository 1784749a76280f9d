namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Implements the base service server fault class
    /// </summary>
    [DataContract]
    public class BaseServiceServerFault
    {

        /// <summary>
        /// Gets or sets the error message
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the error code
        /// </summary>
        [DataMember]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the request id
        /// </summary>
        [DataMember]
        public string RequestId { get; set; }

        /// <summary>
        /// Gets or sets the exception class
        /// </summary>
        public Exception ExceptionHandled { get; set; }

    }
}
