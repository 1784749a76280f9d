using System.Linq;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Service Impl for the DeleteActivityTypeGroup service.
    /// </summary>
    public class DeleteActivityTypeGroupImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteActivityTypeGroupImpl.Parameters, DeleteActivityTypeGroupResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteActivityTypeGroupResponse Execute(
            string token,
            Parameters request)
        {
            // Deletes one activity type group by id and answers with 200 OK.
            var response = new DeleteActivityTypeGroupResponse();

            Initialize(token, request.RequestId);

            var deleteActivityTypeGroupValidator = new DeleteActivityTypeGroupTranslateValidator();
            // Validation comes before parsing so a malformed ActivityTypeGroupId is rejected by
            // the validator and not by Parse.
            deleteActivityTypeGroupValidator.Validate(request);

            var activityTypeGroupId = DomainId.Parse(request.ActivityTypeGroupId);

            var director = this.RequestContext.Directors.ActivityTypeGroupDirector;

            // Whether groups that still hold types can be removed is decided inside the director.
            director.DeleteActivityTypeGroup(activityTypeGroupId);

            response.HttpStatusCode = (int)System.Net.HttpStatusCode.OK;
            return response;
        }



        /// <summary>
        /// Contains the parameters from the request for this
        /// service. Contains those parameters that come from
        /// the uri as well as those that come from the request
        /// body (stream/file).
        /// </summary>
        public class Parameters : BaseRequest
        {
            public string ActivityTypeGroupId
            {
                get;
                set;
            }

        }
    }
}
