using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.Common.Exceptions
{
    /// <summary>
    /// Exception code that accepts values to use in a client error message.
    /// Exception thrown to provide more meaningful information to the client than would
    /// be returned from some of the lower level APIs.
    /// </summary>
    public class ErrorCodeWithParametersCommonException : InterActionCommonException, IHasErrorTextWithParameters
    {
        /// <summary>
        /// Code and parameters are both kept so Message can be rebuilt from them on every read.
        /// </summary>
        private int m_errorCode;
        private object[] m_errorParameters;

        /// <summary>
        /// Initializes a new instance of the ErrorCodeWithParameterCommonException class.
        /// </summary>
        /// <param name="errorCode"> The API error code.</param>
        /// <param name="parameters">Parameters to use when populatine the text of the error message.</param>
        public ErrorCodeWithParametersCommonException(int errorCode, params object[] parameters)
            : base(String.Format(ZalsaRen.InterAction.API.Common.ErrorCode.GetMeaning(errorCode), parameters))
        {
            m_errorCode = errorCode;
            // ToArray makes a new array, so later edits to the caller's params array do not change
            // Parameters or Message.
            m_errorParameters = parameters.ToArray();
        }

        /// <summary>
        /// Initializes a new instance of the ErrorCodeWithParameterCommonException class.
        /// </summary>
        /// <param name="errorCode">The API error code.</param>
        /// <param name="parameters">Parameters to use when populatine the text of the error message.</param>
        /// <param name="innerException">The exception to use inside this exception.</param>
        public ErrorCodeWithParametersCommonException(int errorCode, IList<object> parameters, Exception innerException)
            : base(String.Format(ZalsaRen.InterAction.API.Common.ErrorCode.GetMeaning(errorCode), parameters.ToArray()), innerException)
        {
            m_errorCode = errorCode;
            // Same copy for the list overload. The list is enumerated twice, once for the base
            // message and once here.
            m_errorParameters = parameters.ToArray();
        }

        /// <summary>
        /// Get the API error code.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return m_errorCode;
            }
        }

        /// <summary>
        /// Get the parameters used to contruct the error message.
        /// </summary>
        public object[] Parameters
        {
            get
            {
                // Returns the stored array itself, so a caller that edits its elements changes
                // what Message formats afterwards.
                return m_errorParameters;
            }
        }

        /// <summary>
        /// Message of error,
        /// </summary>
        public override string Message
        {
            get
            {
                // Rebuilt on each read instead of returning the text given to the base
                // constructor. A meaning with more placeholders than parameters throws
                // FormatException here, as it already did in the constructor.
                return String.Format(ZalsaRen.InterAction.API.Common.ErrorCode.GetMeaning(ErrorCode), Parameters);
            }
        }
    }
}
