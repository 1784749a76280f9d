namespace ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders.Configuration
{
    /// <summary>
    /// Configuration handed to a client authentication interceptor; the default one reads its
    /// settings from app settings or the server, so it carries nothing.
    /// </summary>
    public class ClientAuthProviderConfig
    {
    }
}
