// Stands in for the core's AppointmentContactDirector (ZalsaRen.InterAction.API.Core.Directors): the contacts
// linked to one appointment (or to every appointment), described from the contacts held by the ContactDirector.
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public AppointmentContactDirector AppointmentContactDirector => new AppointmentContactDirector(m_Request);
    }

    public class AppointmentContactDirector
    {
        private readonly CoreRequest m_Request;

        public AppointmentContactDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindAppointmentContactsResult
        {
            public List<AppointmentContactInformationModel> AppointmentContacts { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
        }

        /// <summary>Links to contacts that no longer exist are left out; the contact itself only when asked for.</summary>
        public FindAppointmentContactsResult FindAppointmentContacts(AppointmentContactSearchCriteriaModel criteria, AppointmentContactReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            var appointments = criteria.AppointmentId == null
                ? AppointmentDirector.Appointments.All()
                : new List<AppointmentModel> { new AppointmentDirector(m_Request).Get(criteria.AppointmentId) };
            var found = new List<AppointmentContactInformationModel>();
            foreach (var link in appointments.SelectMany(a => a.AppointmentContacts.ToList()))
            {
                ContactModel contact = ContactDirector.Contacts.Get(link.ContactId);
                if (contact != null)
                {
                    ContactStateIndicator state;
                    found.Add(new AppointmentContactInformationModel
                    {
                        ContactId = link.ContactId,
                        ExternalId = link.ExternalId,
                        ContactAddedToAppointmentDateTime = link.ContactAddedToAppointmentDateTime,
                        DisplayName = contact.DisplayName,
                        ContactEntityType = contact.ContactEntityType.ToString(),
                        ContactState = Enum.TryParse(contact.ContactState, out state) ? state : (ContactStateIndicator?)null,
                        CompanyName = contact.CompanyName,
                        PrimaryEmail = contact.ElectronicAddresses?.Select(e => e.AddressText).FirstOrDefault(),
                        Contact = returnOptions?.IncludeContacts == true ? contact : null
                    });
                }
            }
            List<AppointmentContactInformationModel> sorted = sortContext != null ? sortContext.Sort(found) : found;
            var page = ActivityDirector.PageItems(m_Request, sorted, pagingOptions, out bool hasNextPage);
            return new FindAppointmentContactsResult { AppointmentContacts = page, TotalCount = returnOptions?.IncludeTotalCount == true ? found.Count : (int?)null, HasNextPage = hasNextPage };
        }
    }
}
