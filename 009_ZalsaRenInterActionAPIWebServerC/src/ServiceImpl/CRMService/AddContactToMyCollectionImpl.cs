/*
 * Adds an existing firm contact to the caller's own collection. The id is validated and parsed by
 * SimpleTranslateValidator, checked to be of the firm-contact class, and passed to
 * ContactDirector.AddContactToMyCollection, whose returned id becomes the response's user contact
 * id.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddContactToMyCollectionImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddContactToMyCollectionImpl.Parameters, AddContactToMyCollectionResponse>
    {
        public class Parameters : BaseRequest
        {
            public string FirmContactId { get; set; }
        }

        public AddContactToMyCollectionResponse Execute(string token, Parameters request)
        {
            // initialize the service implementation.
            var response = new AddContactToMyCollectionResponse();

            this.Initialize(token, request.RequestId);

            var validator = new SimpleTranslateValidator();
            // The argument name given here and in the throw below is the name an error reports for
            // this parameter.
            var firmContactDomainId = validator.ValidateDomainIdArgument(request.FirmContactId, "firmContactId", DomainId.IdType.FirmContact, RequiredIndicator.Required);

            // A parsed id of any other class type is rejected here even after passing the
            // validator, so the director is only called with firm contact ids.
            if (firmContactDomainId.ClassType != DomainId.DomainIdClassType.FirmContact)
            {
                // contact id need to be firm contact otherwise throw exception
                InvalidArgumentException.Throw("firmContactId");
            }

            var director = this.RequestContext.Directors.ContactDirector;
            var result = director.AddContactToMyCollection(firmContactDomainId);

            // With a null result the response goes back with UserContactId unset.
            if (result != null)
            {
                response.UserContactId = result.ToString();
            }

            return response;
        }
    }
}
