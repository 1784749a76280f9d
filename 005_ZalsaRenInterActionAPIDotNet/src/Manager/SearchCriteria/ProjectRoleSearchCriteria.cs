using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ProjectRoleSearchCriteria : SearchCriteria<ProjectRoleSearchCriteriaData>
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public DomainId Id { get; set; }

        /// <summary>
        /// Gets or sets the module id.
        /// </summary>
        /// <value>The module id.</value>
        public DomainId ModuleId { get; set; }

        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        /// <value>The project id.</value>
        public DomainId ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the project type id.
        /// </summary>
        /// <value>The project type id.</value>
        public DomainId ProjectTypeId { get; set; }

        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(ProjectRoleSearchCriteriaData transportQueryFields)
        {
            // ModuleId is not a query field: RawProjectManager.FindProjectRoles sends it in the
            // request's URI.
            transportQueryFields.Id = GetValueAsString(this.Id);
            transportQueryFields.ProjectId = GetValueAsString(this.ProjectId);
            transportQueryFields.ProjectTypeId = GetValueAsString(this.ProjectTypeId);
        }

        /// <summary>
        /// Provides easy criteria creation for ProjectRoleSearchCriteria.
        /// </summary>
        public static class EasyCriteria
        {
            /// <summary>
            /// Creates a criteria that will search all project roles.
            /// </summary>
            public static ProjectRoleSearchCriteria All { get { return new ProjectRoleSearchCriteria(); } }
        }
    }
}
