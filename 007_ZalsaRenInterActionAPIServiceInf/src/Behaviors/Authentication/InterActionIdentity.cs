namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    using ZalsaRen.InterAction.API.Common.Enumeration;

    /// <summary> <see cref="System.Security.Principal.WindowsIdentity"/></summary>
    [System.Diagnostics.DebuggerStepThrough]
    public class InterActionIdentity
    {
        /// <summary> Gets or sets name </summary>
        public string Name
        {
            get;
            internal set;
        }

        /// <summary> Gets or sets a value indicating authentication type </summary>
        public AuthenticationType Authentication
        {
            get;
            internal set;
        }

        /// <summary> Gets or sets session token </summary>
        public string SessionToken
        {
            get;
            internal set;
        }

        /// <summary> Gets or sets a value indicating whether user is anonymous or not. If no HMAC sent in request, user is considered as anonymous. </summary>
        public bool IsAnonymous
        {
            get;
            set;
        }

        /// <summary> Initializes a new instance of the <see cref="InterActionIdentity"/> class </summary>
        /// <param name="userName">
        /// The user name.
        /// </param>
        /// <param name="authType">
        /// The authentication typed used.
        /// </param>
        public InterActionIdentity(string userName, AuthenticationType authType)
        {
            this.Name = userName;
            this.Authentication = authType;
            this.IsAnonymous = false;
        }
    }
}
