// Stands in for the core's ActivityContactDirector (ZalsaRen.InterAction.API.Core.Directors): the contacts
// linked to one activity (or to every activity), described from the contacts held by the ContactDirector.
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public ActivityContactDirector ActivityContactDirector => new ActivityContactDirector(m_Request);
    }

    public class ActivityContactDirector
    {
        private readonly CoreRequest m_Request;

        public ActivityContactDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindActivityContactsResult
        {
            public List<ActivityContactInformationModel> ActivityContacts { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
        }

        /// <summary>Links to contacts that no longer exist are left out; the contact itself only when asked for.</summary>
        public FindActivityContactsResult FindActivityContacts(ActivityContactSearchCriteriaModel criteria, ActivityContactReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            var activities = criteria.ActivityId == null ? ActivityDirector.Activities.All() : new List<ActivityModel> { ActivityDirector.Activities.Get(criteria.ActivityId) };
            if (criteria.ActivityId != null && activities[0] == null)
            {
                new ActivityDirector(m_Request).RaiseInvalidIdError(criteria.ActivityId);
            }
            var found = new List<ActivityContactInformationModel>();
            foreach (var link in activities.SelectMany(a => a.Contacts.ToList()))
            {
                ContactModel contact = ContactDirector.Contacts.Get(link.ContactId);
                if (contact != null)
                {
                    found.Add(new ActivityContactInformationModel
                    {
                        ContactId = link.ContactId,
                        ContactAddedToActivityDateTime = link.ContactAddedToActivityDateTime,
                        DisplayName = contact.DisplayName,
                        ContactEntityType = contact.ContactEntityType.ToString(),
                        ContactState = contact.ContactState,
                        CompanyName = contact.CompanyName,
                        PrimaryEmail = contact.ElectronicAddresses?.Select(e => e.AddressText).FirstOrDefault(),
                        Contact = returnOptions?.IncludeContacts == true ? contact : null
                    });
                }
            }
            List<ActivityContactInformationModel> sorted = sortContext != null ? sortContext.Sort(found) : found;
            var page = ActivityDirector.PageItems(m_Request, sorted, pagingOptions, out bool hasNextPage);
            return new FindActivityContactsResult { ActivityContacts = page, TotalCount = returnOptions?.IncludeTotalCount == true ? found.Count : (int?)null, HasNextPage = hasNextPage };
        }
    }
}
