using System;
using System.ServiceModel;


namespace ZalsaRen.InterAction.API.Common.ServiceModel
{
    /// <summary>
    /// Support for common endpoint configuration scenarios in different project modules
    /// </summary>
    public static class EndpointUtilities
    {
        /// <summary>
        /// The type of endpoint being configured
        /// </summary>
        public enum TargetEndpointTypeValue
        {
            /// <summary>
            /// A client of a general-purpose interface service, for default settings
            /// </summary>
            Default,
            /// <summary>
            /// A client of the Configuration Service
            /// </summary>
            ConfigurationClient,
            /// <summary>
            /// A RESTful web service running as the Configuration Service
            /// </summary>
            ConfigurationServer,
            Configuration = ConfigurationClient,
            Unspecified = Default,
            SSO = 3
        }

        /// <summary>
        /// Generate web service bindings for client endpoints expecting JSON content for the specified endpoint type
        /// </summary>
        /// <param name="TargetEndpointType">The type of endpoint being consumed</param>
        /// <param name="bUseHttps">True to use the HTTPS protocol, false to use HTTP</param>
        /// <returns></returns>
        public static WebHttpBinding CreateWebHttpClientBinding(TargetEndpointTypeValue TargetEndpointType, bool bUseHttps)
        {
            // A singleton instance
            EndpointBindingMetadata endpointBinding = EndpointBindingMetadata.GetInstance();

            // The binding to configure
            EndpointBindingMetadata.WebHttpBindingMetadata webHttpBindingMetadata;

            // Only ConfigurationClient gets its own settings; ConfigurationServer and Default both
            // fall through to the shared defaults from the singleton.
            switch (TargetEndpointType)
            {
                case TargetEndpointTypeValue.ConfigurationClient:
                    // A fresh metadata object is built here, so none of the stored defaults
                    // (timeouts, quotas, cookies) apply to configuration clients; every unset
                    // value keeps the WCF default.
                    webHttpBindingMetadata = new EndpointBindingMetadata.WebHttpBindingMetadata();
                    // Transport mode needs an https address and None needs http, so bUseHttps has
                    // to match the scheme of the endpoint address or opening the channel fails.
                    webHttpBindingMetadata.Security.Mode = (bUseHttps) ? WebHttpSecurityMode.Transport : WebHttpSecurityMode.None;
                    // Setting no client credential explicitly keeps this binding from picking up
                    // any credential type a default might otherwise carry.
                    webHttpBindingMetadata.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                    break;
                default:
                    // General purpose default settings
                    webHttpBindingMetadata = endpointBinding.WebHttpBindingDefaults;
                    break;
            }
            // Both branches feed the same copier, so adding a setting here only takes effect if
            // CreateWebHttpBinding also copies it.
            return CreateWebHttpBinding(webHttpBindingMetadata);
        }

        /// <summary>
        /// Generate web service bindings for server endpoints exposing JSON content
        /// </summary>
        /// <returns></returns>
        public static WebHttpBinding CreateWebHttpServerBinding()
        {
            // A singleton instance
            EndpointBindingMetadata endpointBinding = EndpointBindingMetadata.GetInstance();
            // The server uses the same stored defaults as a Default client, so a change to those
            // defaults affects both sides at once.
            return CreateWebHttpBinding(endpointBinding.WebHttpBindingDefaults);
        }

        /// <summary>
        /// Generate expected configuration values on a WebHttpBinding configuration
        /// </summary>
        /// <param name="webHttpBindingMetadata">The method of configuration</param>
        /// <returns>The generated binding with which one can configure an endpoint</returns>
        private static WebHttpBinding CreateWebHttpBinding(EndpointBindingMetadata.WebHttpBindingMetadata webHttpBindingMetadata)
        {
            // The binding to configure
            WebHttpBinding webHttpBinding = new WebHttpBinding();
            // Apply the matching values set in 'webHttpBindingMetadata' to the actual web http binding
            if (webHttpBindingMetadata.AllowCookies != null)
                webHttpBinding.AllowCookies = webHttpBindingMetadata.AllowCookies.Value;
            // Each setting is applied only when it has a value, so a null in the metadata leaves
            // the WCF default in place instead of overwriting it with zero or false.
            if (webHttpBindingMetadata.BypassProxyOnLocal != null)
                webHttpBinding.BypassProxyOnLocal = webHttpBindingMetadata.BypassProxyOnLocal.Value;
            if (webHttpBindingMetadata.CloseTimeout != null)
                webHttpBinding.CloseTimeout = webHttpBindingMetadata.CloseTimeout.Value;
            if (webHttpBindingMetadata.HostNameComparisonMode != null)
                webHttpBinding.HostNameComparisonMode = webHttpBindingMetadata.HostNameComparisonMode.Value;

            // MaxReceivedMessageSize is checked by WCF against MaxBufferSize, which is never set
            // here; in buffered mode a larger received size than the buffer size is rejected when
            // the binding is used.
            if (webHttpBindingMetadata.MaxBufferPoolSize != null)
                webHttpBinding.MaxBufferPoolSize = webHttpBindingMetadata.MaxBufferPoolSize.Value;
            if (webHttpBindingMetadata.MaxReceivedMessageSize != null)
                webHttpBinding.MaxReceivedMessageSize = webHttpBindingMetadata.MaxReceivedMessageSize.Value;
            if (webHttpBindingMetadata.OpenTimeout != null)
                webHttpBinding.OpenTimeout = webHttpBindingMetadata.OpenTimeout.Value;
            if (webHttpBindingMetadata.ReceiveTimeout != null)
                webHttpBinding.ReceiveTimeout = webHttpBindingMetadata.ReceiveTimeout.Value;
            if (webHttpBindingMetadata.SendTimeout != null)
                webHttpBinding.SendTimeout = webHttpBindingMetadata.SendTimeout.Value;
            if (webHttpBindingMetadata.UseDefaultWebProxy != null)
                webHttpBinding.UseDefaultWebProxy = webHttpBindingMetadata.UseDefaultWebProxy.Value;

            // The metadata name MaxByteArrayContentLength maps onto the reader quota
            // MaxArrayLength; the names differ but this is the only array limit copied.
            if (webHttpBindingMetadata.ReaderQuotas.MaxByteArrayContentLength != null)
                webHttpBinding.ReaderQuotas.MaxArrayLength = webHttpBindingMetadata.ReaderQuotas.MaxByteArrayContentLength.Value;
            if (webHttpBindingMetadata.ReaderQuotas.MaxBytesPerRead != null)
                webHttpBinding.ReaderQuotas.MaxBytesPerRead = webHttpBindingMetadata.ReaderQuotas.MaxBytesPerRead.Value;
            if (webHttpBindingMetadata.ReaderQuotas.MaxDepth != null)
                webHttpBinding.ReaderQuotas.MaxDepth = webHttpBindingMetadata.ReaderQuotas.MaxDepth.Value;
            if (webHttpBindingMetadata.ReaderQuotas.MaxNameTableCharCount != null)
                webHttpBinding.ReaderQuotas.MaxNameTableCharCount = webHttpBindingMetadata.ReaderQuotas.MaxNameTableCharCount.Value;
            if (webHttpBindingMetadata.ReaderQuotas.MaxStringContentLength != null)
                webHttpBinding.ReaderQuotas.MaxStringContentLength = webHttpBindingMetadata.ReaderQuotas.MaxStringContentLength.Value;

            // Security values are applied last, after the transport and quota settings, and only
            // the transport part of security is carried over.
            if (webHttpBindingMetadata.Security.Mode != null)
                webHttpBinding.Security.Mode = webHttpBindingMetadata.Security.Mode.Value;
            if (webHttpBindingMetadata.Security.Transport.ClientCredentialType != null)
                webHttpBinding.Security.Transport.ClientCredentialType = webHttpBindingMetadata.Security.Transport.ClientCredentialType.Value;
            if (webHttpBindingMetadata.Security.Transport.ProxyCredentialType != null)
                webHttpBinding.Security.Transport.ProxyCredentialType = webHttpBindingMetadata.Security.Transport.ProxyCredentialType.Value;
            // Realm is a string, so an empty one is treated the same as null and leaves the
            // binding's realm unchanged.
            if (!String.IsNullOrEmpty(webHttpBindingMetadata.Security.Transport.Realm))
                webHttpBinding.Security.Transport.Realm = webHttpBindingMetadata.Security.Transport.Realm;

            return webHttpBinding;
        }
    }
}
