// Stands in for the core's ContactAlertController (ZalsaRen.InterAction.API.Core.Controllers): the alerts of a
// contact are the activities and appointments it is linked to (through the in-memory Activity and Appointment
// directors), one alert each, in the date range and of the activity types asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Controllers
{
    public partial class CoreControllers
    {
        public ContactAlertController GetContactAlertController() => new ContactAlertController(m_Request);
    }

    public class ContactAlertController
    {
        private readonly CoreRequest m_Request;

        public ContactAlertController(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindResult
        {
            public List<ContactAlertModel> ContactAlerts { get; set; }
            public List<ContactModel> Contacts { get; set; }
            public int? TotalCount { get; set; }
            public bool HasAnotherPage { get; set; }
        }

        /// <summary>
        /// Alerts of the contact named (and of its firm contact or user copies), or of every contact in the user's
        /// collection when none is named; most recent first unless a sort is given.
        /// </summary>
        public FindResult FindContactAlerts(ContactAlertSearchCriteriaData criteria, ContactAlertReturnOptionsData returnOptions, PageContextData pageContext)
        {
            criteria = criteria ?? new ContactAlertSearchCriteriaData();
            returnOptions = returnOptions ?? new ContactAlertReturnOptionsData();
            HashSet<DomainId> contactIds = RelatedContactIds(criteria.ContactId);
            var typeIds = (criteria.ActivityTypeIds ?? new List<string>()).Select(DomainId.Parse).ToList();
            Func<ActivityModel, DateTime?, bool> wanted = (a, date) => ActivityDirector.InRange(date, criteria.ContactAlertDateRange)
                && (typeIds.Count == 0 || typeIds.Contains(a.ActivityTypeId));

            var alerts = ActivityDirector.Activities.All()
                .Where(a => wanted(a, a.ActivityDateTime) && a.Contacts.Any(c => contactIds.Contains(c.ContactId)))
                .Select(a => Alert(a, a.ActivityDateTime, a.Contacts.Select(c => c.ContactId), returnOptions.IncludeNotes))
                .Concat(AppointmentDirector.Appointments.All()
                    .Where(a => wanted(a, a.AppointmentStartDateTime) && a.AppointmentContacts.Any(c => contactIds.Contains(c.ContactId)))
                    .Select(a => Alert(a, a.AppointmentStartDateTime, a.AppointmentContacts.Select(c => c.ContactId), returnOptions.IncludeNotes)));
            IOrderedEnumerable<ContactAlertModel> ordered = null;
            foreach (var level in new SimpleSortModel(returnOptions.SortContext).Levels.Where(l => l.Item1 == "DateTime" || l.Item1 == "CreateDateTime"))
            {
                Func<ContactAlertModel, object> key = level.Item1 == "DateTime" ? a => a.DateTime?.DateTime : (Func<ContactAlertModel, object>)(a => a.CreateDateTime);
                ordered = ordered == null ? (level.Item2 ? alerts.OrderBy(key) : alerts.OrderByDescending(key))
                    : (level.Item2 ? ordered.ThenBy(key) : ordered.ThenByDescending(key));
            }
            List<ContactAlertModel> found = (ordered ?? alerts.OrderByDescending(a => a.DateTime?.DateTime)).ToList();

            bool hasNextPage = false;
            var paging = new PagingOptionsModel(pageContext ?? new PageContextData());
            paging.FillInDefaultValues(m_Request);
            List<ContactAlertModel> page = paging.PageItems(found, out hasNextPage);
            return new FindResult
            {
                ContactAlerts = returnOptions.IncludeQueryResults == false ? null : page,
                Contacts = returnOptions.IncludeContacts == true
                    ? page.SelectMany(a => a.ContactIds).Distinct().Select(ContactDirector.Contacts.Get).Where(c => c != null).ToList() : null,
                TotalCount = returnOptions.IncludeTotalCount == true ? found.Count : (int?)null,
                HasAnotherPage = hasNextPage
            };
        }

        private static ContactAlertModel Alert(ActivityModel activity, DateTime? date, IEnumerable<DomainId> contactIds, bool? includeNotes)
        {
            ActivityModel child = ActivityDirector.WithoutNotesUnless(activity, includeNotes);
            return new ContactAlertModel
            {
                ActivityTypeGroupId = activity.ActivityTypeGroupId ?? ActivityTypeDirector.Table.Find(activity.ActivityTypeId)?.GroupId,
                ChildActivities = child is AppointmentModel ? null : new List<ActivityModel> { child },
                ChildAppointment = child as AppointmentModel,
                ContactIds = contactIds.ToList(),
                DateTime = date == null ? null : new GlobalDateTime(date.Value),
                CreateDateTime = activity.CreateDateTime,
                CreateId = activity.CreateId
            };
        }

        /// <summary>The contact with the firm contact it was copied from and the user contacts copied from it.</summary>
        private HashSet<DomainId> RelatedContactIds(string contactId)
        {
            var contacts = ContactDirector.Contacts.All();
            if (string.IsNullOrEmpty(contactId))
            {
                DomainId userId = m_Request.Session.UserIDAsDomainId;
                var mine = contacts.Where(c => c.UserFirmScope == Common.Enumeration.UserFirmScopeIndicator.User && c.CreateId == userId).ToList();
                return new HashSet<DomainId>(mine.Select(c => c.Id).Concat(mine.Where(c => c.ParentId != null).Select(c => c.ParentId)));
            }
            DomainId id = DomainId.Parse(contactId);
            DomainId parentId = ContactDirector.Contacts.Get(id)?.ParentId;
            return new HashSet<DomainId>(new[] { id }.Concat(contacts.Where(c => c.ParentId == id || (parentId != null && c.Id == parentId)).Select(c => c.Id)));
        }
    }
}
