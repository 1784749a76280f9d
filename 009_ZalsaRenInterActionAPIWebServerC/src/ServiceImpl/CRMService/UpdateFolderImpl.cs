using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	/// <summary>
	/// Handles a folder update. The order is validate, then translate, then check the id, then
	/// write, so a bad request never reaches the director.
	/// </summary>
	public class UpdateFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateFolderImpl.Parameters, UpdateFolderResponse>
	{
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// The folder
            /// </summary>
            public FolderData Folder { get; set; }
            /// <summary>
            /// The id is provided in the URL PATH. (i.e. POST /w/folder/{id})
            /// </summary>
            public string Id { get; set; }
        }
		public UpdateFolderResponse Execute(string token, Parameters request)
		{
			// send the response
			var response = new UpdateFolderResponse();

			Initialize(token, request.RequestId);

			// validate the folder object
			var validator = new UpdateFolderTranslateValidator();
			validator.Validate(request);

			// translate the request to a folder model
			var folderModel = ServerObjectTranslator.Translate(request.Folder, ActionType.UPDATE);
			// The id in the URL path must match the folder being translated. This stops the path
			// naming one folder while the body updates another.
			CheckIdParameterIsConsistentWithObject(request.Id, folderModel, "Folder");

			// update the folder in the database
			FolderDirector dir = RequestContext.Directors.FolderDirector;
			// This is reached only after validation and the id check have both passed.
			dir.UpdateFolder(folderModel);

			return response;
		}
	}
}
