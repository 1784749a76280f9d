/*
 * Adds contacts to an existing appointment. The request is validated, and the appointment id is
 * parsed into a DomainId. Every AppointmentContactInformationData is translated to its model with
 * one shared translator, and the resulting list is passed to
 * AppointmentDirector.AddContactsToAppointment.
 */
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
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
    public class AddContactsToAppointmentImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddContactsToAppointmentImpl.Parameters, AddContactsToAppointmentResponse>
    {
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Sent as a string and parsed into a DomainId only after the translate validator has
            /// run on the whole request.
            /// </summary>
            public string AppointmentId { get; set; }

            public List<AppointmentContactInformationData> AppointmentContacts { get; set; }
        }


        public AddContactsToAppointmentResponse Execute(string token, Parameters request)
        {
            var response = new AddContactsToAppointmentResponse();

            this.Initialize(token, request.RequestId);

            AddContactsToAppointmentTranslateValidator translateValidator = new AddContactsToAppointmentTranslateValidator();
            translateValidator.Validate(request);

            // Parsing happens before any contact is translated, so a bad appointment id ends the
            // request first.
            DomainId appointmentId = DomainId.Parse(request.AppointmentId);

            AppointmentContactInformationDataTranslator contactTranslator = new AppointmentContactInformationDataTranslator();
            // The list is read as sent. ToList translates every entry before the director is
            // called, so an entry whose translation throws ends the request before any contact
            // reaches the director. The resulting list keeps the request's order.
            var appointmentContactInformation = request.AppointmentContacts
                    .Select(ac => contactTranslator.TranslateToModel(ac)).ToList();

            AppointmentDirector director = this.RequestContext.Directors.AppointmentDirector;
            // A single director call receives the whole translated list at once, rather than one
            // contact at a time as in the folder bulk add.
            director.AddContactsToAppointment(appointmentId, appointmentContactInformation);

            // The response is returned as constructed, with no status code or ids set in this
            // method.
            return response;
        }
    }
}
