using System;

using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	/// <summary>
	/// This class provides concrete implementation to build ActivityContactInformation objects (Domain Objects) and Activity Contact
	/// Information Data (Transport Objects) from its other representation
	/// </summary>
	internal class ActivityContactInformationBuilder : Builder, IActivityContactInformationBuilder
	{
		/// <summary>
		/// This method is used to build the ActivityContactInformation objects (Domain Objects) from
		/// Activity Content information Data (Transport Objects).
		/// </summary>
		/// <param name="activityContactData">The activity content data.</param>
		/// <returns></returns>
		public ActivityContactInformation BuildDomainObject(ActivityContactInformationData activityContactData)
		{
			ActivityContactInformation activityContactInformation = new ActivityContactInformation();

			// ContactId stays unset when the transport id is null or empty.
			if (!string.IsNullOrEmpty(activityContactData.ContactId))
			{
				activityContactInformation.ContactId = DomainId.Parse(activityContactData.ContactId);
			}

			activityContactInformation.DisplayName = activityContactData.DisplayName;
			// ContactEntityType is parsed without a guard, unlike the optional fields, so the
			// transport must always supply it.
			activityContactInformation.ContactEntityType = ExtensibleEnum<ContactEntityTypeIndicator>.Parse(activityContactData.ContactEntityType);

			// Optional
			if (!string.IsNullOrEmpty(activityContactData.ContactState))
			{
				activityContactInformation.ContactState = (ContactStateIndicator?)(ExtensibleEnum<ContactStateIndicator>.Parse(activityContactData.ContactState));
			}

			activityContactInformation.PrimaryEmail = activityContactData.PrimaryEmail;

			// Optional
			if (!string.IsNullOrEmpty(activityContactData.CompanyId))
			{
				activityContactInformation.CompanyId = DomainId.Parse(activityContactData.CompanyId);
			}

			// Optional
			activityContactInformation.CompanyName = activityContactData.CompanyName;

			// Optional
			if (!string.IsNullOrEmpty(activityContactData.CompanyContactState))
			{
				activityContactInformation.CompanyContactState = (ContactStateIndicator?)(ExtensibleEnum<ContactStateIndicator>.Parse(activityContactData.CompanyContactState));
			}

			// Required field: DateTime.Parse throws on null or malformed input and uses the
			// current culture.
			activityContactInformation.ContactAddedToActivityDateTime = DateTime.Parse(activityContactData.ContactAddedToActivityDateTime);

			// Optional
			if (activityContactData.Contact != null)
			{
				// Alternate contacts are filled from the primary before the domain contact is
				// built, so the built contact sees the copied data.
				this.Connection.Contacts.SetNonMLVDataFromPrimaryToAlternateContacts(new System.Collections.Generic.List<ContactData>() { activityContactData.Contact }, false);
				activityContactInformation.Contact = this.Connection.Contacts.BuildContactDomainObject(activityContactData.Contact);
			}
			return activityContactInformation;
		}

		/// <summary>
		/// This method is used to build the Activity Content information Data (Transport Objects) from
		/// ActivityContactInformation.
		/// </summary>
		/// <param name="source">ActivityContactInformation.</param>
		/// <returns>	ActivityContactInformationData Data (Transport Objects)</returns>
		public virtual ActivityContactInformationData BuildTransportObject(ActivityContactInformation source)
		{
			// Noting here this is not implemented.
			return null;
		}

	}
}
