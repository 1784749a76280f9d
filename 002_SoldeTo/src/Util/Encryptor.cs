using System;
using System.Security.Cryptography;
using System.Text;

namespace SoldeTo.Util
{
    /// <summary>
    /// Protects text kept on disk (sign-in tokens) for the current Windows user only.
    /// </summary>
    public static class Encryptor
    {
        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        public static string Decrypt(string encrypted)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encrypted), null, DataProtectionScope.CurrentUser));
        }
    }
}
