// Stand-ins for the foundation library's application-server bridge (Interface.Foundation.Common.IAAppServer)
// and its value encryption (Interface.Foundation.Common.IAEncryption). The application server itself is an
// outside server; AppServerCommand sends its command over HTTP to the configured URL and reads XML back.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Interface.Foundation.Common
{
    /// <summary>Symmetric encryption of stored values (AES, key derived from a fixed pass phrase).</summary>
    public static class IAEncryption
    {
        private static readonly byte[] s_salt = Encoding.UTF8.GetBytes("Interface.Foundation.IAEncryption");

        /// <summary>Encrypts the parts, joined by new lines, to Base64 text.</summary>
        public static string Encrypt(params string[] parts)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(string.Join("\n", parts));
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string Decrypt(string cipherText)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes("Interface.Foundation", s_salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }
    }
}

namespace Interface.Foundation.Common.IAAppServer
{
    public enum AppServerAuthenticationMode
    {
        UsernamePassword,
        SingleSignonUsernameOnly,
        SingleSignonUsernamePasswordPair
    }

    public enum CommandAccountParam
    {
        System,
        User
    }

    public class AppServerConnection
    {
        public class ConnectionData
        {
            public string IAAppServerURL { get; set; }
            public string ClientAccountID { get; set; }
            public string IAAccountName { get; set; }
            public string DatabaseMode { get; set; }
            public AppServerAuthenticationMode AuthenticationMode { get; set; }
            public string ApplicationName { get; set; }
        }

        public AppServerConnection(ConnectionData data)
        {
            Data = data;
        }

        public ConnectionData Data { get; private set; }

        public string ServerUrl
        {
            get { return Data.IAAppServerURL; }
        }
    }

    /// <summary>One named call to the application server with its parameters.</summary>
    public class AppServerCommand
    {
        public AppServerCommand()
        {
            Parameters = new NameValueCollection();
        }

        public AppServerConnection Connection { get; set; }

        public string CommandText { get; set; }

        public NameValueCollection Parameters { get; private set; }

        /// <summary>Posts the command, the connection's account data and the parameters as a form; the reply is XML.</summary>
        public XmlDocument ExecuteCommand()
        {
            NameValueCollection form = new NameValueCollection(Parameters);
            form["command"] = CommandText;
            form["account"] = Connection.Data.IAAccountName;
            form["clientAccountId"] = Connection.Data.ClientAccountID;
            form["application"] = Connection.Data.ApplicationName;
            form["authenticationMode"] = Connection.Data.AuthenticationMode.ToString();
            using (WebClient client = new WebClient())
            {
                byte[] reply = client.UploadValues(Connection.ServerUrl, form);
                XmlDocument document = new XmlDocument();
                document.Load(new MemoryStream(reply));
                return document;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(CommandText ?? string.Empty).Append('(');
            for (int i = 0; i < Parameters.Count; i++)
            {
                sb.Append(i == 0 ? string.Empty : ", ").Append(Parameters.GetKey(i)).Append('=').Append(Parameters[i]);
            }
            return sb.Append(')').ToString();
        }
    }
}
