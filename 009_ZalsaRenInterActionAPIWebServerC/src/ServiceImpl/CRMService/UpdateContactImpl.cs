/*
 * Updates a contact and reports a data change result. Execute initializes the request context,
 * validates the request, and translates the transport contact into a model with
 * ContactDataTranslator. It checks the Id parameter against that model, passes it to the contact
 * director, and wraps the director's result code into the response.
 */
using ZalsaRen.InterAction.API.Common;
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
    public class UpdateContactImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateContactImpl.Parameters, UpdateContactResponse>
    {
        public UpdateContactResponse Execute(string token, Parameters request)
        {
            UpdateContactResponse response = new UpdateContactResponse();

            Initialize(token, request.RequestId);
            var validator = new UpdateContactTranslateValidator();
            validator.Validate(request);

            // The translation uses ContactDataTranslator directly instead of
            // ServerObjectTranslator, with ActionType.Update.
            var contactToUpdate = new ContactDataTranslator().TranslateToModel(request.Contact, ActionType.Update);
            // The consistency check runs before the director call, so UpdateContact is reached
            // only after the check returns.
            CheckIdParameterIsConsistentWithObject(request.Id, contactToUpdate, "Contact");

            ContactDirector contactDirector = RequestContext.Directors.ContactDirector;
            // The update result is kept because its ResultCode becomes the response's result text.
            var contactUpdateResult = contactDirector.UpdateContact(contactToUpdate);

            // ContactId is taken from the transport contact's own Id, not from the Id parameter.
            // Result is the ResultCode rendered with ToString.
            response.DataChangeManagementResult = new DataChangeManagementResultData
            {
                ContactId = request.Contact.Id,
                Result = contactUpdateResult.ResultCode.ToString()
            };

            return response;
        }

        /// <summary>
        /// Internal class for parameters required for the service method to update a Contact
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Contact Data
            /// </summary>
            public ContactData Contact { get; set; }
            /// <summary>
            /// Id of the Contact
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
