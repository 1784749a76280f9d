using System.Linq;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Service Impl for the DeleteMilestone service.
    /// </summary>
    public class DeleteMilestoneImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteMilestoneImpl.Parameters, DeleteMilestoneResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteMilestoneResponse Execute(
            string token,
            Parameters request)
        {
            // Deletes one milestone by id. The response gets no explicit status here.
            var response = new DeleteMilestoneResponse();

            Initialize(token, request.RequestId);

            
            var director = RequestContext.Directors.MilestoneDirector;

            // MilestoneId goes straight to DomainId.Parse, so any format check rests on Parse
            // alone.
            director.DeleteMilestone(DomainId.Parse(request.MilestoneId));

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
            public string MilestoneId
            {
                get;
                set;
            }
        }
    }
}
