/*
 * Returns the API's authentication settings: three application defaults, for the HMAC key, the
 * public encryption key and the authentication method, each read through
 * ServiceHostUtil.RetrieveAppDefault into a new response. Unlike the CRM handlers, Execute takes
 * no token and calls no Initialize.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Data.Adapters;
using ZalsaRen.InterAction.API.Data.DataSets;
using ZalsaRen.InterAction.API.Data.Enumeration;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Security.Authentication;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl
{
    public class GetAuthenticationConfigurationImpl
    {
        public Transport.Responses.GetAuthenticationConfigurationResponse Execute()
        {
            var response = GetAuthenticationConfiguration();

            return response;
        }

        private Transport.Responses.GetAuthenticationConfigurationResponse GetAuthenticationConfiguration()
        {
            // Builds a fresh response on each call, reading the three defaults every time; nothing
            // is cached in this class.
            return new Transport.Responses.GetAuthenticationConfigurationResponse()
            {
                HMACKey = ServiceHostUtil.RetrieveAppDefault(InterActionConstants.ApplicationDefaultId.APIHMACKey),
                APIPublicKeyForEncryption = ServiceHostUtil.RetrieveAppDefault(InterActionConstants.ApplicationDefaultId.APIPublicKeyForEncryption),
                AuthenticationMode = ServiceHostUtil.RetrieveAppDefault(InterActionConstants.ApplicationDefaultId.APIAuthMethod)
            };
        }
    }
}
