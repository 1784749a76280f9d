// Stands in for the core's mail helper (ZalsaRen.InterAction.API.Core.CoreMailHelper, IServerAPIMail):
// mail settings from the SMTP application defaults, sending through System.Net.Mail. Impersonating a
// Windows account is not possible here; the call runs under the process account.
using System;
using System.Linq;
using System.Net.Mail;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Directors;

namespace ZalsaRen.InterAction.API.Core
{
    public interface IServerAPIMail
    {
        CoreMailHelper.MailSettings MailSettings { get; set; }
    }

    public static class CoreMailHelper
    {
        public delegate void CallToImpersonate();

        public class MailSettings
        {
            public string SmtpServer { get; set; }
            public int SmtpPort { get; set; }
            public string FromEmailAddress { get; set; }
            public string FromDisplayName { get; set; }
            public string[] ToEmailAddresses { get; set; }
            public bool IsLogonEnabled { get; set; }
            public string AuthDomainName { get; set; }
            public string AuthUserName { get; set; }
            public string AuthPassword { get; set; }
        }

        public class MailSettingsFactory
        {
            private readonly ApplicationDefaultDirector m_Defaults;

            public MailSettingsFactory(CoreRequest request)
            {
                m_Defaults = request.Directors.ApplicationDefaultDirector;
            }

            private string Value(Interface.Foundation.Common.DomainId id)
            {
                return m_Defaults.GetApplicationDefault(id)?.Value;
            }

            public MailSettings GetMailSettings()
            {
                bool useDefault = string.Equals(Value(InterActionConstants.ApplicationDefaultId.APIUseDefaultEmail), bool.TrueString, StringComparison.OrdinalIgnoreCase);
                string login = Value(InterActionConstants.ApplicationDefaultId.SMTPLogin) ?? string.Empty;
                int slash = login.IndexOf('\\');
                int port;
                return new MailSettings
                {
                    SmtpServer = Value(InterActionConstants.ApplicationDefaultId.AppServerSMTPName),
                    SmtpPort = int.TryParse(Value(InterActionConstants.ApplicationDefaultId.AppServerSMTPPortNumber), out port) ? port : 25,
                    FromEmailAddress = Value(useDefault ? InterActionConstants.ApplicationDefaultId.AppServerFromSysAdminEmail : InterActionConstants.ApplicationDefaultId.APIFromEmailAddress),
                    FromDisplayName = Value(InterActionConstants.ApplicationDefaultId.APIFromDisplayName),
                    ToEmailAddresses = (Value(useDefault ? InterActionConstants.ApplicationDefaultId.AppServerToSysAdminEmail : InterActionConstants.ApplicationDefaultId.APIToEmailAddress) ?? string.Empty)
                        .Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToArray(),
                    IsLogonEnabled = string.Equals(Value(InterActionConstants.ApplicationDefaultId.SMTPAuthentication), bool.TrueString, StringComparison.OrdinalIgnoreCase),
                    AuthDomainName = slash > 0 ? login.Substring(0, slash) : string.Empty,
                    AuthUserName = slash > 0 ? login.Substring(slash + 1) : login,
                    AuthPassword = Value(InterActionConstants.ApplicationDefaultId.SMTPPassword)
                };
            }
        }

        public static void ImpersonateUser(CallToImpersonate call, string domainName, string userName, string password)
        {
            call();
        }

        public static void SendMailWithDetails(MailMessage message, SmtpClient client)
        {
            client.Send(message);
        }
    }
}
