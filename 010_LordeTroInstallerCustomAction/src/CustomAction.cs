/*
 * Runs as an installer custom action that reads setup parameters from the install context and
 * stores them as values under a per-user registry key, reached through HKEY_USERS and the current
 * user's SID. Install collects the parameters and gets the SID. When asked to, it resolves an
 * email for that SID by looking the account up first in the domain and then on the local machine,
 * taking its UPN, mail address or a value derived from its name. Each step logs through
 * LogMessage, which appends to a companion file beside the MSI log only when that log path was
 * passed. Exceptions after base.Install are caught and logged rather than rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Principal;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security.Authentication;

namespace LordeTro.Installer.CustomAction
{
    [RunInstaller(true)]
    public partial class CustomAction : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Holds the MSI log path from MSILOGFILE; while it is null or blank, LogMessage writes
        /// nothing.
        /// </summary>
        private string logFile;
        private IContainer components;

        [DllImport("kernel32.dll")]
        private static extern uint WTSGetActiveConsoleSessionId();

        [DllImport("Wtsapi32.dll", SetLastError = true)]

        private static extern bool WTSQueryUserToken(uint sessionId, out IntPtr Token);

        public override void Install(IDictionary stateSaver)

        {
            base.Install(stateSaver);


            try
            {
                // Read before the first LogMessage call, so that no message is dropped.
                logFile = Context.Parameters["MSILOGFILE"];

                var email = Context.Parameters["EMAIL"];
                var licenseKey = Context.Parameters["LICENSEKEY"];
                var updateUrlCtp = Context.Parameters["UPDATEURL"];
                var webApiUrlCtp = Context.Parameters["WEBSERVICEURL"];
                var updateUrlTb = Context.Parameters["UPDATEURL_TB"];
                var webApiUrlTb = Context.Parameters["WEBSERVICEURL_TB"];
                var autoUpdate = Context.Parameters["AUTOUPDATE"];

                string sid = CurrentUserFinder.GetCurrentUserSID();
                LogMessage("sid is " + sid);

                // A null SID skips every registry write. The key path swaps HKEY_CURRENT_USER for
                // HKEY_USERS\<sid> so the values go into that user's hive, not the hive of the
                // account running the installer.
                if (sid != null) {
                    var velvirenRegFolder = @"HKEY_CURRENT_USER\Software\Velviren\SoldeTo";
                    velvirenRegFolder = velvirenRegFolder.Replace("HKEY_CURRENT_USER", "HKEY_USERS\\" + sid);

                    // EMAIL is a flag, not an address: only a case-insensitive "on" triggers the
                    // lookup.
                    if (!String.IsNullOrWhiteSpace(email) && email.ToLower() == "on") {
                        AddEmailRegistryValue(velvirenRegFolder, sid);
                    }
                    if (!String.IsNullOrWhiteSpace(licenseKey)) {
                        Registry.SetValue(velvirenRegFolder, "LicenseKey", licenseKey);
                    }
                    if (!String.IsNullOrWhiteSpace(updateUrlCtp)) {
                        Registry.SetValue(velvirenRegFolder, "UpdateUrl", updateUrlCtp);
                    }
                    // The _TB value is written after the plain one, so when both are given
                    // UpdateUrl ends up holding the _TB value; the same holds for WebApiUrl below.
                    if (!String.IsNullOrWhiteSpace(updateUrlTb)) {
                        Registry.SetValue(velvirenRegFolder, "UpdateUrl", updateUrlTb);
                    }
                    if (!String.IsNullOrWhiteSpace(webApiUrlCtp)) {
                        Registry.SetValue(velvirenRegFolder, "WebApiUrl", webApiUrlCtp);
                    }
                    if (!String.IsNullOrWhiteSpace(webApiUrlTb)) {
                        Registry.SetValue(velvirenRegFolder, "WebApiUrl", webApiUrlTb);
                    }
                    int autoUpdateValue;
                    // AutoUpdate is stored as a DWORD only when the text parses as an integer: "1"
                    // stores 1, while "yes" writes nothing.
                    if (!String.IsNullOrWhiteSpace(autoUpdate) && Int32.TryParse(autoUpdate, out autoUpdateValue)) {
                        Registry.SetValue(velvirenRegFolder, "AutoUpdate", autoUpdateValue);
                    }

                }

            }
            catch (Exception e)
            {
                // A failure in reading parameters or writing the registry is only logged, and the
                // install goes on.
                LogMessage("Exception occurred at Install Custom Action: " + e.Message + " " + e.StackTrace);

            }
        }

        private void AddEmailRegistryValue(string folderLocation, string sid) {
            SecurityIdentifier userSid = null;
            // An ill-formed SID string throws here; the method logs it and writes no Email value.
            try {
                userSid = new System.Security.Principal.SecurityIdentifier(sid);
            }
            catch (Exception e) {
                LogMessage("Exception occurred: " + e.Message + " " + e.StackTrace);
                return;
            }
            LogMessage("userSid is " + (userSid != null ? "not " : "") + "null");

            Principal u = null;
            string email = null;
            // Any exception from the domain lookup is swallowed, leaving u null so the local
            // machine is tried next.
            try {
                using (PrincipalContext dContext = new PrincipalContext(ContextType.Domain)) {
                    u = Principal.FindByIdentity(dContext, IdentityType.Sid, userSid.Value);
                    email = GetEmailFromUser(u);
                }
            }
            catch { }

            // The fallback runs only when no principal was found, so a domain user with no usable
            // email does not fall through to the machine store. Exceptions here reach the catch in
            // Install.
            if (u == null) {
                using (PrincipalContext dContext = new PrincipalContext(ContextType.Machine)) {
                    u = Principal.FindByIdentity(dContext, IdentityType.Sid, userSid.Value);
                    email = GetEmailFromUser(u);
                }
            }

            // With no email found, any existing Email value is left as it was.
            if (email != null) {
                Registry.SetValue(folderLocation, "Email", email);
            }
        }

        /// <summary>
        /// Takes the first non-blank of the UPN, the mail address (users only) and the lowercased
        /// name with spaces turned into dots. A name "First Last" with no UPN or address gives
        /// "first.last". Returns null for a null principal.
        /// </summary>
        private string GetEmailFromUser(Principal user) {
            string email = null;

            LogMessage("user is " + (user != null ? "not " : "") + "null");
            if (user != null) {
                email = user.UserPrincipalName; //sign in email to office365, saved as UPN
                LogMessage("user.UPN is " + email);
                LogMessage("user.Name is " + user.Name);
                

                if (user is UserPrincipal) {
                    LogMessage("user.EmailAddress is " + ((UserPrincipal)user).EmailAddress);
                    if (String.IsNullOrWhiteSpace(email)) {
                        email = ((UserPrincipal)user).EmailAddress;
                    }
                }
                else if (user is GroupPrincipal) {
                    LogMessage("user (principal) is a group");
                }

                if (String.IsNullOrWhiteSpace(email)) {
                    // A null Name leaves email null.
                    email = user.Name?.ToLower().Replace(" ", ".");
                }
            }

            return email;
        }

        /// <summary>
        /// Write failures are swallowed, so logging can never break the install.
        /// </summary>
        private void LogMessage(string message) {
            if (!String.IsNullOrWhiteSpace(logFile)) {
                try {

                    var logEntry = "Word LX Custom Action : [" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:fff") + "]: " + message;

                    // For a log at C:\logs\setup.log, the base name setup gets the suffix
                    // appended, takes .log back and is joined to C:\logs.
                    var file = Path.GetFileNameWithoutExtension(logFile) + "-WordLX-CustomAction";
                    file = Path.ChangeExtension(file, Path.GetExtension(logFile));
                    file = Path.Combine(Path.GetDirectoryName(logFile), file);

                    File.AppendAllLines(Path.ChangeExtension(file, Path.GetExtension(logFile)), new string[] { logEntry });
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here, and only on an explicit dispose.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
