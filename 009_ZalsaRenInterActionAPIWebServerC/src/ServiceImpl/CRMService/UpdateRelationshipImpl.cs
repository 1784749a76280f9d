using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	/// <summary>
	/// Handles a relationship update. It uses its own RelationshipDataTranslator with ActionType.UPDATE
	/// rather than the shared ServerObjectTranslator.
	/// </summary>
	public class UpdateRelationshipImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateRelationshipImpl.Parameters, UpdateRelationshipResponse>
	{
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// The relationship
            /// </summary>
            public RelationshipData Relationship { get; set; }
            /// <summary>
            /// The id is provided in the URL PATH. (i.e. POST /w/relationship/{id})
            /// </summary>
            public string Id { get; set; }
        }
		public UpdateRelationshipResponse Execute(string token, Parameters parameters)
		{
			var response = new UpdateRelationshipResponse();

            Initialize(token, parameters.RequestId);

            // validate the request.
            var validator = new UpdateRelationshipTranslateValidator();
			validator.Validate(parameters);

            var translator = new RelationshipDataTranslator();
            // Translation runs only after the validator has accepted the request, so the
            // translator can rely on validated input.
            var model = translator.TranslateToModel(parameters.Relationship, ActionType.UPDATE);
            // A mismatch between the path id and the relationship id throws here, before the
            // director is called.
            CheckIdParameterIsConsistentWithObject(parameters.Id, model, "Relationship");

			// update the relationship
			RelationshipDirector dir = RequestContext.Directors.RelationshipDirector;
            dir.UpdateRelationship(model);

            return response;
		}
	}
}
