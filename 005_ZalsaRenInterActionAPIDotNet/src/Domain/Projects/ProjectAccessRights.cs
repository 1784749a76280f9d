using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Provides project access rights entities.
    /// </summary>
    public class ProjectAccessRights
    {
        /// <summary>
        /// List of ProjectAccessRight objects.
        /// </summary>
        public List<ProjectAccessRight> SecurityGroupAccess { get; set; }

        /// <summary>
        /// ProjectAccessRight object.
        /// </summary>
        public ProjectAccessRight MemberAccess { get; set; }

        /// <summary>
        /// ProjectAccessRight object.
        /// </summary>
        public ProjectAccessRight ActivityAccess { get; set; }

        /// <summary>
        /// ProjectAccessRight object.
        /// </summary>
        public ProjectAccessRight OwnMemberAccess { get; set; }

        /// <summary>
        /// ProjectAccessRight object.
        /// </summary>
        public ProjectAccessRight WebPartAccess { get; set; }

        /// <summary>
        /// ProjectAccessRight object.
        /// </summary>
        public ProjectAccessRight ProjectSecurityAccess { get; set; }

        /// <summary>
        /// ProjectAccessRight object.
        /// </summary>
        public ProjectAccessRight DeleteAccess { get; set; }
    }
}
