/*
 * Declares exceptions rooted in ApplicationException; the base requires both a message and an
 * inner exception, so subclasses must pass one, even if null.
 */
using System;

namespace ZalsaRen.InterAction.API.DotNet.Exceptions
{
    public class CoreAPIException : System.ApplicationException
    {
        public CoreAPIException(string message, Exception innerException)
            : base(message, innerException)
        { 
        }
    }

    public class VersionNotSupportedException : CoreAPIException
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null inner exception.
        /// </summary>
        public VersionNotSupportedException(string strMessage) : this(strMessage, null) { }
        public VersionNotSupportedException(string strMessage, Exception innerException) : base(strMessage, innerException)
        { }
    }
}
