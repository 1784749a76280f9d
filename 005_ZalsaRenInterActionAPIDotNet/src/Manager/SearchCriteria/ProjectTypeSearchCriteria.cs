/*
 * Search criteria for project types, whose PopulateTransportQueryFields override copies the id and
 * module id into ProjectTypeSearchCriteriaData as strings through GetValueAsString.
 */
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ProjectTypeSearchCriteria : SearchCriteria<ProjectTypeSearchCriteriaData>
    {
        public Interface.Foundation.Common.DomainId Id { get; set; }
        public Interface.Foundation.Common.DomainId ModuleId { get; set; }

        public static class EasyCriteria
        {
            public static ProjectTypeSearchCriteria All
            {
                // Each read builds a new instance with nothing set, so a caller can change it
                // without affecting any other caller.
                get { return new ProjectTypeSearchCriteria(); }
            }
        }

        protected override void PopulateTransportQueryFields(ProjectTypeSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = this.GetValueAsString(Id);
            transportQueryFields.ModuleId = this.GetValueAsString(ModuleId);
        }
    }

}
