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
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Service Impl for the DeleteFolder service.
    /// </summary>
    public class DeleteFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteFolderImpl.Parameters, DeleteFolderResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteFolderResponse Execute(
            string token,
            Parameters request)
        {
            // Deletes a folder by id, with an optional delete action, and answers with 200 OK.
            var response = new DeleteFolderResponse();

            Initialize(token, request.RequestId);

            var deleteFolderValidator = new DeleteFolderTranslateValidator();
            deleteFolderValidator.Validate(request);

            var folderId = DomainId.Parse(request.FolderId);
            // Unknown is the value passed when the caller gives no DeleteAction.
            var deleteAction = DeleteActionIndicator.Unknown;
            if (!String.IsNullOrEmpty(request.DeleteAction))
            {
                // A non-empty DeleteAction must parse as a DeleteActionIndicator, so an
                // unrecognised name fails here, before the director is called.
                deleteAction = ExtensibleEnum<DeleteActionIndicator>.Parse(request.DeleteAction);
            }

            var director = RequestContext.Directors.FolderDirector;

            director.DeleteFolder(folderId, deleteAction);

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
            public string FolderId
            {
                get;
                set;
            }

            public string DeleteAction
            {
                get;
                set;
            }
        }
    }
}
