using System;
using System.Collections.Generic;
using System.Text;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Represents a person / company that is associated with a project.
    /// </summary>
    public class ProjectMember
    {
        /// <summary>
        /// The project.
        /// </summary>
        public Project Project { get; internal set; }

        /// <summary>
        /// Indicates whether the project member is active.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// A description of the responsibility the member has.
        /// </summary>
        public string Responsibility { get; set; }

        /// <summary>
        /// Gets and sets the person/company which is a member of the project.
        /// </summary>
        public Contacts.Contact Contact { get; set; }

        /// <summary>
        /// The setter accepts any list, including null, and HasRole and RoleSummary would then
        /// throw.
        /// </summary>
        public IList<ProjectRole> Roles
        {
            get { return m_roles; }
            set { m_roles = value; }
        }

        IList<ProjectRole> m_roles = new DomainObjectList<ProjectRole>();

        /// <summary>
        /// Gets the display name of the contact.
        /// </summary>
        public string DisplayName { get; internal set; }

        /// <summary>
        /// Returns whether the contact has a specific role as part of the project.
        /// </summary>
        /// <param name="roleId">The ID of the role to check for.</param>
        /// <returns>true if the contact has the specified role as part of this project; otherwise false.</returns>
        public bool HasRole(DomainId roleId)
        {
            // Depends on ProjectRole equality matching by Id. A probe that carries only the Id
            // must equal the stored role.
            return Roles.Contains(new ProjectRole { Id = roleId });
        }

        /// <summary>
        /// Returns the role summary, that is the names of the contact's roles separated by commas.
        /// </summary>
        public string RoleSummary
        {
            get
            {
                StringBuilder result = new StringBuilder();
                // Locks the member itself while listing roles, so other code that locks this same
                // instance cannot run at the same time. It does not guard changes made through the
                // Roles list directly.
                lock (this)
                {
                    foreach (ProjectRole role in Roles)
                    {
                        if (result.Length > 0)
                            result.Append(", ");
                        // Gives for example "Partner, Client Contact". An empty role list gives an
                        // empty string.
                        result.Append(role.Name);
                    }
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// Gets a displayable representation of the ProjecMember object.
        /// </summary>
        /// <returns>The display name representation of the mamber.</returns>
        public override string ToString()
        {
            // Throws when Contact is null. DisplayName is not used here.
            return Contact.DisplayName;
        }
    }
}
