using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Warnings
{
    /// <summary>
    /// Data changed management warnings and related resulting 
    /// contact submitted to cause to run. 
    /// </summary>
    public class DataChangeManagementWarning
    {
        internal DataChangeManagementWarning(Contact contact, string resultCode)
        {
            SubmittedContact = contact;
            // Enum.Parse is case-sensitive and throws ArgumentException when resultCode is not a
            // member name or a numeric string; a numeric string not defined in the enum is
            // accepted.
            WarningCode = (DataChangeManagementResultIndicator)System.Enum.Parse(typeof(DataChangeManagementResultIndicator), resultCode);
        }

        /// <summary>
        /// The <see cref="Contact"/> submitted to cause this warning.
        /// </summary>
        public Contact SubmittedContact { get; internal set; }

        /// <summary>
        /// An <see cref="DataChangeManagementResultIndicator"/> instance.
        /// </summary>
        public DataChangeManagementResultIndicator WarningCode { get; internal set; }

        /// <summary>
        /// The warning message.
        /// </summary>
        public string WarningMessage
        {
            get
            {
                string message = null;
                // Only the three warning indicators have messages; any other WarningCode returns
                // null.
                switch (WarningCode)
                {
                case DataChangeManagementResultIndicator.ApplyWarning:
                    message = Properties.Resources.DcmApplyWarning;
                    break;
                case DataChangeManagementResultIndicator.ReviewWarning:
                    message = Properties.Resources.DcmReviewWarning;
                    break;
                case DataChangeManagementResultIndicator.SubmitWarning:
                    message = Properties.Resources.DcmSubmitWarning;
                    break;
                }
                return message;
            }
        }
    }
}
