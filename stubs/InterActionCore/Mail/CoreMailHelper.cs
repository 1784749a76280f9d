// Stands in for the core's mail helper (ZalsaRen.InterAction.API.Core.CoreMailHelper, IServerAPIMail): mail
// settings from the SMTP and e-mail application defaults, and sending through System.Net.Mail. Signing in
// to a Windows account to send (impersonation) is a Windows service that is not rebuilt: the call runs as
// the process's own account.
using System.Collections.Generic;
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
            public IList<string> ToEmailAddresses { get; set; }
            public bool IsLogonEnabled { get; set; }
            public string AuthDomainName { get; set; }
            public string AuthUserName { get; set; }
            public string AuthPassword { get; set; }
        }

        public class MailSettingsFactory
        {
            private readonly CoreRequest m_Request;

            public MailSettingsFactory(CoreRequest request)
            {
                m_Request = request;
            }

            /// <summary>SMTP login names of the form DOMAIN\user give the domain.</summary>
            public MailSettings GetMailSettings()
            {
                ApplicationDefaultDirector defaults = m_Request.Directors.ApplicationDefaultDirector;
                string login = defaults.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.SMTPLogin) ?? string.Empty;
                string[] domainAndUser = login.Split(new[] { '\\' }, 2);
                return new MailSettings
                {
                    SmtpServer = defaults.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.AppServerSMTPName),
                    SmtpPort = int.Parse(defaults.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.AppServerSMTPPortNumber)),
                    FromEmailAddress = defaults.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.APIFromEmailAddress),
                    FromDisplayName = defaults.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.APIFromDisplayName),
                    ToEmailAddresses = (defaults.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.APIToEmailAddress) ?? string.Empty)
                        .Split(new[] { ';', ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToList(),
                    IsLogonEnabled = bool.TrueString.Equals(defaults.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.SMTPAuthentication), System.StringComparison.OrdinalIgnoreCase),
                    AuthDomainName = domainAndUser.Length > 1 ? domainAndUser[0] : string.Empty,
                    AuthUserName = domainAndUser[domainAndUser.Length - 1],
                    AuthPassword = defaults.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.SMTPPassword)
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
