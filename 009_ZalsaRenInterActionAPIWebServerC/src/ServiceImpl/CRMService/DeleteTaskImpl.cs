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
    /// Service Impl for the DeleteTask service.
    /// </summary>
    public class DeleteTaskImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteTaskImpl.Parameters, DeleteTaskResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteTaskResponse Execute(
            string token,
            Parameters request)
        {
            // Deletes one task by id. The response gets no explicit status here.
            var response = new DeleteTaskResponse();

            Initialize(token, request.RequestId);


            var director = RequestContext.Directors.TaskDirector;

            // TaskId is parsed directly, with no validator before it, so a bad id fails inside
            // DomainId.Parse.
            director.DeleteTask(DomainId.Parse(request.TaskId));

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
            public string TaskId
            {
                get;
                set;
            }
        }
    }
}
