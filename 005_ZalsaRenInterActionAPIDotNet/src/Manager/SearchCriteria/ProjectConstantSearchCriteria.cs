/*
 * Project-constant criteria filtering by id and project type id. Both are written to the transport
 * request through the base GetValueAsString helper whether or not they are set.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ProjectConstantSearchCriteria : SearchCriteria<ProjectConstantSearchCriteriaData>, IBasicCriteria
    {
        public DomainId ProjectTypeId { get; set; }

        public DomainId Id { get; set; }

        protected override void PopulateTransportQueryFields(ProjectConstantSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = GetValueAsString(Id);
            transportQueryFields.ProjectTypeId = GetValueAsString(ProjectTypeId);
        }
    }
}
