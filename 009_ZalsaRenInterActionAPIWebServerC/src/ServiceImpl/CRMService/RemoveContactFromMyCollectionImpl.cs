/*
 * Removes a contact from My collection. The ContactId string is validated and converted into a
 * contact DomainId, then handed to the ContactDirector. The response is created before any work
 * and returned empty.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Transport.Requests;
    using Transport.Responses;
    using Validators;

    public class RemoveContactFromMyCollectionImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<RemoveContactFromMyCollectionImpl.Parameters, RemoveContactFromMyCollectionResponse>
    {
        public RemoveContactFromMyCollectionResponse Execute(string token, Parameters param)
        {
            var response = new RemoveContactFromMyCollectionResponse();
            this.Initialize(token, param.RequestId);

            var validator = new SimpleTranslateValidator();
            // The id is marked Optional rather than Required, and the validator's result goes to
            // the director without a further null check.
            var contactId = validator.ValidateDomainIdArgument(param.ContactId, "contactId", Interface.Foundation.Common.DomainId.IdType.Contact, Core.Validators.RequiredIndicator.Optional);

            var director = this.RequestContext.Directors.ContactDirector;
            director.RemoveContactFromMyCollection(contactId);

            return response;
        }

        public class Parameters : BaseRequest
        {
            public string ContactId { get; set; }
        }
    }
}
