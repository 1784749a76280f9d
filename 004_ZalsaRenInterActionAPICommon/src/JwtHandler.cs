using ZalsaRen.InterAction.API.Common.Logging;
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel.Dispatcher;
using System.Text;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// Validates a three-segment Base64Url token. The exp and aud claims are checked first, then
    /// the HMAC-SHA256 signature, using a key derived from the secret and salt.
    /// </summary>
    public class JwtHandler
    {
        private string m_bearerToken;
        private ILogShim m_logger;

        public JwtHandler(string authorizationHeader, ILogShim logger)
        {
            m_logger = logger;
            // The header is parsed once here, and every IsValid call reuses the result.
            ParseBearerToken(authorizationHeader);
        }

        public bool HasBearerToken
        {
            get
            {
                return !string.IsNullOrWhiteSpace(m_bearerToken);
            }
        }

        public bool IsValid(string secret, string salt)
        {
            if (!HasBearerToken)
            {
                LogError("Invalid Jwt: Token empty.", "IsValid");
                return false;
            }

            if (string.IsNullOrWhiteSpace(secret))
            {
                LogError("Invalid Jwt: Secret empty.", "IsValid");
                return false;
            }

            if (string.IsNullOrWhiteSpace(salt))
            {
                LogError("Invalid Jwt: Salt empty.", "IsValid");
                return false;
            }

            string[] segments = m_bearerToken.Split('.');
            if (segments.Length != 3)
            {
                LogError(string.Format("Invalid Jwt: {0} parts received when 3 expected.", segments.Length), "IsValid");
                return false;
            }

            var headers = segments[0];
            var claims = segments[1];
            var signature = segments[2];

            DateTime? expiration = null;
            string audience = string.Empty;

            try
            {
                // A decode or JSON failure, or a non-numeric exp, is caught below and reported as
                // unparseable claims.
                var payloadJson = Encoding.UTF8.GetString(Base64UrlDecode(claims));

                // Read with the JSON data contract serializer (Mono's JsonQueryStringConverter
                // converts only simple types).
                var jsSerializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Claims));
                var payload = (Claims)jsSerializer.ReadObject(new System.IO.MemoryStream(Encoding.UTF8.GetBytes(payloadJson)));

                if (payload != null)
                {
                    // exp is read as seconds since the Unix epoch in UTC; for example, exp "3600"
                    // is one hour after the epoch.
                    if (!string.IsNullOrEmpty(payload.Expiration))
                    {
                        // from https://tools.ietf.org/html/rfc7519#section-2
                        //If any of the required claims are not present, or if their values are not in the required format, the JWT is considered invalid.
                        expiration = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Convert.ToDouble(payload.Expiration));
                    }

                    if (!string.IsNullOrEmpty(payload.Audience))
                    {
                        audience = payload.Audience;
                    }
                }
            }
            catch
            {
                LogError("Invalid Jwt: Unable to parse claims.", "IsValid");
                return false;
            }

            if (!expiration.HasValue)
            {
                LogError("Invalid Jwt: Unable to retrieve token expiration.", "IsValid");
                return false;
            }

            // The audience must match exactly, including case. A missing aud stays empty and fails
            // here.
            if (audience != "zalsaren")
            {
                LogError("Invalid Jwt: Invalid audience.", "IsValid");
                return false;
            }

            // Expiry is checked before the signature, so an expired token never reaches the costly
            // key derivation.
            if (expiration.Value < DateTime.UtcNow)
            {
                LogError("Invalid Jwt: Token Expired.", "IsValid");
                return false;
            }

            //compute the signature from the header and the claims
            var key = Rfc2898(secret, salt);

            // The key is 32 bytes from PBKDF2 at 10,000 iterations, and it is derived again on
            // every call.
            var crypto = new HMACSHA256(key);
            var hash = crypto.ComputeHash(Encoding.UTF8.GetBytes(headers + "." + claims));

            // Compared as unpadded Base64Url text, so a signature sent with '=' padding does not
            // match.
            if (!InterActionHMAC.FixedTimeEquals(Base64UrlEncode(hash), signature))
            {
                LogError("Invalid Jwt: Invalid Signature.", "IsValid");
                return false;
            }

            return true;
        }

        private void ParseBearerToken(string authorizationHeader)
        {
            // The prefix match is case-sensitive. A header without "Bearer" leaves the token
            // empty, so HasBearerToken is false.
            m_bearerToken = (!string.IsNullOrWhiteSpace(authorizationHeader) && authorizationHeader.StartsWith("Bearer")) ?
                                    authorizationHeader.Replace("Bearer", string.Empty).Trim() :
                                    string.Empty;
        }

        private static byte[] Rfc2898 (string secret, string salt)
        {
            var derive = new Rfc2898DeriveBytes(secret, UTF8Encoding.UTF8.GetBytes(salt));
            derive.IterationCount = 10000;// PBKDF2 2-10,000 iterations
            return derive.GetBytes(32);
        }

        private string Base64UrlEncode(byte[] value)
        {
            // A 32-byte hash encodes to 44 characters ending in one '=', which is trimmed to 43.
            return Convert.ToBase64String(value).Replace("=", "").Replace('+', '-').Replace('/', '_'); /* Per spec: 62nd char of encoding */;
        }

        private byte[] Base64UrlDecode(string value)
        {
            // Restores the padding that Base64Url drops; for example, length 10 gives mod 2 and is
            // padded to 12.
            var mod = value.Length % 4;
            if (mod > 0)
            {
                value = value.PadRight(value.Length + (4 - mod), '=');
            }

            return Convert.FromBase64String(value.Replace('-', '+').Replace('_', '/'));
        }

        private void LogError(string message, string methodName)
        {
            m_logger.LogError(GetType().Name, methodName, message);
        }

        [DataContract]
        private class Claims
        {
            [DataMember(Name = "exp")]
            public string Expiration;

            [DataMember(Name = "aud")]
            public string Audience;
        }
    }
}
