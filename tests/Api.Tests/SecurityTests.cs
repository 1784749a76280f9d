/*
 * Covers two request-authentication helpers: InterActionHMAC signing a JSON request body, and
 * JwtHandler checking a bearer token that is assembled here by hand. The token helpers build what
 * the handler is expected to verify: a base64url header and claims, and an HMAC-SHA256 signature
 * keyed by a PBKDF2 derivation of a secret and a salt.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;

namespace Api.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// Builds the signed body. Only the timestamp and url vary between calls, so each assertion
        /// isolates one input.
        /// </summary>
        private static string Request(string url, string timestamp)
        {
            return "{\"user\":\"jdoe\",\"timestamp\":\"" + timestamp + "\",\"url\":\"" + url + "\"}";
        }

        [Fact]
        public void HmacSignatureDependsOnUrlAndTimestamp()
        {
            var hmac = new InterActionHMAC("jdoe");
            string signature = hmac.ComputeHash("key", Request("/crmservice.svc/contacts", "2026-01-02T03:04:05"));

            // Sixty-four uppercase hex digits are 32 bytes, the size of a SHA-256 output.
            Assert.Matches("^[0-9A-F]{64}$", signature);
            Assert.Equal(signature, new InterActionHMAC("jdoe").ComputeHash("key", Request("/crmservice.svc/contacts", "2026-01-02T03:04:05")));
            Assert.NotEqual(signature, hmac.ComputeHash("key", Request("/crmservice.svc/folders", "2026-01-02T03:04:05")));
            Assert.NotEqual(signature, hmac.ComputeHash("key", Request("/crmservice.svc/contacts", "2026-01-02T03:04:06")));
            // Only the constructor's user differs here, so that user is part of the signed
            // material too.
            Assert.NotEqual(signature, new InterActionHMAC("other").ComputeHash("key", Request("/crmservice.svc/contacts", "2026-01-02T03:04:05")));
            Assert.True(hmac.ValidateHash("key", Request("/crmservice.svc/contacts", "2026-01-02T03:04:05"), signature));
            // A lowercased copy of a valid signature is rejected, so the comparison is
            // case-sensitive.
            Assert.False(hmac.ValidateHash("key", Request("/crmservice.svc/contacts", "2026-01-02T03:04:05"), signature.ToLowerInvariant()));
        }

        private class Log : ILogShim
        {
            public readonly List<string> Messages = new List<string>();
            public void LogError(string className, string methodName, string message) { Messages.Add(message); }
        }

        private static string B64Url(byte[] data)
        {
            // Converts standard base64 to the URL-safe alphabet and removes the padding, as JWT
            // segments are written.
            return Convert.ToBase64String(data).Replace("=", "").Replace('+', '-').Replace('/', '_');
        }

        private static string Token(string claims, string secret)
        {
            string head = B64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            string body = B64Url(Encoding.UTF8.GetBytes(claims));
            // The signing key is 32 bytes from Rfc2898DeriveBytes with 10000 iterations. IsValid
            // must derive the same key from the secret and salt it is given, or the signature
            // check fails.
            byte[] key = new Rfc2898DeriveBytes(secret, Encoding.UTF8.GetBytes("pepper-salt"), 10000).GetBytes(32);
            return "Bearer " + head + "." + body + "." + B64Url(new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(head + "." + body)));
        }

        [Fact]
        public void JwtIsValidOnlyWithAudienceExpiryAndSignature()
        {
            long future = (long)(DateTime.UtcNow.AddHours(1) - new DateTime(1970, 1, 1)).TotalSeconds;
            // exp is Unix seconds one hour ahead, written as a JSON string rather than a number.
            string claims = "{\"exp\":\"" + future + "\",\"aud\":\"zalsaren\"}";
            var log = new Log();

            Assert.True(new JwtHandler(Token(claims, "secret"), log).IsValid("secret", "pepper-salt"), string.Join(";", log.Messages));
            Assert.Empty(log.Messages);

            Assert.False(new JwtHandler(Token(claims, "secret"), log).IsValid("wrong", "pepper-salt"));
            Assert.False(new JwtHandler(Token(claims.Replace("zalsaren", "other"), "secret"), log).IsValid("secret", "pepper-salt"));
            // An exp of 3600 is one hour after the Unix epoch, long past, so only the expiry check
            // fails.
            Assert.False(new JwtHandler(Token("{\"exp\":\"3600\",\"aud\":\"zalsaren\"}", "secret"), log).IsValid("secret", "pepper-salt"));
            Assert.False(new JwtHandler("Bearer a.b", log).IsValid("secret", "pepper-salt"));
            // All four failing handlers share one log, so its messages accumulate in call order,
            // one per rejected token.
            Assert.Equal(new[] { "Invalid Jwt: Invalid Signature.", "Invalid Jwt: Invalid audience.", "Invalid Jwt: Token Expired.",
                "Invalid Jwt: 2 parts received when 3 expected." }, log.Messages);
            Assert.False(new JwtHandler("Basic abc", log).HasBearerToken);
        }
    }
}
