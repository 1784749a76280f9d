using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// This class implements the DeleteRelationship service method exposed to clients.  It is used by clients to delete a 
    /// relationship between business contacts.
    /// </summary>
    public class DeleteRelationshipImpl
        : BaseServiceImpl
        , IServiceMethodTokenAndRequestImpl<DeleteRelationshipImpl.Parameters, ZalsaRen.InterAction.API.Transport.Responses.DeleteRelationshipResponse>
    {
        /// <summary>
        /// Execute the DeleteRelationship service method.
        /// </summary>
        /// <param name="token">client interAction token used to identify the client request</param>
        /// <param name="parameters">client request parameters passed to web service (not the client request type)</param>
        /// <returns>client response</returns>
        public ZalsaRen.InterAction.API.Transport.Responses.DeleteRelationshipResponse Execute(string token, Parameters parameters)
        {
            ZalsaRen.InterAction.API.Transport.Responses.DeleteRelationshipResponse response = new ZalsaRen.InterAction.API.Transport.Responses.DeleteRelationshipResponse();

            // The request context is set up before validation, so even a rejected request has been
            // initialised for this token.
            Initialize(token, parameters.RequestId);

            // Validate required parameters
            var translationValidator = new DeleteRelationshipTranslateValidator();
            // Validation comes before the Parse below, so a malformed RelationshipId is reported
            // as an argument error.
            translationValidator.Validate(parameters);

            // Delete entity 
            var relationsipDir = RequestContext.Directors.RelationshipDirector;

            var relId = DomainId.Parse(parameters.RelationshipId);

            // A 200 status is set only if DeleteRelationship returns without throwing.
            relationsipDir.DeleteRelationship(relId);
            response.HttpStatusCode = 200;

            return response;                 
        }
   
        /// <summary>
        /// Contains all the client parameters necessary to call the service method. This does not include the client request
        /// only the parameters passed into the web service method.
        /// </summary>
        public class Parameters : BaseRequest
        {
            public string RelationshipId { get; set; }
        }       
    }
}
