namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Core.Directors;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;

    /// <summary>
    ///   Find Task Statuses
    /// </summary>
    public class FindTaskStatusesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindTaskStatusesImpl.Parameters, FindTaskStatusesResponse>
    {
        /// <summary>
        ///   Execute the Find Task Status
        /// </summary>
        /// <param name="request"> The request. </param>
        /// <returns>The <see cref="FindTaskStatusesResponse"/>.</returns>
        public FindTaskStatusesResponse Execute(string token, Parameters request)
        {
            // The response is built up from the director result. Fields the director leaves null
            // stay unset.
            FindTaskStatusesResponse response = new FindTaskStatusesResponse();
            this.Initialize(token, request.RequestId);

            TaskStatusSearchCriteriaModel taskStatusSearchCriteria = null;

            if (request.SearchCriteria != null)
            {
                // Create it
                taskStatusSearchCriteria = new TaskStatusSearchCriteriaModel(request.SearchCriteria);
            }

            // Get the task director to call the directors
            TaskDirector taskDirector = this.RequestContext.Directors.TaskDirector;
            // When there are no criteria, a null model is passed and the director chooses what to
            // return.
            TaskDirector.FindTaskStatusResult findTaskStatusesResult = taskDirector.FindTaskStatuses(taskStatusSearchCriteria);

            if (findTaskStatusesResult.TaskStatuses != null)
            {
                response.TaskStatuses = ServerObjectTranslator.Translate(findTaskStatusesResult.TaskStatuses);
            }

            // A missing count is left null rather than reported as zero.
            if (findTaskStatusesResult.TotalCount.HasValue)
            {
                response.TotalCount = new int?(findTaskStatusesResult.TotalCount.Value);
            }

            return response;
        }

        /// <summary>
        ///   Request object requesting the Task Status Service
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            ///   Gets or sets Criteria
            /// </summary>
            public TaskStatusSearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
