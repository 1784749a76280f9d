/*
 * Serves a task type search: the optional transport criteria become a core criteria model, the
 * task director runs the search, and the types and total count it finds are copied into a new
 * response. Criteria that were not sent reach the director as null. A null type list or a null
 * total count leaves that response field as the response was constructed.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Translators;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.ServiceInfrastructure;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindTaskTypesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindTaskTypesImpl.Parameters, FindTaskTypesResponse>
    {
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Optional; when null the director receives null criteria rather than an empty model.
            /// </summary>
            public TaskTypeSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindTaskTypesResponse Execute(string token, Parameters request)
        {
            FindTaskTypesResponse response = new FindTaskTypesResponse();
            Initialize(token, request.RequestId);

            TaskTypeSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new TaskTypeSearchCriteriaModel(request.SearchCriteria);
            }

            TaskDirector taskDirector = RequestContext.Directors.TaskDirector;
            TaskDirector.FindTaskTypeResult result = taskDirector.FindTaskTypes(searchCriteria);

            if (result.TaskTypes != null)
            {
                response.TaskTypes = ServerObjectTranslator.Translate(result.TaskTypes);
            }

            if (result.TotalCount != null)
            {
                // TotalCount is nullable on the result, so Value is read only after the null
                // check; when it is absent the response keeps the value it was constructed with.
                response.TotalCount = result.TotalCount.Value;
            }

            return response;
        }
    }
}
