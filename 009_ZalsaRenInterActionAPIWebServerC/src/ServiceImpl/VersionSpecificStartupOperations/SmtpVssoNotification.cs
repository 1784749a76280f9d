/*
 * Sends a plain-text, high-priority notification mail whose body is supplied by the caller and
 * whose subject is fixed. Sender, recipients, SMTP server and port, and the optional logon account
 * all come from the mail settings held in a public property, which can be replaced after
 * construction and is read again on every SendMail call. When logon is enabled, the send is
 * wrapped in a delegate and handed to CoreMailHelper.ImpersonateUser with the configured domain,
 * user name and password. Otherwise CoreMailHelper.SendMailWithDetails is called directly.
 */
using System.Net.Mail;
using Interface.Foundation.Data.Configuration;
using ZalsaRen.InterAction.API.Core;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.VersionSpecificStartupOperations
{
    /// <summary>
    ///     Implements the VSSO Notification interface using SMTP.
    /// </summary>
    /// <seealso cref="ZalsaRen.InterAction.API.Core.IServerAPIMail" />
    internal class SmtpVssoNotification : IServerAPIMail
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SmtpVssoNotification" /> class.
        /// </summary>
        /// <param name="mailSettings">The mail settings.</param>
        internal SmtpVssoNotification(CoreMailHelper.MailSettings mailSettings)
        {
            // The settings object is stored as given, and nothing is read from it until SendMail
            // runs.
            MailSettings = mailSettings;
        }

        /// <summary>
        ///     Gets or sets the mail settings.
        /// </summary>
        /// <value>
        ///     The mail settings.
        /// </value>
        public CoreMailHelper.MailSettings MailSettings { get; set; }

        /// <summary>
        ///     Sends the mail.
        /// </summary>
        /// <param name="vssoMessage">The VSSO message.</param>
        internal void SendMail(string vssoMessage)
        {
            var mailMessage = new MailMessage();
            // A sender is attached only when an address is configured, so an empty or null address
            // leaves From unset rather than building an invalid MailAddress.
            if (!string.IsNullOrEmpty(MailSettings.FromEmailAddress))
            {
                mailMessage.From =
                    new MailAddress(MailSettings.FromEmailAddress, MailSettings.FromDisplayName);
            }

            // Each configured recipient becomes a To address; the MailAddress constructor throws
            // FormatException on a malformed entry, so one bad address stops the send.
            foreach (var id in MailSettings.ToEmailAddresses)
            {
                mailMessage.To.Add(new MailAddress(id));
            }

            mailMessage.Subject = VssoSubject;
            // Every message is marked high priority, whatever its content.
            mailMessage.Priority = MailPriority.High;

            var settings = new DatabaseSettings();
            var tempString = $"{settings.ServerName}.{settings.DatabaseName}";

            mailMessage.Body = vssoMessage;
            // The body goes out as plain text, so any markup in the message is shown literally.
            mailMessage.IsBodyHtml = false;
            // The client uses the configured host and port for every send; no credentials are set
            // on it here.
            var smtpClient = new SmtpClient(MailSettings.SmtpServer, MailSettings.SmtpPort);
            // With logon enabled, the same send call runs inside CoreMailHelper.ImpersonateUser,
            // which receives the configured account details.
            if (MailSettings.IsLogonEnabled)
            {
                var techActAsUser = new CoreMailHelper.CallToImpersonate(() =>
                    CoreMailHelper.SendMailWithDetails(mailMessage, smtpClient));
                CoreMailHelper.ImpersonateUser(techActAsUser, MailSettings.AuthDomainName,
                    MailSettings.AuthUserName, MailSettings.AuthPassword);
            }
            else
            {
                // Without logon, the mail goes out under the process's current identity.
                CoreMailHelper.SendMailWithDetails(mailMessage, smtpClient);
            }
        }

        /// <summary>
        /// One subject line shared by every notification this class sends.
        /// </summary>
        private static readonly string VssoSubject = $"Server API Version Specific Startup Operation Message";
    }
}
