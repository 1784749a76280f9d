/*
 * Criteria for walking relationships from a starting project, optionally narrowed by relationship
 * type and module.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ProjectRelationshipSearchCriteria : SearchCriteria<ProjectRelationshipSearchCriteriaData>
    {
        public Project StartingProject { get; set; }

        public ProjectRelationshipType ProjectRelationshipType { get; set; }

        public DomainId ModuleId { get; set; }

        protected override void PopulateTransportQueryFields(ProjectRelationshipSearchCriteriaData transportQueryFields)
        {
            // StartingProject and its Id must both be set; a null in either throws
            // NullReferenceException here.
            transportQueryFields.StartingProjectId = this.StartingProject.Id.ToString();

            // A type object without an Id is treated like no type and the field stays unset, as
            // does ModuleId when it is null.
            if (this.ProjectRelationshipType != null && this.ProjectRelationshipType.Id != null)
            {
                transportQueryFields.ProjectRelationshipTypeId = this.ProjectRelationshipType.Id.ToString();
            }

            if (this.ModuleId != null)
            {
                transportQueryFields.ModuleId = this.ModuleId.ToString();
            }
        }
    }
}
