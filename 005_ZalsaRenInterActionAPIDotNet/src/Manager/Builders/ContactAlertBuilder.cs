/*
 * Builds read-only ContactAlert domain objects from transport data. Child appointments and
 * activities are handed to builders taken from the connection's BuilderFactory, and converting
 * back to transport form throws NotImplementedException. Contacts are attached only when the
 * caller supplies a dictionary of already-built contacts keyed by DomainId.
 */
using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class ContactAlertBuilder : Builder, IContactAlertBuilder
	{
		public ContactAlert BuildDomainObject(ContactAlertData transport)
		{
			// Passing no contact dictionary leaves the alert's Contacts unset.
			return BuildDomainObject(transport, null);
		}

		public ContactAlert BuildDomainObject(ContactAlertData transport, IDictionary<DomainId, Contact> contacts)
		{
			// The activity type group is a ghost object built from its id alone.
			var alert = new ContactAlert
			{
				DateTime = GlobalDateTime.Parse(transport.DateTime),
				Created = BuildModificationInfo(transport.CreateId, transport.CreateDateTime),
				ActivityTypeGroup = BuildGhost<ActivityTypeGroup>(transport.ActivityTypeGroupId)
			};

			if (transport.ChildAppointment != null)
			{
				var appointmentBuilder = Connection.BuilderFactory.GetAppointmentsBuilder();
				alert.ChildAppointment = appointmentBuilder.BuildDomainObject(transport.ChildAppointment);
			}

			if (transport.ChildActivities != null)
			{
				// Sized from the transport count, since one activity is built per entry.
				alert.ChildActivities = new List<Domain.Activities.Activity>(transport.ChildActivities.Count);
				var activityBuilder = Connection.BuilderFactory.GetActivityBuilder();
				foreach (ActivityData activity in transport.ChildActivities)
				{
					alert.ChildActivities.Add(activityBuilder.BuildDomainObject(activity));
				}
			}

			// Ids missing from the dictionary are skipped, so three ids with only two found give
			// two contacts.
			if (contacts != null && transport.ContactIds != null)
			{
				alert.Contacts = new List<Contact>(transport.ContactIds.Count);
				foreach (var id in transport.ContactIds)
				{
					Contact contact = null;
					if (contacts.TryGetValue(DomainId.Parse(id), out contact))
						alert.Contacts.Add(contact);
				}
			}

			return alert;
		}

		/// <remarks/>
		public ContactAlertData BuildTransportObject(ContactAlert domainObject)
		{
			throw new NotImplementedException("ContactAlert objects are read-only");
		}
	}
}
