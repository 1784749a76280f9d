/*
 * Holds the header names a REST request uses for authentication: caller, authentication type, user
 * name, password, signature and timestamp, plus one header naming the user to act on behalf of.
 */
namespace ZalsaRen.InterAction.API.REST.Proxy.DefaultAuthProviders
{
    internal static class AuthorizationHeaderKeys
    {
        //REST API authorization header content constants
        public const string HmacCallerHeaderKey = "x-ln-caller";
        public const string HmacHeaderAuthTypeKey = "x-ln-authtype";
        public const string HmacHeaderPasswordKey = "x-ln-password";
        public const string HmacHeaderUserNameKey = "x-ln-username";
        public const string HmacDigitalSignatureHeaderKey = "x-ln-authentication";
        public const string HmacTimestampKey = "x-ln-timestamp";

        //impersonation support
        public const string ProxyForUserIdHeaderKey = "x-ln-proxyfor-userid";
    }
}
