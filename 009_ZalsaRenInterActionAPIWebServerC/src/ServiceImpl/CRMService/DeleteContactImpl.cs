using System.Linq;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;
using Interface.Foundation.Data;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Service Impl for the DeleteContact service.
    /// </summary>
    public class DeleteContactImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteContactImpl.Parameters, DeleteContactResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteContactResponse Execute(
            string token,
            Parameters request)
        {
            // Deletes one contact by id and answers with 200 OK.
            var response = new DeleteContactResponse();

            Initialize(token, request.RequestId);

            var deleteContactValidator = new DeleteContactTranslateValidator();
            // The contact id is validated before it is parsed and passed to the director.
            deleteContactValidator.Validate(request);

            var contactId = DomainId.Parse(request.ContactId);

            var director = this.RequestContext.Directors.ContactDirector;

            // Any failure in DeleteContact propagates, and the OK status below is never set.
            director.DeleteContact(contactId);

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
            public string ContactId
            {
                get;
                set;
            }
        }
    }

}
