// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum AuthenticationType
    {
        NamePassword = 0,
        IntegratedWindows = 1,
        /// <summary>
        /// Authenticate the <see cref="ZalsaRen.InterAction.API.Common.APIConfiguration.ConnectionTypeName"/> against the specified resource server and only verify that the authentication server is the ZalsaRen InterAction
        /// authentication server using the <see cref="ZalsaRen.InterAction.API.Common.APIConfiguration.APIPublicKey"/>.
        /// This method would typically be used only to verify that the authentication server is the ZalsaRen InterAction
        /// authentication server and the user is a valid user. The intended usage case is when the <see cref="ConnectionSettings"/>
        /// will be cached for use by other client applications to specify their connection parameters.
        /// </summary>
        None = 2,
        Windows = IntegratedWindows,
        UserNamePassword = NamePassword,
        InterAction = NamePassword,
        InterActionLogin = NamePassword,
        InteractionSecureHash = NamePassword,
        NotSet = None,
        AnonymousAllowed = None,
        Anonymous = None,
        WindowsUsingHMAC = 3,
    }
}
