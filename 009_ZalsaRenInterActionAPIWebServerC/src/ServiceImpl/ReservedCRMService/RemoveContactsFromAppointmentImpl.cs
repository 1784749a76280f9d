using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
    /// <summary>
    /// Unlinks contacts from an appointment. The response is empty, so success is shown only by no
    /// exception being thrown.
    /// </summary>
    public class RemoveContactsFromAppointmentImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<RemoveContactsFromAppointmentImpl.Parameters, RemoveContactsFromAppointmentResponse>
    {

        /// <summary>
        /// Remove linked contacts from an appointment.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public RemoveContactsFromAppointmentResponse Execute(string token, Parameters request)
        {
            RemoveContactsFromAppointmentResponse response = new RemoveContactsFromAppointmentResponse();

            // Initialize runs before the validator, and the ids are parsed only after validation.
            Initialize(token, request.RequestId);
            var validator = new RemoveContactsFromAppointmentTranslateValidator();
            validator.Validate(request);

            DomainId appointmentId = DomainId.Parse(request.AppointmentId);
            // Every id is parsed before the director is called, so one malformed id stops the
            // whole request before anything is removed.
            List<DomainId> contactIds = request.ContactIds.Select(id => { return DomainId.Parse(id); }).ToList();
            RequestContext.Directors.AppointmentDirector.RemoveContactsFromAppointment(appointmentId, contactIds);
            return response;
        }

        /// <summary>
        /// Internal class for parameters required for the service method to remove linked contacts from an appointment.
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Id of the appointment.
            /// </summary>
            public string AppointmentId { get; set; }
            /// <summary>
            /// List Ids of contact to remove.
            /// </summary>
            public List<string> ContactIds { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
