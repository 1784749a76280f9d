namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System.Collections.Generic;

    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;

    /// <summary>
    ///   The find task groups service implementation.
    /// </summary>
    public class FindTaskGroupsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindTaskGroupsImpl.Parameters, FindTaskGroupsResponse>
    {
        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <param name="request">
        /// The request.
        /// </param>
        public FindTaskGroupsResponse Execute(string token, Parameters request)
        {
            // The request's SearchCriteria is never read. Every call returns all task groups,
            // whatever filter is sent.
            this.Initialize(token, request.RequestId);

            IList<TaskGroupModel> taskGroups = this.RequestContext.Directors.TaskGroupDirector.FindAllTaskGroups();

            return new FindTaskGroupsResponse() { TaskGroups = ServerObjectTranslator.Translate(taskGroups) };
        }

        /// <summary>
        ///   The parameter request.
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            ///   Gets or sets SearchCriteria
            /// </summary>
            public TaskGroupSearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
