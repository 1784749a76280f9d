using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace LordeTro.Installer.CustomAction
{
    public partial class CustomAction
    {
        private static class CurrentUserFinder
        {
            private const int TokenUser = 1;

            [DllImport("advapi32.dll", SetLastError = true)]
            private static extern bool GetTokenInformation(IntPtr token, int tokenInformationClass, IntPtr tokenInformation, int length, out int returnLength);

            [DllImport("kernel32.dll")]
            private static extern bool CloseHandle(IntPtr handle);

            /// <summary>
            /// SID of the user logged on at the console (the installer itself runs as SYSTEM), or null when no one is.
            /// </summary>
            public static string GetCurrentUserSID()
            {
                IntPtr token;
                if (!WTSQueryUserToken(WTSGetActiveConsoleSessionId(), out token))
                    return null;

                IntPtr info = Marshal.AllocHGlobal(256);
                try {
                    int length;
                    // A TOKEN_USER starts with the pointer to the user's SID.
                    return GetTokenInformation(token, TokenUser, info, 256, out length) ? new SecurityIdentifier(Marshal.ReadIntPtr(info)).Value : null;
                }
                finally {
                    Marshal.FreeHGlobal(info);
                    CloseHandle(token);
                }
            }
        }
    }
}
