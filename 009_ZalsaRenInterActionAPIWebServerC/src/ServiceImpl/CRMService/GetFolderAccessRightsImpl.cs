/*
 * Returns the access rights of one folder. The folder id string is required and is parsed, then
 * both parts of its dual id are checked to be nonzero. Only then does the folder security director
 * load every access item for that folder. The model it returns is translated into the response's
 * AccessRights.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Translators;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.ServiceInfrastructure;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetFolderAccessRightsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<GetFolderAccessRightsImpl.Parameters, GetFolderAccessRightsResponse>
    {
        public class Parameters : BaseRequest
        {
            public string FolderId { get; set; }
        }

        public GetFolderAccessRightsResponse Execute(string token, Parameters request)
        {
            GetFolderAccessRightsResponse response = new GetFolderAccessRightsResponse();
            Initialize(token, request.RequestId);

            if (string.IsNullOrEmpty(request.FolderId))
            {
                // A null id and an empty id both count as missing, and nothing is parsed or looked
                // up in either case.
                throw new MissingArgumentException { ArgumentName = "FolderId" };
            }
            else
            {
                DomainId folderId = DomainId.Parse(request.FolderId);

                // A parsed id whose Aux or Source is zero is rejected as invalid before any
                // lookup. For example, an id whose Source is 0 fails even if its Aux is set.
                if (folderId.DualId.Aux == 0 || folderId.DualId.Source == 0)
                {
                    throw new InvalidArgumentException { ArgumentName = "FolderId" };
                }
                else
                {
                    FolderSecurityDirector folderSecurityDirector = RequestContext.Directors.FolderSecurityDirector;

                    // Reached only with a nonzero Aux and Source, so the director never sees an id
                    // rejected above.
                    FolderAccessRightsModel access = folderSecurityDirector.GetAllFolderAccessItemsByFolderId(folderId);

                    response.AccessRights = ServerObjectTranslator.Translate(access);
                }
            }

            return response;
        }
    }
}
