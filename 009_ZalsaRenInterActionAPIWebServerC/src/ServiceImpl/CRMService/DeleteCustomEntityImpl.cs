/*
 * Deletes one custom entity. The Id string is validated as a required Int32 domain id, then parsed
 * and passed to the custom entity director together with EntityIdentifier as received. No status
 * code or other field is set on the response here.
 */
using System;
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
using ZalsaRen.InterAction.API.Core.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Service Impl for the DeleteCustomEntity service.
    /// </summary>
    public class DeleteCustomEntityImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteCustomEntityImpl.Parameters, DeleteCustomEntityResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteCustomEntityResponse Execute(
            string token,
            Parameters request)
        {
            var response = new DeleteCustomEntityResponse();

            Initialize(token, request.RequestId);

            SimpleTranslateValidator validator = new SimpleTranslateValidator();
            // Only Id is checked; EntityIdentifier reaches the director exactly as received,
            // including when null or empty.
            validator.ValidateDomainIdArgument(request.Id, "Id", DomainId.IdType.Int32, RequiredIndicator.True);

            var director = RequestContext.Directors.CustomEntityDirector;

            // Parsing follows the Int32 check above on the same Id string.
            director.DeleteCustomEntity(DomainId.Parse(request.Id), request.EntityIdentifier);

            return response;
        }
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// A numeric id string, checked as a required Int32 before it is parsed.
            /// </summary>
            public string Id
            {
                get;
                set;
            }

            /// <summary>
            /// Forwarded unchanged to DeleteCustomEntity; no check is made on it in this class.
            /// </summary>
            public string EntityIdentifier
            {
                get;
                set;
            }
        }
    }
}
