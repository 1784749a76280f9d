using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	/// <summary>
	/// Handles an update of one custom record. The three null-or-empty checks run before
	/// translation, so no director call is made while a required identifier is missing.
	/// </summary>
	public class UpdateCustomEntityImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateCustomEntityImpl.Parameters, UpdateCustomEntityResponse>
	{
		public class Parameters : BaseRequest
		{
			/// <summary>
			/// The custom entity.
			/// </summary>
			public CustomEntityData CustomEntity { get; set; }

			/// <summary>
			/// The custom entity identifier.
			/// </summary>
			public string Id { get; set; }
		}

		public UpdateCustomEntityResponse Execute(string token, Parameters request)
		{
			Initialize(token, request.RequestId);

			// these two checks are here instead of in validators because when a level attribute is set to "none"
			// the corresponding object gets set to null.
			if (string.IsNullOrEmpty(request.CustomEntity.Id))
			{
				// Raised here because a level attribute set to "none" leaves this value null, and
				// the validators cannot catch that case.
				throw new MissingArgumentException { ArgumentName = "CustomEntity.Id" };
			}

			CheckIdParameterIsConsistentWithObject(request.Id, request.CustomEntity.Id, "Id", "CustomEntity");

			if (string.IsNullOrEmpty(request.CustomEntity.CustomEntityIdentifier))
			{
				throw new MissingArgumentException { ArgumentName = "CustomEntity.CustomEntityIdentifier" };
			}

			// Each field needs its own identifier. The first field without one stops the whole
			// update, so nothing is written.
			foreach(var field in request.CustomEntity.Fields)
			{
				if (string.IsNullOrEmpty(field.CustomEntityFieldIdentifier))
				{
					throw new MissingArgumentException { ArgumentName = "Fields.CustomEntityFieldIdentifier" };
				}
			}

			// send the response
			var response = new UpdateCustomEntityResponse();

			// translate from data to model
			var customEntityTranslator = new CustomEntityTranslator(RequestContext);
			var model = customEntityTranslator.TranslateToModel(request.CustomEntity);

			// update customEntity in the database
			var dic = RequestContext.Directors.CustomEntityDirector;
			// The response is created before this call but carries no data, so a caller learns of
			// failure only through an exception.
			dic.UpdateCustomEntity(model);

			return response;
		}
	}
}
