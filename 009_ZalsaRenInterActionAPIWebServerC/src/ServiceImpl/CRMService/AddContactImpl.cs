/*
 * Two endpoints add contacts. AddContactImpl validates the request and translates the transport
 * contact into a ContactModel for an Add action. It passes that model, with the translated add
 * options, to the request context's ContactDirector, and copies back whichever firm and user
 * contact ids come out non-null. AddContactsImpl serves a batch by calling a CRMService AddContact
 * once per contact with the shared add options, and it collects each per-contact response in input
 * order.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Request;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Common = ZalsaRen.InterAction.API.Common;
using Core = ZalsaRen.InterAction.API.Core;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddContactImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddContactImpl.Parameters, AddContactResponse>
    {
        /// <summary>
        /// Request body for a single add: one transport contact plus the options that go with it to
        /// the director.
        /// </summary>
        public class Parameters : BaseRequest
        {
            public Transport.Objects.ContactData Contact { get; set; }
            public ContactAddOptionsData AddOptions { get; set; }
        }

        public AddContactResponse Execute(string token, Parameters request)
        {
            var response = new AddContactResponse();

            // Initialize runs before anything reads this.RequestContext, which supplies the
            // director below.
            this.Initialize(token, request.RequestId);

            AddContactTranslateValidator translateValidator = new AddContactTranslateValidator();
            translateValidator.Validate(request);

            var translator = new ContactDataTranslator();
            ContactModel model = translator.TranslateToModel(request.Contact, Core.Models.ActionType.Add);

            // GetHookUp is a static translator call and receives AddOptions exactly as sent.
            var addOptions = ContactAddOptionsTranslator.GetHookUp(request.AddOptions);

            ContactDirector director = this.RequestContext.Directors.ContactDirector;
            ContactDirector.AddContactResult result = director.AddContact(model, addOptions);

            // Each id is copied only when the director returned one, so a result with just a firm
            // contact id leaves UserContactId unset in the response, and vice versa.
            if (result.FirmContactId != null)
            {
                response.FirmContactId = result.FirmContactId.ToString();
            }

            if (result.UserContactId != null)
            {
                response.UserContactId = result.UserContactId.ToString();
            }

            // 201 is reached only if every step above returned without throwing.
            response.HttpStatusCode = 201;

            return response;
        }
    }

    public class AddContactsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddContactsImpl.Parameters, AddContactsResponse>
    {
        public class Parameters : BaseRequest
        {
            public System.Collections.Generic.List<Transport.Objects.ContactData> Contacts { get; set; }
            public ContactAddOptionsData AddOptions { get; set; }
        }

        public AddContactsResponse Execute(string token, Parameters request)
        {
            var response = new AddContactsResponse
            {
                AddContactResponses = new System.Collections.Generic.List<AddContactResponse>()
            };

            this.Initialize(token, request.RequestId);

            // A null or empty batch is answered with BatchSizeIsZero and no status code set here,
            // before any contact is processed.
            if (request.Contacts == null || request.Contacts.Count == 0)
            {
                response.ErrorCode = Common.ErrorCode.BatchSizeIsZero;
                return response;
            }

            WebServer.CRMService service = new WebServer.CRMService();
            // The status starts at 201 and can only be lowered to 422 inside the loop, never
            // restored. One failing contact out of, say, ten marks the whole batch 422 with
            // AddBatchError, while the other nine responses still report their own outcome.
            response.HttpStatusCode = 201;

            foreach (var contact in request.Contacts)
            {
                // The loop continues after a failure, so AddContactResponses gets one entry per
                // input contact, in the same order.
                var result = service.AddContact(contact, request.AddOptions);
                response.AddContactResponses.Add(result);

                if (result.ErrorCode != Common.ErrorCode.NoError)
                {
                    response.ErrorCode = Common.ErrorCode.AddBatchError;
                    response.HttpStatusCode = 422;
                }
            }

            return response;
        }
    }
}
