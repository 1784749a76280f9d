using System.Linq;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Service Impl for the AddRelationship service.
    /// </summary>
    public class AddRelationshipImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddRelationshipImpl.Parameters, AddRelationshipResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public AddRelationshipResponse Execute(
            string token,
            Parameters parameters)
        {
            // Unlike the folder, milestone and task handlers, this one takes the new id from the
            // director's return value, not from the model.
            var response = new AddRelationshipResponse();

            Initialize(token,parameters.RequestId);

            // The request is checked before RelationshipDataTranslator builds the model, so the
            // translator sees validated input.
            var addRelationshipValidator = new AddRelationshipTranslateValidator();
            addRelationshipValidator.Validate(parameters);

            var relationshipTranslator = new RelationshipDataTranslator();

            // ActionType.Add tells the translator this model is for a new record.
            RelationshipModel relationshipModel = relationshipTranslator.TranslateToModel(parameters.Relationship, ActionType.Add);

            var director = RequestContext.Directors.RelationshipDirector;

            DomainId relationshipId = director.AddRelationship(relationshipModel);

            //Set the return value for RelationshipID
            response.RelationshipId = relationshipId.ToString();
            // 201 Created is set only after AddRelationship returns; if it throws, no status is
            // set here.
            response.HttpStatusCode = (int)System.Net.HttpStatusCode.Created;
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
            public RelationshipData Relationship
            {
                get;
                set;
            }
        }

    }
}
