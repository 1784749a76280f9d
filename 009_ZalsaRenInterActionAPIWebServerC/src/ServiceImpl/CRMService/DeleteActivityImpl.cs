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
    /// Service Impl for the DeleteActivity service.
    /// </summary>
    public class DeleteActivityImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteActivityImpl.Parameters, DeleteActivityResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteActivityResponse Execute(
            string token,
            Parameters request)
        {
            // Deletes one activity by id and answers with 200 OK.
            var response = new DeleteActivityResponse();

            Initialize(token, request.RequestId);

            var deleteActivityValidator = new DeleteActivityTranslateValidator();
            // The validator runs before DomainId.Parse, so Parse only sees an id that has already
            // been checked.
            deleteActivityValidator.Validate(request);

            var activityId = DomainId.Parse(request.ActivityId);

            var director = this.RequestContext.Directors.ActivityDirector;

            // 200 OK is set only after DeleteActivity returns. A failure throws past the status
            // assignment.
            director.DeleteActivity(activityId);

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
            public string ActivityId
            {
                get;
                set;
            }
        }
    }
}
