/*
 * Creates an appointment together with its linked contacts and unlinked attendees. First the whole
 * request passes its translate validator. Then the appointment is translated for an Add action,
 * and each contact-information entry and each unlinked attendee is translated to its model. All
 * three go in one call to AppointmentDirector.AddAppointment, whose returned id is sent back with
 * status 201.
 */
using System;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Common = ZalsaRen.InterAction.API.Common;
using Core = ZalsaRen.InterAction.API.Core;
using System;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using System.Linq;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
    public class AddAppointmentImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddAppointmentImpl.Parameters, AddAppointmentResponse>
    {
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Appointment details; the two lists below are optional and are handled differently
            /// when absent.
            /// </summary>
            public AppointmentData Appointment { get; set; }

            public List<AppointmentContactInformationData> AppointmentContacts { get; set; }

            public List<UnlinkedAttendeeData> UnlinkedAttendees { get; set; }
        }

        public AddAppointmentResponse Execute(string token, Parameters request)
        {
            var response = new AddAppointmentResponse();

            this.Initialize(token, request.RequestId);

            AddAppointmentTranslateValidator translateValidator = new AddAppointmentTranslateValidator();
            translateValidator.Validate(request);

            // Translated with ActionType.Add, matching the action the unlinked attendees are given
            // below.
            var translatedAppointment = ServerObjectTranslator.Translate(request.Appointment, ActionType.Add);
            AppointmentContactInformationDataTranslator translator = new AppointmentContactInformationDataTranslator();
            // Starts as an empty list, so a request without AppointmentContacts still gives the
            // director a list, just with no entries.
            var appointmentContactInformation = new System.Collections.Generic.List<AppointmentContactInformationModel>();

            if (request.AppointmentContacts != null)
            {
                appointmentContactInformation = request.AppointmentContacts
                    .Select(ac => translator.TranslateToModel(ac)).ToList();
            }

            // Stays null, not empty, when no unlinked attendees were sent, so the director
            // receives null in that case, unlike the contact list.
            System.Collections.Generic.List<UnlinkedAttendeeModel> translatedUnlinkedAttendees = null;
            if (request.UnlinkedAttendees != null)
            {
                var ulaTranslator = new UnlinkedAttendeeTranslator();
                var ulaValidator = new AddUnlinkedAttendeeTranslateValidator();
                // One ActionContext is shared by every attendee's validation and translation, and
                // its Action is what the translator receives.
                var ulaContext = new ActionContext { Action = ActionType.Add };

                // Each attendee is validated just before it is translated, inside the Select, and
                // ToList drives the whole sequence. If the validator throws on, say, the third of
                // five attendees, the request ends after two translations and before the director
                // is called.
                translatedUnlinkedAttendees = request.UnlinkedAttendees
                                             .Select(ula => {
                                                 ulaValidator.Validate(ula, ulaContext);
                                                 return ulaTranslator.TranslateToModel(ula, ulaContext.Action);
                                              }).ToList();
            }

            AppointmentDirector director = this.RequestContext.Directors.AppointmentDirector;
            // The director's return value is converted with ToString, so the response id is the
            // text that value produces.
            response.AppointmentId = director.AddAppointment(translatedAppointment,
                                                             appointmentContactInformation,
                                                             translatedUnlinkedAttendees
                                                             ).ToString();

            // 201 is reached only after a director call that returned normally.
            response.HttpStatusCode = 201;

            return response;
        }
    }
}
