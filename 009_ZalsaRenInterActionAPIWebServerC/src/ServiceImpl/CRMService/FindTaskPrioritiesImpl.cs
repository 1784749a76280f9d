/*
 * Serves a find-task-priorities request. It sets up the request context from the token and request
 * id, and converts the optional transport search criteria into a core model. It then asks the task
 * director for matching priorities and copies the translated list and any total count into a fresh
 * response.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Core.Directors;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;

    /// <summary>
    ///   Find Task Priorities
    /// </summary>
    public class FindTaskPrioritiesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindTaskPrioritiesImpl.Parameters, FindTaskPrioritiesResponse>
    {
        /// <summary>
        ///   Execute the Find Task Priorities Service
        /// </summary>
        /// <param name="request"> The request. </param>
        /// <returns>The <see cref="FindTaskPrioritiesResponse"/>.</returns>
        public FindTaskPrioritiesResponse Execute(string token, Parameters request)
        {
            FindTaskPrioritiesResponse findTaskPrioritiesResponse = new FindTaskPrioritiesResponse();
            // Initialize runs before any director is reached through RequestContext.
            this.Initialize(token, request.RequestId);

            // Stays null when the request carries no criteria, and that null is handed to the
            // director unchanged.
            TaskPrioritySearchCriteriaModel taskPrioritySearchCriteria = null;

            if (request.SearchCriteria != null)
            {
                // Create it
                taskPrioritySearchCriteria = new TaskPrioritySearchCriteriaModel(request.SearchCriteria);
            }

            // Get the task director to call the directors
            TaskDirector taskDirector = this.RequestContext.Directors.TaskDirector;
            // The result holds both the priority list and an optional total count, and each is
            // copied separately below.
            TaskDirector.FindTaskPriorityResult findTaskPrioritiesResult = taskDirector.FindTaskPriorities(taskPrioritySearchCriteria);

            // A null list leaves the response's TaskPriorities unset rather than empty.
            if (findTaskPrioritiesResult.TaskPriorities != null)
            {
                findTaskPrioritiesResponse.TaskPriorities = ServerObjectTranslator.Translate(findTaskPrioritiesResult.TaskPriorities);
            }

            // Copied only when present, so a count of 7 becomes TotalCount 7, while a missing
            // count leaves TotalCount unset.
            if (findTaskPrioritiesResult.TotalCount.HasValue)
            {
                findTaskPrioritiesResponse.TotalCount = new int?(findTaskPrioritiesResult.TotalCount.Value);
            }

            return findTaskPrioritiesResponse;
        }

        /// <summary>
        ///   Request object requesting the Task Priority Service
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            ///   Gets or sets Criteria
            /// </summary>
            public TaskPrioritySearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
