using System;
using System.Linq;
using System.ServiceModel;

namespace ZalsaRen.InterAction.API.Common.Exceptions
{
    /// <summary>
    /// Provide a FaultException which includes RequestId.
    /// </summary>
    public class IaFaultException : FaultException
    {
        /// <summary>
        /// Initializes a new instance of IaFaultException class 
        /// with the specified arguments
        /// </summary>
        /// <param name="reason">The structured reason the method encountered the fault.</param>
        /// <param name="code">The structured fault code which represents the fault that occurred.</param>
        /// <param name="methodName">The name of the method that threw the exception.</param>
        /// <param name="requestId">The RequestId returned from RequestTracingManager.GetLogEntryDetail on the client.</param>
        public IaFaultException(FaultReason reason, FaultCode code, string methodName, string requestId)
            : base(reason, code, methodName)
        {
            // The private setter means RequestId is fixed once either constructor has run.
            RequestId = requestId;
        }

        /// <summary>
        ///  Initializes a new instance of IaFaultException class
        ///  with the specified arguments
        /// </summary>
        /// <param name="reason">The structured reason the method encountered the fault.</param>
        /// <param name="requestId">The RequestId returned from RequestTracingManager.GetLogEntryDetail on the client.</param>
        public IaFaultException(FaultReason reason, string requestId)
            : base(reason)
        {
            // This overload passes no fault code or action, so those take the FaultException
            // defaults.
            RequestId = requestId;
        }

        /// <summary>
        /// Gets the RequestId that is logged on the server.  This
        /// identifier can be used to help support staff to locate
        /// log entries relevant to the request that caused this
        /// exception.
        /// </summary>
        public string RequestId { get; private set; }

        /// <summary>
        /// Convert to string and add ReqeustId if it is not null or empty.
        /// </summary>
        /// <returns>The result of the conversion.</returns>
        public override string ToString()
        {
            string result;

            // A null or an empty RequestId both fall back to the plain base text, so an empty
            // "[Request ID = ]" suffix is never written.
            if (!string.IsNullOrEmpty(RequestId))
            {
                // For example, RequestId "abc" gives "<base text> [Request ID = abc]", which
                // support staff can search for in the server log.
                result = string.Format("{0} [Request ID = {1}]", base.ToString(), RequestId);
            }
            else
            {
                result = base.ToString();
            }

            return result;
        }
    }
}
