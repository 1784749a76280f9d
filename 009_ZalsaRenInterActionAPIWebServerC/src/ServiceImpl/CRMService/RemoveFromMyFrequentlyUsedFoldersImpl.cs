using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Removes the specified folder Ids from the logged in user's list of frequently used folders
    /// </summary>
    public class RemoveFromMyFrequentlyUsedFoldersImpl
         : BaseServiceImpl
         , IServiceMethodTokenAndRequestImpl<RemoveFromMyFrequentlyUsedFoldersImpl.Parameters, RemoveFromMyFrequentlyUsedFoldersResponse>
    {
        /// <summary>
        /// Execute the RemoveFromMyFrequentlyUsedFolders service method.
        /// </summary>
        /// <param name="token">client interAction token used to identify the client request</param>
        /// <param name="parameters">client request parameters passed to web service (not the client request type)</param>
        /// <returns>client response</returns>
        public RemoveFromMyFrequentlyUsedFoldersResponse Execute(string token, Parameters parameters)
        {
            var response = new RemoveFromMyFrequentlyUsedFoldersResponse();

            // Initialisation happens before validation. A null FolderIds list throws in the loop
            // below.
            Initialize(token, parameters.RequestId);

            // Every id is validated before any is parsed, so one bad id rejects the whole request
            // without a partial removal.
            foreach (var id in parameters.FolderIds)
            {

                var validator = new Validators.SimpleTranslateValidator();
                validator.ValidateDomainIdArgument(id, "FolderId", DomainId.IdType.DualId, RequiredIndicator.Required);
            }

            var folderIds = new List<DomainId>();

            foreach (var id in parameters.FolderIds)
            {
                // Each id is parsed a second time here. Duplicates are passed on as given.
                folderIds.Add(DomainId.Parse(id));
            }

            var folderDir = RequestContext.Directors.FolderDirector;
            // Removal applies to the user in the current request context.
            folderDir.RemoveFolderFromFrequentlyUsed(folderIds);
            return response;
        }

        /// <summary>
        /// Contains all the client parameters necessary to call the service method. This does not include the client request
        /// only the parameters passed into the web service method.
        /// </summary>
        public class Parameters : BaseRequest
        {
            public List<string> FolderIds { get; set;}
        }
    }
}
