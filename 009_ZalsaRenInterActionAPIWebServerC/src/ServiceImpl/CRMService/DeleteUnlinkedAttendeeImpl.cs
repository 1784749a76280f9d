using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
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

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Removes unlinked attendees from an appointment. The response is empty, so success is shown
    /// only by no exception being thrown.
    /// </summary>
    public class DeleteUnlinkedAttendeeImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteUnlinkedAttendeeImpl.Parameters, DeleteUnlinkedAttendeeResponse>
    {

        /// <summary>
        /// Remove unlinked attendees from an appointment.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteUnlinkedAttendeeResponse Execute(string token, Parameters request)
        {
            DeleteUnlinkedAttendeeResponse response = new DeleteUnlinkedAttendeeResponse();

            Initialize(token, request.RequestId);
            var validator = new RemoveUnlinkedAttendeeTranslateValidator();
            validator.Validate(request);

            DomainId appointmentId = DomainId.Parse(request.AppointmentId);
            // All attendee ids are parsed up front, so one bad id stops the request before any
            // attendee is removed.
            List<DomainId> attendeeIds = request.AttendeeIds.Select(id => { return DomainId.Parse(id); }).ToList();
            RequestContext.Directors.AppointmentDirector.RemoveUnlinkedAttendee(appointmentId, attendeeIds);
            return response;
        }

        /// <summary>
        /// Internal class for parameters required for the service method to remove an unlinked attendee from an appointment.
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Id of the appointment.
            /// </summary>
            public string AppointmentId { get; set; }
            /// <summary>
            /// List Ids of attendees to remove.
            /// </summary>
            public List<string> AttendeeIds { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
