/*
 * Search criteria for tasks that copies a task id, milestone id and project id into
 * TaskSearchCriteriaData as strings through GetValueAsString.
 */
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class TaskSearchCriteria : SearchCriteria<TaskSearchCriteriaData>
    {
        public Interface.Foundation.Common.DomainId Id { get; set; }
        public Interface.Foundation.Common.DomainId MilestoneId { get; set; }
        public Interface.Foundation.Common.DomainId ProjectId { get; set; }
        public bool? FromProjectMilestones { get; set; }

        protected override void PopulateTransportQueryFields(TaskSearchCriteriaData transportQueryFields)
        {
            // Each id goes through GetValueAsString because the transport fields are strings.
            transportQueryFields.Id = this.GetValueAsString(Id);
            transportQueryFields.MilestoneId = this.GetValueAsString(MilestoneId);
            transportQueryFields.ProjectId = this.GetValueAsString(ProjectId);

        }
    }

}
