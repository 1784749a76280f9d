/*
 * Converts appointment contact records between the core model and the transport object, in both
 * directions. Model to transport goes through PopulateTransport, which turns IDs, states and the
 * timestamp into strings and hands the nested contact to the contact translator. Transport to
 * model restores only the contact ID and external ID.
 */
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    public class AppointmentContactInformationDataTranslator : AbstractDataTranslator, IModelToDataTranslator<AppointmentContactInformationModel, AppointmentContactInformationData>
    {
        /// <summary>
        /// Builds an empty transport object and fills it through PopulateTransport, so both methods
        /// share one set of mapping steps.
        /// </summary>
        public AppointmentContactInformationData TranslateToTransport(AppointmentContactInformationModel appointmentContactModel)
        {
            var appointmentContactData = new AppointmentContactInformationData();
            PopulateTransport(appointmentContactModel, appointmentContactData);
            return appointmentContactData;
        }

        /// <summary>
        /// The reverse mapping is partial: ContactId is parsed back into a DomainId, and every
        /// other model property keeps its default.
        /// </summary>
        public AppointmentContactInformationModel TranslateToModel(AppointmentContactInformationData transport)
        {
            return new AppointmentContactInformationModel
                   {
                       ContactId = DomainId.Parse(transport.ContactId),
                       ExternalId = transport.ExternalId
                   };
        }

        public void PopulateTransport(AppointmentContactInformationModel appointmentContactModel, AppointmentContactInformationData appointmentContactData)
        {
            appointmentContactData.ExternalId = appointmentContactModel.ExternalId;

            // Optional values are written only when present, so absent ones leave the target's
            // property untouched rather than setting it to null.
            if (appointmentContactModel.CompanyContactState.HasValue)
            {
                appointmentContactData.CompanyContactState = appointmentContactModel.CompanyContactState.ToString();
            }

            if (appointmentContactModel.CompanyId != null)
            {
                appointmentContactData.CompanyId = appointmentContactModel.CompanyId + "";
            }

            appointmentContactData.CompanyName = appointmentContactModel.CompanyName;

            if (appointmentContactModel.Contact != null)
            {
                // A fresh ContactDataTranslator converts the nested contact on each call.
                appointmentContactData.Contact = new ContactDataTranslator().TranslateToTransport(appointmentContactModel.Contact);
            }

            if (appointmentContactModel.ContactId != null)
            {
                appointmentContactData.ContactId = appointmentContactModel.ContactId + "";
            }

            if (appointmentContactModel.ContactState.HasValue)
            {
                appointmentContactData.ContactState = appointmentContactModel.ContactState.ToString();
            }
            
            if (appointmentContactModel.ContactAddedToAppointmentDateTime != null)
            {
                appointmentContactData.ContactAddedToAppointmentDateTime = appointmentContactModel.ContactAddedToAppointmentDateTime + "";
            }

            appointmentContactData.DisplayName = appointmentContactModel.DisplayName;
            // This value is not null-checked; concatenating a null with an empty string gives an
            // empty string, not an exception.
            appointmentContactData.ContactEntityType = appointmentContactModel.ContactEntityType + "";
            appointmentContactData.PrimaryEmail = appointmentContactModel.PrimaryEmail;
        }
    }
}
