/*
 * Handles an add-folder request: it validates the request, translates the transport folder into a
 * FolderModel for an add, optionally translates access rights and parses a folder template id, and
 * hands all three to the folder director. OKToAddContactTypes is copied onto that director just
 * before the add, and the response carries the new folder id with HTTP 201 Created.
 */
using System;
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
using ZalsaRen.InterAction.API.Data.Enumeration;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddFolderImpl.Parameters, AddFolderResponse>
    {
        /// <summary>
        /// Copied onto the folder director on every Execute call, so it must be set before Execute
        /// for it to apply.
        /// </summary>
        public bool OKToAddContactTypes { get; set; }

        public AddFolderResponse Execute(string token, Parameters request)
        {
            var response = new AddFolderResponse();

            // Runs with the token and request id before RequestContext is read for the director
            // below.
            Initialize(token, request.RequestId);

            var addFolderValidator = new AddFolderTranslateValidator();
            addFolderValidator.Validate(request);

            FolderModel folderModel = ServerObjectTranslator.Translate(request.Folder, ActionType.Add);

            FolderAccessRightsModel folderAccessRightsModel = null;

            //if the request comes in null, then we just use the default
            if (request.AccessRights != null)
            {
                folderAccessRightsModel = ServerObjectTranslator.Translate(request.AccessRights);
            }

            DomainId folderTemplateId = null;

            // A null or empty template id leaves folderTemplateId null, and AddFolder receives
            // that null as is.
            if (!String.IsNullOrEmpty(request.FolderTemplateId))
            {
                folderTemplateId = DomainId.Parse(request.FolderTemplateId);
            }

            var director = RequestContext.Directors.FolderDirector;

            director.OKToAddContactTypes = OKToAddContactTypes;

            director.AddFolder(folderModel, folderAccessRightsModel, folderTemplateId);

            //Set the return value for FolderID
            response.FolderId = folderModel.FolderId.ToString();
            response.HttpStatusCode = (int)System.Net.HttpStatusCode.Created;
            return response;
        }

        public class Parameters : BaseRequest
        {
            public FolderData Folder
            {
                get;
                set;
            }

            public FolderAccessRightsData AccessRights
            {
                get;
                set;
            }

            public string FolderTemplateId
            {
                get;
                set;
            }
        }
    }
}
