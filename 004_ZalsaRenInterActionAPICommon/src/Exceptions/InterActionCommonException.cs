/*
 * Defines an ApplicationException subtype whose three constructors only forward to the matching
 * base constructors.
 */
using System;

namespace ZalsaRen.InterAction.API.Common.Exceptions
{
    public class InterActionCommonException : ApplicationException
    {
        public InterActionCommonException()
        {
        }

        public InterActionCommonException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the caught exception as InnerException, so wrapping a failure preserves its
        /// original cause.
        /// </summary>
        public InterActionCommonException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
