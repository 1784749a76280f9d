using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	/// <summary>
	/// Updates an attendee on an appointment. The appointment id comes from the request, not from
	/// the attendee data.
	/// </summary>
	public class UpdateUnlinkedAttendeeImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateUnlinkedAttendeeImpl.Parameters, UpdateUnlinkedAttendeeResponse>
	{
		public class Parameters : BaseRequest
        {
            /// <summary>
            /// The ID of the appointment
            /// </summary>
            public string AppointmentId { get; set; }
            /// <summary>
            /// The attendee to update on the appointment.
            /// </summary>
            public UnlinkedAttendeeData UnlinkedAttendee { get; set; }            /// <summary>
            /// The id is provided in the URL PATH. (i.e. POST /w/unlinkedAttendee/{id})
            /// </summary>
            public string Id { get; set; }
        }

		public UpdateUnlinkedAttendeeResponse Execute(string token, Parameters request)
		{
			// send the response.
			var response = new UpdateUnlinkedAttendeeResponse();

			Initialize(token, request.RequestId);

			// validate the object.
			var validator = new UpdateUnlinkedAttendeeTranslateValidator();
			validator.Validate(request);

			// translate the request to an unlinked attendee model.
			var calendarEntryTranslator = new UnlinkedAttendeeTranslator(request.AppointmentId);
			var model = calendarEntryTranslator.TranslateToModel(request.UnlinkedAttendee, ActionType.UPDATE);

            // update the unlinked attendee.
            RequestContext.Directors.AppointmentDirector.UpdateUnlinkedAttendee(model);

			return response;
		}
	}
}
