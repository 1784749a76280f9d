using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Exceptions
{
    /// <summary>
    /// Represents an error where the login was invalid.
    /// </summary>
    public class InvalidLoginException : DotNetAPIException
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidLoginException"/> class.
        /// </summary>
        public InvalidLoginException()
            : this("The login was invalid.")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidLoginException"/> class.
        /// </summary>
        /// <param name="errorText"></param>
        public InvalidLoginException(string errorText)
            : base(Common.ErrorCode.AuthenticateInvalidLogin, errorText)
        {
        }
        #endregion
    }
}
