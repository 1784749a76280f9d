using System;

using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.Transport.Requests;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	/// <summary>
	/// This class provides concrete implementation to build AppointmentContactInformation objects (Domain Objects) and Appointment Contact
	/// Information Data (Transport Objects) from its other representation
	/// </summary>
	internal class AppointmentContactInformationBuilder : Builder, IAppointmentContactInformationBuilder
	{
		/// <summary>
		/// This method is used to build the AppointmentContentInformation objects (Domain Objects) from
		/// Appointment Content information Data (Transport Objects).
		/// </summary>
		/// <param name="appointmentContactData">The appointment content data.</param>
		/// <returns>AppointmentContactInformation.</returns>
		public AppointmentContactInformation BuildDomainObject(AppointmentContactInformationData appointmentContactData)
		{
			
			AppointmentContactInformation appointmentContactInformation = new AppointmentContactInformation();

			// ContactId stays unset when the transport id is null or empty; BuildTransportObject
			// later depends on it when no Contact is attached.
			if (!string.IsNullOrEmpty(appointmentContactData.ContactId))
			{
				appointmentContactInformation.ContactId = DomainId.Parse(appointmentContactData.ContactId);
			}

			appointmentContactInformation.DisplayName = appointmentContactData.DisplayName;
			appointmentContactInformation.ContactEntityType = ExtensibleEnum<ContactEntityTypeIndicator>.Parse(appointmentContactData.ContactEntityType);

			// Optional
			if (!string.IsNullOrEmpty(appointmentContactData.ContactState))
			{
				appointmentContactInformation.ContactState = (ContactStateIndicator?)(ExtensibleEnum<ContactStateIndicator>.Parse(appointmentContactData.ContactState));
			}

			appointmentContactInformation.PrimaryEmail = appointmentContactData.PrimaryEmail;

			// Optional
			if (!string.IsNullOrEmpty(appointmentContactData.CompanyId))
			{
				appointmentContactInformation.CompanyId = DomainId.Parse(appointmentContactData.CompanyId);
			}

			// Optional
			appointmentContactInformation.CompanyName = appointmentContactData.CompanyName;

			// Optional
			if (!string.IsNullOrEmpty(appointmentContactData.CompanyContactState))
			{
				appointmentContactInformation.CompanyContactState = (ContactStateIndicator?)(ExtensibleEnum<ContactStateIndicator>.Parse(appointmentContactData.CompanyContactState));
			}

			// Required field: DateTime.Parse throws on null or malformed input and uses the
			// current culture.
			appointmentContactInformation.ContactAddedToAppointmentDateTime = DateTime.Parse(appointmentContactData.ContactAddedToAppointmentDateTime);

			// Optional
			if (appointmentContactData.Contact != null)
			{
				// Same order as for activities: copy the non-MLV data onto alternate contacts,
				// then build the domain contact.
				this.Connection.Contacts.SetNonMLVDataFromPrimaryToAlternateContacts(new System.Collections.Generic.List<ContactData>() { appointmentContactData.Contact }, false);
				appointmentContactInformation.Contact = this.Connection.Contacts.BuildContactDomainObject(appointmentContactData.Contact);
			}

			if (appointmentContactData.IsRestrictedContact.HasValue)
			{
				appointmentContactInformation.IsRestrictedContact = appointmentContactData.IsRestrictedContact;
			}

			appointmentContactInformation.ExternalId = appointmentContactData.ExternalId;
			return appointmentContactInformation;
		}

		/// <summary>
		/// This method is used to build the Appointment Content information Data (Transport Objects) from
		/// AppointmentContactInformation.
		/// </summary>
		/// <param name="source">AppointmentContactInformation.</param>
		/// <returns>AppointmentContactInformationData</returns>
		public virtual AppointmentContactInformationData BuildTransportObject(AppointmentContactInformation source)
		{
			var aCIdata = new AppointmentContactInformationData();
			// The attached Contact's id wins over ContactId; if both are null, ToString throws.
			DomainId contactId = (source.Contact != null) ? source.Contact.Id : source.ContactId;
			aCIdata.ContactId = contactId.ToString();
			aCIdata.ExternalId = source.ExternalId;
			return aCIdata;
		}
	}
}
