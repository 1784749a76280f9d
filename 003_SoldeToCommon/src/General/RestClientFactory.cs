/*
 * Builds RestSharp clients for a base URL. Each client uses the system proxy with the user's
 * default network credentials, a 30 second timeout and Newtonsoft.Json serialization. Exceptions
 * are logged and then thrown again.
 */
using RestSharp;
using RestSharp.Serializers;
using RestSharp.Serializers.NewtonsoftJson;
using System;
using System.Net;

namespace SoldeTo.Common.General
{
    public class RestClientFactory
    {
        public static RestClient Create(string baseUrl)
        {
            try
            {
                IWebProxy proxy = WebRequest.GetSystemWebProxy();
                proxy.Credentials = CredentialCache.DefaultNetworkCredentials;

                var options = new RestClientOptions(baseUrl)
                {
                    Timeout = TimeSpan.FromMilliseconds(30000),
                    Proxy = proxy
                };

                return new RestClient(options, null,
                    configureSerialization: s => s.UseNewtonsoftJson()
                    );
            }
            catch (Exception e)
            {
                Logger.LogException(e);
                throw e;
            }
        }
    }
}
