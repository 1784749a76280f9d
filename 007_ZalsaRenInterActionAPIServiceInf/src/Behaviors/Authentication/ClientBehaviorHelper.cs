using System;
using System.Configuration;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    /// <summary>
    /// Helpers shared with the client side: app settings and the HMAC signature made with the client's key.
    /// </summary>
    public static class ClientBehaviorHelper
    {
        /// <summary>
        /// Reads an appSettings value; a required key that is missing or empty throws.
        /// </summary>
        public static string GetConfigAppSettings(string key, bool required)
        {
            string value = ConfigurationManager.AppSettings[key];
            if (required && string.IsNullOrEmpty(value))
            {
                throw new SimpleErrorCodeException(ErrorCode.AppSettingsNotFoundInConfigFile, new ConfigurationErrorsException(key));
            }
            return value;
        }

        /// <summary>
        /// Same signature as BehaviorHelper.GenerateSignature, keyed with the HMAC key the client received.
        /// </summary>
        public static string GenerateSignature(string requestUri, string userName, string timestamp)
        {
            requestUri = requestUri.ToLowerInvariant();

            InterActionHMAC hmacProvider = new InterActionHMAC(userName);
            return hmacProvider.ComputeHash(BehaviorConstants.HmacKeyForClient, BehaviorHelper.BuildStrForSignature(requestUri, userName, timestamp));
        }
    }
}
