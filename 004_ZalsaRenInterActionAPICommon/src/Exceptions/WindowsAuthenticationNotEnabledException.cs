using System;

namespace ZalsaRen.InterAction.API.Common.Exceptions
{
    /// <summary>
    /// Exception that will be thrown when a client application attempts to call an API
    /// method that requires Windows authentication to determine the calling user.
    /// </summary>
    public class WindowsAuthenticationNotEnabledException : InterActionCommonException, IHasSimpleErrorText
    {
        /// <summary>
        /// gets the error code.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                // Always the same code, because the class has no constructor that takes one.
                return ZalsaRen.InterAction.API.Common.ErrorCode.WindowsAuthenticationDisabledInClientApplication;
            }
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public override string Message
        {
            get
            {
                // Looked up on every read, which replaces any message the base class would
                // otherwise give.
                return ZalsaRen.InterAction.API.Common.ErrorCode.GetMeaning(this.ErrorCode);
            }
        }
    }
}
