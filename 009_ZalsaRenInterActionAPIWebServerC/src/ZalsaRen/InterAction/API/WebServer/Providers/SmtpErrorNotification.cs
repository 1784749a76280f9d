using System;
using System.Configuration;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Security.Principal;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider.Interfaces;
using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common;
using Interface.Foundation.Data.Configuration;

namespace ZalsaRen.InterAction.API.WebServer.Providers
{
    /// <summary>
    ///     SMTP error notifications.
    /// </summary>
    internal class SmtpErrorNotification : IErrorNotify
    {
        /// <summary>
        ///     Method Invoker
        /// </summary>
        private delegate void CallToImpersonate();

        #region Private Members

        // Logon providers
        private enum LogonProvider : uint
        {
            /// <summary>
            ///     Default LogonProvider
            /// </summary>
            Default = 0x00000000,

            /// <summary>
            ///     ADVAPI32.DLL (Windows NT 3.5 logon provider)
            /// </summary>
            WinNT35 = 1,

            /// <summary>
            ///     ADVAPI32.DLL (Windows NT 4.0 logon provider)
            /// </summary>
            WinNT40 = 2,

            /// <summary>
            ///     msv1_0.dll (Windows 2000, XP logon provider)
            /// </summary>
            WinNT50 = 3
        }

        // Logon session types
        private enum LogonSessionType : uint
        {
            /// <summary>
            ///     Interactive Logon
            /// </summary>
            Interactive = 0x00000002,

            /// <summary>
            ///     Nerwork Logon
            /// </summary>
            Network = 0x00000003,

            /// <summary>
            ///     Batch Logon
            /// </summary>
            Batch = 0x00000004,

            /// <summary>
            ///     Service Logon
            /// </summary>
            Service = 0x00000005,

            /// <summary>
            ///     Network Cleartext Logon
            /// </summary>
            NetworkCleartext = 0x00000008,

            /// <summary>
            ///     New Credentials Logon
            /// </summary>
            NewCredentials = 0x00000009
        }

        private string m_FromEmailAddress;
        private string m_FromDisplayName;
        private string[] m_ToEmailAddresses;
        private bool m_IsLogonEnabled;
        private string m_SmtpServer;
        private int m_SmtpPortNumber;
        /// <summary>
        /// Set to an empty string when the configured user name holds no backslash, and left null
        /// when no user name is configured.
        /// </summary>
        private string m_AuthDomainName;
        private string m_AuthUserName;
        private string m_AuthPassword;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="SmtpErrorNotification" /> class.
        /// </summary>
        /// <param name="fromDisplayName">Email From Display Name</param>
        /// <param name="fromEmailAddress">Email From</param>
        /// <param name="toEmailAddresses">From TO Email Address</param>
        /// <param name="isLogonEnabled">isLogon enabled</param>
        /// <param name="smtpServer">SMTP server name</param>
        /// <param name="smtpPort">SMTP Port number</param>
        /// <param name="authUserName">Authenticated UserName</param>
        /// <param name="authPassword">Authenticated Password</param>
        internal SmtpErrorNotification(string fromDisplayName, string fromEmailAddress, string[] toEmailAddresses,
            bool isLogonEnabled, string smtpServer, int smtpPort, string authUserName, string authPassword)
        {
            // Recipients, sender and server are stored as given. Mail addresses are parsed only
            // when a message is built.
            this.m_FromDisplayName = fromDisplayName;
            this.m_FromEmailAddress = fromEmailAddress;
            this.m_ToEmailAddresses = toEmailAddresses;
            this.m_IsLogonEnabled = isLogonEnabled;
            this.m_SmtpServer = smtpServer;
            this.m_SmtpPortNumber = smtpPort;

            if (!string.IsNullOrEmpty(authUserName))
            {
                var userName = authUserName.Split(new[] { '\\' });
                this.m_AuthDomainName = string.Empty;
                this.m_AuthUserName = userName[userName.Length - 1];

                if (userName.Length > 1)
                {
                    this.m_AuthDomainName = userName[0];
                }
            }

            if (!string.IsNullOrEmpty(authPassword))
            {
                // The configured password arrives encrypted and is decrypted once here, then
                // reused for every send. When authPassword is null or empty, m_AuthPassword stays
                // null.
                this.m_AuthPassword = IAEncryption.Decrypt(authPassword);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Notify Error fault.
        /// </summary>
        /// <param name="exc">BaseServiceServerFault instance</param>
        public void NotifyAdminAboutError(BaseServiceServerFault exc)
        {
            // A server fault carries no serialized response, so responseText is null and that body
            // field renders empty.
            this.SendMail(exc.RequestId, exc.ErrorMessage, exc.ExceptionHandled.ToString(), null, exc.ErrorCode);
        }

        /// <summary>
        ///     Notify Error Code.
        /// </summary>
        /// <param name="baseResponse">BaseResponse instance</param>
        public void NotifyAdminAboutErrorCode(BaseResponse baseResponse)
        {
            // ExceptionHandled may be null on a response and is then written as an empty string.
            // The full response text goes into the body.
            this.SendMail(
                baseResponse.RequestID,
                baseResponse.ErrorText,
                baseResponse.ExceptionHandled != null ? baseResponse.ExceptionHandled.ToString() : string.Empty,
                baseResponse.ToString(),
                baseResponse.ErrorCode);
        }

        /// <summary>
        ///     Notify Admin about event.
        /// </summary>
        /// <param name="subject">event subject</param>
        /// <param name="message">event message</param>
        public void NotifyAdminAboutEvent(string subject, string message)
        {
            // Event mail uses the event body template and a fixed subject prefix.
            this.SendSimpleMail(subject,message);
        }
        #endregion

        #region Private Methods

        /// <summary>
        ///     Publish email message without log entries.
        /// </summary>
        /// <param name="subject">event subject</param>
        /// <param name="textMessage">Text Message</param>
        private void SendSimpleMail(string subject, string textMessage)
        {
            // Builds a plain-text event mail. This path does not read the current request or
            // session.
            MailMessage message = new MailMessage();
            // From is left unset when no sender address is configured, so the SMTP client's own
            // default sender applies.
            if (!string.IsNullOrEmpty(this.m_FromEmailAddress))
            {
                message.From = new MailAddress(this.m_FromEmailAddress, this.m_FromDisplayName);
            }

            // Every configured recipient is added. An address that MailAddress cannot parse throws
            // FormatException here, before any sending is attempted.
            foreach (var toEmailAddress in this.m_ToEmailAddresses)
            {
                message.To.Add(new MailAddress(toEmailAddress));
            }
            string showAccountInNotificationValue = ConfigurationSettings.AppSettings["ShowAccountInNotification"];
            bool isShowAccountInNotification = false;
            if (!string.IsNullOrEmpty(showAccountInNotificationValue))
            {
                bool.TryParse(showAccountInNotificationValue, out isShowAccountInNotification);
            }

            // The caller's subject follows a fixed prefix, so the trim and the 255-character cap
            // below apply to the combined text.
            string emailSubject = $"InterAction API Server Event - {subject}";
      
            emailSubject = emailSubject.Trim();
            // Caps the subject at 255 characters. A 300-character subject becomes its first 252
            // characters plus "...", which is 255. Trimming first means leading and trailing
            // whitespace does not count toward the cap.
            emailSubject = emailSubject.Length > 255 ? emailSubject.Substring(0, 252) + "..." : emailSubject;

            message.Subject = emailSubject;

            DatabaseSettings settings =  new DatabaseSettings();
            // Arguments fill BehaviorConstants.EventNotificationBody placeholders {0} to {10} in
            // this order: message, local time, machine, IPv4 address, assembly version, then the
            // database server, name, port, driver and schema owner.
            message.Body = string.Format(
                BehaviorConstants.EventNotificationBody,
                textMessage,
                DateTime.Now.ToString("o"),
                Environment.MachineName,
                new NonLoopbackIPAddress().PrimaryIPv4Address,
                typeof(SmtpErrorNotification).Assembly.GetName().Version,
                settings.ServerName,
                settings.DatabaseName,
                settings.Port,
                settings.DatabaseDriver,
                settings.SchemaOwner);
            // The body templates are sent as plain text, so any markup in messages or exception
            // text is not rendered.
            message.IsBodyHtml = false;

            SmtpClient client = new SmtpClient(this.m_SmtpServer, this.m_SmtpPortNumber);
            // When logon is enabled, the send is wrapped in Windows impersonation. Otherwise it
            // runs under the current process identity.
            if (this.m_IsLogonEnabled)
            {
                // Impersonate valid user
                CallToImpersonate impersonateInvoker =
                    new CallToImpersonate(() => { SendMailWithDetails(message, client); });

                // When LogonUser rejects the credentials, the delegate is never run, so no mail
                // goes out and nothing is logged or thrown. The only sign is a missing email.
                ImpersonateUser(impersonateInvoker, this.m_AuthDomainName, this.m_AuthUserName, this.m_AuthPassword);
            }
            else
            {
                SendMailWithDetails(message, client);
            }
        }

        /// <summary>
        ///     Publish email message.
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="errorMessage">error Message</param>
        /// <param name="exceptionTxt">ExceptionHandled</param>
        /// <param name="responseText">Service Response in xml</param>
        /// <param name="errorCode">ErrorCode</param>
        private void SendMail(string requestId, string errorMessage, string exceptionTxt, string responseText,
            int errorCode)
        {
            // Builds the error mail from request, session and database details. The body reads
            // CoreRequest.CurrentInstance directly.
            MailMessage message = new MailMessage();
            if (!string.IsNullOrEmpty(this.m_FromEmailAddress))
            {
                message.From = new MailAddress(this.m_FromEmailAddress, this.m_FromDisplayName);
            }

            foreach (var toEmailAddress in this.m_ToEmailAddresses)
            {
                message.To.Add(new MailAddress(toEmailAddress));
            }
            string userAccount;
            // Falls back to "Invalid Login" when there is no current request or its session has no
            // user. That text then appears in the subject and body.
            if (CoreRequest.CurrentInstance != null && CoreRequest.CurrentInstance.Session.User != null)
            {
                userAccount = CoreRequest.CurrentInstance.Session.User.AccountName;
            }
            else
            {
                userAccount = "Invalid Login";
            }
            string showAccountInNotificationValue = ConfigurationSettings.AppSettings["ShowAccountInNotification"];
            bool isShowAccountInNotification = false;
            if (!string.IsNullOrEmpty(showAccountInNotificationValue))
            {
                bool.TryParse(showAccountInNotificationValue, out isShowAccountInNotification);
            }
            string emailSubject;
            // The setting is read on every send. A missing value, or one that bool.TryParse
            // rejects, leaves this false, so the subject then leaves out the account name.
            if (isShowAccountInNotification)
            {

                emailSubject = string.Format(BehaviorConstants.ErrorNotificationSubjectWithUserAccount, userAccount, errorCode, errorMessage);
            }
            else
            {
                emailSubject = string.Format(BehaviorConstants.ErrorNotificationSubject, errorCode, errorMessage);
            }
            emailSubject = emailSubject.Trim();
            // Same 255-character cap as for event subjects. A 260-character subject keeps 252
            // characters plus "...".
            emailSubject = emailSubject.Length > 255 ? emailSubject.Substring(0, 252) + "..." : emailSubject;

            message.Subject = emailSubject;

            DatabaseSettings settings = new DatabaseSettings();
            // Argument order must match the numbered placeholders in
            // BehaviorConstants.ErrorNotificationBody, from request id at {0} through primary IP
            // address at {15}. Adding or reordering an argument shifts every later placeholder.
            message.Body = string.Format(BehaviorConstants.ErrorNotificationBody
              , requestId
              , errorMessage
              , responseText
              , exceptionTxt
              , settings.ServerName
              , System.ServiceModel.OperationContext.Current == null ? "" : System.ServiceModel.OperationContext.Current.RequestContext.RequestMessage.Headers.To.Host
              , DateTime.Now.ToString("o")
              , typeof(SmtpErrorNotification).Assembly.GetName().Version
              , CoreRequest.CurrentInstance == null ? "" : CoreRequest.CurrentInstance.Session.ClientIPAddress
              , CoreRequest.CurrentInstance == null ? "" : CoreRequest.CurrentInstance.Session.WindowsUserName
              , userAccount
              , settings.DatabaseName
              , settings.Port
              , settings.DatabaseDriver
              , settings.SchemaOwner
              , new NonLoopbackIPAddress().PrimaryIPAddress);
            message.IsBodyHtml = false;

            SmtpClient client = new SmtpClient(this.m_SmtpServer, this.m_SmtpPortNumber);
            // Same choice as for events. Impersonation is used only when logon is enabled.
            if (this.m_IsLogonEnabled)
            {
                // Impersonate valid user
                CallToImpersonate impersonateInvoker =
                    new CallToImpersonate(() => { SendMailWithDetails(message, client); });

                ImpersonateUser(impersonateInvoker, this.m_AuthDomainName, this.m_AuthUserName, this.m_AuthPassword);
            }
            else
            {
                SendMailWithDetails(message, client);
            }
        }

        /// <summary>
        /// Call client to send mail, log error if fails. 
        /// </summary>
        /// <param name="message">Mail Message</param>
        /// <param name="client">Smtp Client</param>
        private static void SendMailWithDetails(MailMessage message, SmtpClient client)
        {
            // Any exception from Send is logged and absorbed. This keeps a failed notification
            // from propagating into the error-reporting path that called it.
            try
            {
                client.Send(message);
            }
            catch (Exception exc)
            {
                // Log error and finish normally
                Logger.LogException("SendMailWithDetails", string.Empty, exc);
            }
        }

        /// <summary>
        /// Impersonate User to send mail. 
        /// </summary>
        /// <param name="impersonateInvoker">CallToImpersonate Method delegate</param>
        /// <param name="domainName">domain Name</param>
        /// <param name="userName">User Name</param>
        /// <param name="password">password</param>
        private static void ImpersonateUser(CallToImpersonate impersonateInvoker, string domainName, string userName, string password)
        {
            // Starts at zero so the finally block can tell whether LogonUser produced a token.
            IntPtr tokenHandle = IntPtr.Zero;
            // Stays null unless impersonation actually began, so Undo runs only after a successful
            // Impersonate.
            WindowsImpersonationContext impersonatedUser = null;

            try
            {
                // Logon to AD and get impersonation token
                bool returnValue = LogonUser(userName, domainName, password, LogonSessionType.NetworkCleartext, LogonProvider.Default, out tokenHandle);

                // LogonUser returns false on a failed logon. The token is then not used, and the
                // send delegate is skipped.
                if (returnValue)
                {
                    // If successful - prepare user, which impersonation to use
                    WindowsIdentity windowsIdentity = new WindowsIdentity(tokenHandle);

                    // Impersonate valid user
                    impersonatedUser = windowsIdentity.Impersonate();

                    // The send runs while the thread is impersonating, so the SMTP connection is
                    // made under the logged-on account's Windows identity rather than the process
                    // identity.
                    impersonateInvoker();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Revert impersonation and close opened handle
                if (impersonatedUser != null)
                {
                    impersonatedUser.Undo();
                }

                // The handle is closed only when LogonUser set it. IntPtr.Zero means no token was
                // produced.
                if (tokenHandle != IntPtr.Zero)
                {
                    CloseHandle(tokenHandle);
                }
            }
        }

        /// <summary>
        ///     <para>This function attempts to log a user on to the local computer.</para>
        ///     <para>
        ///         The local computer is the computer from which the logon attempt is initiated. Parameters must describe a user
        ///         account that is trusted by the local computer.
        ///     </para>
        ///     <para>
        ///         A successful logon results in the creation of an access token representing the supplied user and returns a
        ///         handle to that token.
        ///     </para>
        ///     <para>
        ///         If a token is returned, the caller can use it only in the ImpersonateLoggedOnUser function, which creates a
        ///         process that has the specified user's access rights.
        ///     </para>
        ///     <para>
        ///         Note that services that use the local system account to create a process use the credentials of the computer
        ///         account. A process created with the access token returned from LogonUser cannot be used to access resources on
        ///         the computer.
        ///     </para>
        /// </summary>
        /// <param name="principal">
        ///     <para>
        ///         Pointer to a string that specifies the name of the user. This is the name of the user account to log on to. If
        ///         you use the user principal name (UPN) format,
        ///         user@DNSDomainName, the lpszDomain parameter must be NULL.
        ///     </para>
        ///     <para>
        ///         If you have not completed the installation of Active Directory and the system has not identified a domain
        ///         controller for you, you must use the falt name for the authority. If the user is a local account on a Windows
        ///         NT computer, you can specify that computer’s name for lpszDomain. If you do not do this, the system assumes
        ///         that the user is in the domain that contains the local computer. This parameter is required. If you pass a NULL
        ///         pointer by mistake, LogonUser assumes that you are passing an empty string and tries to match the user name with
        ///         a local account. If there is no match, LogonUser fails.
        ///     </para>
        /// </param>
        /// <param name="authority">
        ///     Table 218 contains the list valid values. Lists the valid domain and computer names to use as the authority
        ///     component.
        /// </param>
        /// <param name="password">Table - lpszDomain Values.</param>
        /// <param name="logonType">
        /// <para>Specifies the logon method. For example, LOGON32_LOGON_INTERACTIVE and LOGON32_LOGON_BATCH.</para>
        /// <para>Table 219 lists and describes the LogonType values.</para>
        /// </param>
        /// <param name="logonProvider">
        /// <para>
        /// Specifies the logon provider. Valid values are LOGON32_PROVIDER_DEFAULT, LOGON32_PROVIDER_WINNT35, LOGON32_PROVIDER_WINNT40, and LOGON32_PROVIDER_WINNT50.
        /// </para>
        /// <para>LOGON32_PROVIDER_WINNT50 is supported on Windows 2000, Windows XP, and Windows Server 2003.</para>
        /// </param>
        /// <param name="token">Pointer to a handle variable that receives a handle to the access token representing the specified user.</param>
        /// <returns>True if the login is valid, otherwise false.</returns>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool LogonUser(
            string principal,
            string authority,
            string password,
            LogonSessionType logonType,
            LogonProvider logonProvider,
            out IntPtr token);

        /// <summary>
        ///     <para>Closes an open object handle.</para>
        /// </summary>
        /// <param name="handle">
        ///     <para>A valid handle to an open object.</para>
        ///     <para>
        ///         If the application is running under a debugger, the function will throw an exception if it receives either a
        ///         handle value that is not valid or a pseudo-handle value.
        ///         This can happen if you close a handle twice, or if you call CloseHandle on a handle returned by the
        ///         FindFirstFile function instead of calling the FindClose function.
        ///     </para>
        /// </param>
        /// <returns>
        ///     <para>
        ///         If the function succeeds, the return value is nonzero.
        ///         If the application is running under a debugger, the function will throw an exception if it receives either a
        ///         handle value that is not valid or a pseudo-handle value.
        ///         This can happen if you close a handle twice, or if you call CloseHandle on a handle returned by the
        ///         FindFirstFile function instead of calling the FindClose function.
        ///     </para>
        /// </returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        #endregion
    }
}
