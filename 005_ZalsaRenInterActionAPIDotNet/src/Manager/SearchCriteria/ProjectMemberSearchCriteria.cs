using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ProjectMemberSearchCriteria : SearchCriteria<ProjectMemberSearchCriteriaData>
    {
        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        /// <value>The project id.</value>
        public DomainId ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the contact ids.
        /// </summary>
        /// <value>The contact ids.</value>
        public List<DomainId> ContactIds { get; set; } 

        /// <summary>
        /// Gets or sets the type of the contact entity.
        /// </summary>
        /// <value>The type of the contact entity.</value>
        public Nullable<ContactEntityTypeIndicator> ContactEntityType { get; set; }

        /// <summary>
        /// Gets or sets the role id.
        /// </summary>
        /// <value>The role id.</value>
        public DomainId RoleId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether include inactive items.
        /// </summary>
        /// <value><c>true</c> if include inactive items; otherwise, <c>false</c>.</value>
        public Nullable<bool> IncludeInactive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [key roles only].
        /// </summary>
        /// <value><c>true</c> if [key roles only]; otherwise, <c>false</c>.</value>
        public Nullable<bool> KeyRolesOnly { get; set; }

        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(ProjectMemberSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.ProjectId = GetValueAsString(this.ProjectId);

            // Both a null list and an empty list leave ContactIds unset, so an empty list does not
            // mean "match no contacts".
            if (this.ContactIds != null && this.ContactIds.Count > 0)
            {
                transportQueryFields.ContactIds = this.ContactIds.ConvertAll(id => id.ToString());
            }
            transportQueryFields.ContactEntityType = GetValueAsString(this.ContactEntityType);
            // RoleId is sent as the role type id in the request.
            transportQueryFields.RoleTypeId = GetValueAsString(this.RoleId);
            transportQueryFields.IncludeInactive = this.IncludeInactive;
            transportQueryFields.KeyRolesOnly = this.KeyRolesOnly;
        }
    }
}
