using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Logging settings for one application, as held on the server. The setter values are not
    /// checked here, so the IP mask and expiry are stored exactly as given.
    /// </summary>
    public class LogConfiguration : IBasicObject
    {
        /// <summary>
        /// Gets/Sets the application id
        /// </summary>
        public DomainId ApplicationId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the machine IP mask
        /// </summary>
        public string MachineIPMask
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the log level
        /// </summary>
        public LogLevel Priority
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the expiration date and time
        /// </summary>
        public GlobalDateTime ExpirationDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets whether this configuration is editable
        /// </summary>
        public bool IsEditable
        {
            get;
            set;
        }

        #region IBasicObject implementation
        /// <summary>
        /// Required by IBasicObject; it is separate from ApplicationId.
        /// </summary>
        public DomainId Id
        {
            get;
            set;
        }
        #endregion IBasicObject implementation
    }
}
