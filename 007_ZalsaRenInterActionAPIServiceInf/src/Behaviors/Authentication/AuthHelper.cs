using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;
using System;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Threading;
using System.Web;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    public static class AuthHelper
    {
        /// <summary>
        /// Private-key decryptor, created lazily by GetRsaDecryptor and then shared by every
        /// DecryptForTransport call in the AppDomain.
        /// </summary>
        private static RSACryptoServiceProvider rsa;

        private static string GetPublicKeyForEncryption()
        {
            // A public key already set on BehaviorConstants takes precedence; the config setting
            // is read only when that value is null.
            return BehaviorConstants.APIPublicKeyForClient ?? ClientBehaviorHelper.GetConfigAppSettings("APIPublicKeyForEncryption", true);
        }

        private static string GetPrivateKeyForEncryption()
        {
            DomainId appDefaultId = InterActionConstants.ApplicationDefaultId.APIPrivateKeyForEncryption;

            // A null result here sends the lookup to the hidden AppDefault client below.
            string privateKey = InfrastructureProviders.GetAppDefault(appDefaultId, false);

            if (privateKey == null)
            {
                // Appsetting decrypt failed - attempt to get via AppDefault client
                privateKey = InfrastructureProviders.AppDefaultDirector.GetHiddenAppDefaultValue(appDefaultId);
            }

            // A key that is missing or empty from both sources is treated as unset configuration,
            // so callers never receive a blank key.
            if (string.IsNullOrEmpty(privateKey))
            {
                throw new AppDefaultValueNotSetException(appDefaultId);
            }

            return privateKey;
        }

        public static string EncryptForTransport(string strToEncrypt)
        {
            KeyContainerPermission kcp = new KeyContainerPermission(KeyContainerPermissionFlags.AllFlags);
            // Assert stops the code-access stack walk for key-container checks at this frame, so
            // callers need not hold that permission themselves.
            kcp.Assert();

            // if payload is null or empty - return unencrypted
            if (string.IsNullOrEmpty(strToEncrypt))
            {
                return strToEncrypt;
            }

            RSACryptoServiceProvider cryptoProvider = GetRsaEncryptor();
            // Passing false selects PKCS#1 v1.5 padding, and DecryptForTransport must match it;
            // the UTF-8 bytes must fit in the key size minus 11 bytes, or Encrypt throws.
            byte[] encryptedData = cryptoProvider.Encrypt(System.Text.Encoding.UTF8.GetBytes(strToEncrypt), false);

            try
            {
                // Releases the per-call provider; a CryptographicException here is ignored because
                // the ciphertext has already been produced.
                cryptoProvider.Clear();
            }
            catch (CryptographicException)
            {
                // ignore
            }

            // UrlEncode of the raw bytes gives text that can travel in a header or URL;
            // DecryptForTransport turns it back with UrlDecodeToBytes.
            String result = HttpUtility.UrlEncode(encryptedData); // Web-encoding for transport
            return result;
        }


        private static RSACryptoServiceProvider GetRsaEncryptor()
        {
            // This static flag applies to every provider created afterwards in the process, not
            // only to this one.
            RSACryptoServiceProvider.UseMachineKeyStore = true;
            RSACryptoServiceProvider secureInfoEncryptor = RSA.Create() as RSACryptoServiceProvider;
            if (secureInfoEncryptor.PersistKeyInCsp)
            {
                // Stops the imported public key from being persisted in the key container.
                secureInfoEncryptor.PersistKeyInCsp = false;
            }
            secureInfoEncryptor.FromXmlString(GetPublicKeyForEncryption());
            return secureInfoEncryptor;
        }

        private static readonly object rsaLock = new Object();

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the decryptor exists,
        /// and the inner test stops two threads that both saw null from building it twice. If
        /// GetPrivateKeyForEncryption throws, rsa stays null and the next call tries again.
        /// </summary>
        private static RSACryptoServiceProvider GetRsaDecryptor()
        {
            if (rsa == null)
            {
                lock (rsaLock)
                {
                    if (rsa == null)
                    {
                        RSACryptoServiceProvider.UseMachineKeyStore = true;
                        RSACryptoServiceProvider decryptor = RSA.Create() as RSACryptoServiceProvider;

                        decryptor.PersistKeyInCsp = false;
                        decryptor.FromXmlString(GetPrivateKeyForEncryption());
                        rsa = decryptor;
                    }
                }
            }
            return rsa;
        }

        internal static string DecryptForTransport(String strToDecrypt)
        {
            // if payload is null or empty - return unencrypted
            if (string.IsNullOrEmpty(strToDecrypt))
            {
                return strToDecrypt;
            }
            else
            {
                // Reverses EncryptForTransport: URL-decode to the ciphertext bytes, decrypt with
                // the cached private key using the same padding, then read the result as UTF-8.
                byte[] input = HttpUtility.UrlDecodeToBytes(strToDecrypt);
                System.Text.Encoding encoding = System.Text.Encoding.UTF8;
                RSACryptoServiceProvider secureInfoDecryptor = GetRsaDecryptor();
                string result = encoding.GetString(secureInfoDecryptor.Decrypt(input, false));
                return result;
            }
        }

        internal static string RetrieveUserNameWithDomain(IIdentity identity)
        {
            if (identity.IsAuthenticated)
            {
                return identity.Name;
            }

            return string.Empty;
        }

        private static IIdentity ExtractCurrentIdentity()
        {
            IIdentity windowsIdentity;
            // An authenticated thread principal wins; otherwise the identity of the running
            // Windows account is used.
            if (Thread.CurrentPrincipal.Identity.IsAuthenticated)
            {
                windowsIdentity = Thread.CurrentPrincipal.Identity;
            }
            else
            {
                windowsIdentity = WindowsIdentity.GetCurrent();
            }
            return windowsIdentity;
        }

        internal static string RetrieveUserDomain(IIdentity identity)
        {
            if (identity.IsAuthenticated)
            {
                return RetrieveUserDomain(identity.Name);
            }
            return string.Empty;
        }

        internal static string RetrieveUserDomain(string identityName)
        {
            if (!string.IsNullOrEmpty(identityName))
            {
                // Example: "CORP\jdoe" splits into ["CORP", "jdoe"] and returns "CORP"; "jdoe" has
                // one token, so it returns empty.
                string[] tokens = identityName.Split('\\');
                if (tokens.Length > 1)
                {
                    return tokens[0];
                }
            }
            return string.Empty;
        }

        internal static string RetrieveUserNameWithoutDomain(string identityName)
        {
            if (!string.IsNullOrEmpty(identityName))
            {
                string[] tokens = identityName.Split('\\');
                if (tokens.Length > 1)
                {
                    // With more than one backslash only the second segment is returned: "a\b\c"
                    // gives "b".
                    return tokens[1];
                }

                return tokens[0];
            }
            return string.Empty;
        }

        public static string RetrieveCurrentWindowsUserName()
        {
            IIdentity windowsIdentity = ExtractCurrentIdentity();
            // Throws only when there is no identity or no name; a named but unauthenticated
            // identity passes this check and gets an empty string back from
            // RetrieveUserNameWithDomain.
            if (windowsIdentity == null || string.IsNullOrEmpty(windowsIdentity.Name))
            {
                throw new WindowsAuthenticationNotEnabledException();
            }
            return RetrieveUserNameWithDomain(windowsIdentity);
        }

        internal static string RetrieveCurrentWindowsUserDomain()
        {
            IIdentity windowsIdentity = ExtractCurrentIdentity();
            return RetrieveUserDomain(windowsIdentity);
        }
    }
}
