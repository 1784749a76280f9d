namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Provides the project access rights for the logged in user.
    /// </summary>
    public class MyProjectAccessRights : DomainObject
    {
        /// <summary>
        /// ProjectAccessRights object.
        /// </summary>
        public ProjectAccessRights ProjectAccessRights { get; set; }
    }
}
