/*
 * Updates an existing appointment. Execute initializes the request context and validates the
 * request. It then translates the transport AppointmentData into a server model for an update,
 * checks the separate Id parameter against that model, and passes the model to the appointment
 * director. The response returned is empty.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
    public class UpdateAppointmentImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateAppointmentImpl.Parameters, UpdateAppointmentResponse>
    {
        public UpdateAppointmentResponse Execute(string token, Parameters request)
        {
            UpdateAppointmentResponse response = new UpdateAppointmentResponse();

            // Initialize must run before RequestContext is used to reach the appointment director.
            Initialize(token, request.RequestId);
            var validator = new UpdateAppointmentTranslateValidator();
            validator.Validate(request);

            // ActionType.Update tells the translator that this is an update, so the model is built
            // as an update, not a create.
            var appointmentToUpdate = ServerObjectTranslator.Translate(request.Appointment, ActionType.Update);
            // The consistency check comes after translation and before the director call, so
            // UpdateAppointment is only reached once the check has returned. "Appointment" is the
            // object name passed to it.
            CheckIdParameterIsConsistentWithObject(request.Id, appointmentToUpdate, "Appointment");

            // The director's outcome is not used, and nothing from it reaches the response.
            RequestContext.Directors.AppointmentDirector.UpdateAppointment(appointmentToUpdate);
            return response;
        }

        /// <summary>
        /// Internal class for parameters required for the service method to update a Appointment
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Appointment Data
            /// </summary>
            public AppointmentData Appointment { get; set; }
            /// <summary>
            /// Id of the Appointment
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
