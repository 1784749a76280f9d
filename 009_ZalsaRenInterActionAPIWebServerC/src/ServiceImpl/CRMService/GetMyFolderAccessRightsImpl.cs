/*
 * Returns the current user's access rights for a set of folders. Execute first initializes the
 * request context. It then validates each supplied folder id string and converts it into a folder
 * DomainId. It passes that list to the FolderDirector and translates the returned models into
 * transport objects for the response.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System.Collections.Generic;
    using Core.Exceptions;
    using Core.Translators;
    using Transport.Requests;
    using Transport.Responses;
    using Validators;

    public class GetMyFolderAccessRightsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<GetMyFolderAccessRightsImpl.Parameters, GetMyFolderAccessRightsResponse>
    {
        public GetMyFolderAccessRightsResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);
            // This stays null when the request has no FolderIds, so the director receives null
            // rather than an empty list.
            List <Interface.Foundation.Common.DomainId> folderIds = null;
            if (request.FolderIds != null)
            {
                folderIds = new List<Interface.Foundation.Common.DomainId>();
                SimpleTranslateValidator validator = new SimpleTranslateValidator();
                int index = 0;
                foreach (var item in request.FolderIds)
                {
                    // Each id is validated as optional. Any entry for which the validator returns
                    // null is skipped, but index still advances. That keeps each label matched to
                    // its original position: for example, the third entry is reported as
                    // FolderId[2].
                    var folderId = validator.ValidateDomainIdArgument(item, "FolderId["+ index.ToString() + "]", Interface.Foundation.Common.DomainId.IdType.Folder, Core.Validators.RequiredIndicator.Optional);
                    if (folderId != null)  folderIds.Add(folderId);
                    index++;
                }
            }
            Core.Directors.FolderDirector folderDirector = RequestContext.Directors.FolderDirector;
            var models = folderDirector.GetMyFolderAccessRights(folderIds);
            return new GetMyFolderAccessRightsResponse
            {
                CurrentUserAccessRights = ServerObjectTranslator.TranslateToTransportList(models)
            };
        }

        public class Parameters : BaseRequest
        {
            public List<string> FolderIds { get; set; }
        }
    }
}
