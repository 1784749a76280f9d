using System.Linq;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Service Impl for the AddUnlinkedAttendee service.
    /// </summary>
    public class AddUnlinkedAttendeeImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddUnlinkedAttendeeImpl.Parameters, AddUnlinkedAttendeeResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public AddUnlinkedAttendeeResponse Execute(
            string token,
            Parameters request)
        {
            // Adds an attendee who is not linked to a record to an appointment, and answers with
            // the attendee id and 201 Created.
            var response = new AddUnlinkedAttendeeResponse();

            Initialize(token, request.RequestId);

            var addUnlinkedAttendeeValidator = new AddUnlinkedAttendeeTranslateValidator();
            addUnlinkedAttendeeValidator.Validate(request);

            // The appointment id comes from the request and is handed to the translator, so the
            // model is tied to that appointment.
            var unlinkedAttendeeTranslator = new  UnlinkedAttendeeTranslator(request.AppointmentId);

            // ActionType.Add marks the translated model as a new attendee.
            UnlinkedAttendeeModel unlinkedAttendeeModel = unlinkedAttendeeTranslator.TranslateToModel(request.UnlinkedAttendee, ActionType.Add);

            var director = this.RequestContext.Directors.AppointmentDirector;

            // The id returned by the director, not a field on the model, is what goes back to the
            // caller.
            DomainId unlinkedAttendeeDomainId = director.AddUnlinkedAttendee(unlinkedAttendeeModel);

            response.UnlinkedAttendeeId = unlinkedAttendeeDomainId.ToString();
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
            public UnlinkedAttendeeData UnlinkedAttendee
            {
                get;
                set;
            }

            public string AppointmentId
            {
                get;
                set;
            }        
        }
    }
}
