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
    /// Service Impl for the DeleteActivityType service.
    /// </summary>
    public class DeleteActivityTypeImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteActivityTypeImpl.Parameters, DeleteActivityTypeResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteActivityTypeResponse Execute(
            string token,
            Parameters request)
        {
            // Deletes one activity type by id and answers with 200 OK.
            var response = new DeleteActivityTypeResponse();

            Initialize(token, request.RequestId);

            var deleteActivityTypeValidator = new DeleteActivityTypeTranslateValidator();
            // The request is validated before the id string is parsed into a DomainId.
            deleteActivityTypeValidator.Validate(request);

            var activityTypeId = DomainId.Parse(request.ActivityTypeId);

            var director = this.RequestContext.Directors.ActivityTypeDirector;

            // OK is set only if DeleteActivityType returns without throwing.
            director.DeleteActivityType(activityTypeId);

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
            public string ActivityTypeId
            {
                get;
                set;
            }
        }
    }
}
