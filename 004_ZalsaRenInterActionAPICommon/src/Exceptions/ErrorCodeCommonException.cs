using System;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.Common.Exceptions
{
    /// <summary>
    /// Exception thrown to provide more meaningful information to the client than would
    /// be returned from some of the lower level APIs.
    /// </summary>
    public class ErrorCodeCommonException : InterActionCommonException, IHasSimpleErrorText
    {
        /// <summary>
        /// Holds the code given to the constructor. The message text is looked up from
        /// ErrorCode.GetMeaning once, at construction, and passed to the base class.
        /// </summary>
        private int m_errorCode;
        /// <summary>
        /// Initializes a new instance of the ErrorCodeCommonException class.
        /// </summary>
        /// <param name="errorCode"></param>
        public ErrorCodeCommonException(int errorCode)
            : base(string.Format(ZalsaRen.InterAction.API.Common.ErrorCode.GetMeaning(errorCode)))
        {
            m_errorCode = errorCode;
        }

        /// <summary>
        /// Initializes a new instance of the ErrorCodeCommonException class.
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="innerException">The exception caught from a lower level that led to this error.</param>
        public ErrorCodeCommonException(int errorCode, Exception innerException)
            : base(string.Format(ZalsaRen.InterAction.API.Common.ErrorCode.GetMeaning(errorCode)), innerException)
        {
            m_errorCode = errorCode;
        }

        /// <summary>
        /// Return the error code enumeration value.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                // Returns the raw code, not the looked-up text, so callers can branch on it
                // without parsing the message.
                return m_errorCode;
            }
        }
    }
}
