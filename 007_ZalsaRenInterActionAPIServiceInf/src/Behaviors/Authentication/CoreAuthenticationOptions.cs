/*
 * Names the authentication choices a service call can be configured with, including members that
 * pair two schemes.
 */
namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    /// <summary>
    /// Available call authentication options.
    /// </summary>
    public enum CoreAuthenticationOptions
    {
        WINDOWS,
        WINDOWSHMAC,
        INTERACTIONHMAC,
        INTERACTIONHMACORWINDOWS,
        INTERACTIONHMACORWINDOWSHMAC
    }
}
