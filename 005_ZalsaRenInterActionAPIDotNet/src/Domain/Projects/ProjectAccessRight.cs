namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Provides project access rights entities.
    /// </summary>
    public class ProjectAccessRight
    {
        /// <summary>
        /// Indicates if view is allowed
        /// </summary>
        public bool? IsViewAllowed { get; set; }

        /// <summary>
        /// Indicates if edit is allowed
        /// </summary>
        public bool? IsEditAllowed { get; set; }
    }
}
