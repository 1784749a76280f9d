// Stands in for the core's AppointmentDirector (ZalsaRen.InterAction.API.Core.Directors): appointments kept in
// memory with their contacts and their unlinked attendees (attendees matched to no contact); added, found,
// updated and deleted.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public AppointmentDirector AppointmentDirector => new AppointmentDirector(m_Request);
    }

    public class AppointmentDirector
    {
        internal static readonly ModelStore<AppointmentModel> Appointments = new ModelStore<AppointmentModel>(30000);

        private static readonly ModelStore<UnlinkedAttendeeModel> UnlinkedAttendees = new ModelStore<UnlinkedAttendeeModel>(50000);

        private readonly CoreRequest m_Request;

        public AppointmentDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindAppointmentsResult
        {
            public List<AppointmentModel> Appointments { get; set; }
            public List<ProjectModel> Projects { get; set; }
            public List<UserModel> Originators { get; set; }
            public List<UserModel> Owners { get; set; }
            public int? TotalCount { get; set; }
            public bool HasAnotherPage { get; set; }
        }

        public class FindUnlinkedAttendeesResult
        {
            public List<UnlinkedAttendeeModel> UnlinkedAttendees { get; set; }
            public int? TotalCount { get; set; }
        }

        /// <summary>Stores the appointment (originated and owned by the user unless it names others) with its contacts and unlinked attendees.</summary>
        public DomainId AddAppointment(AppointmentModel model, List<AppointmentContactInformationModel> contacts, List<UnlinkedAttendeeModel> unlinkedAttendees)
        {
            ActivityDirector.CheckContactsExist(contacts.Select(c => c.ContactId));
            ActivityDirector.Stamp(m_Request, model, true);
            model.ActivityTypeGroupId = model.ActivityTypeGroupId ?? ActivityTypeDirector.Table.Find(model.ActivityTypeId)?.GroupId;
            model.OriginatorId = model.OriginatorId ?? m_Request.Session.UserIDAsDomainId;
            model.OwnerId = model.OwnerId ?? m_Request.Session.UserIDAsDomainId;
            model.AppointmentContacts = new List<AppointmentContactInformationModel>();
            model.Id = Appointments.Add(model);
            AddContactsToAppointment(model.Id, contacts);
            foreach (UnlinkedAttendeeModel attendee in unlinkedAttendees ?? new List<UnlinkedAttendeeModel>())
            {
                attendee.AppointmentId = model.Id;
                AddUnlinkedAttendee(attendee);
            }
            return model.Id;
        }

        /// <summary>Fields the update leaves unset keep their stored values.</summary>
        public void UpdateAppointment(AppointmentModel model)
        {
            AppointmentModel stored = Get(model.Id);
            ActivityDirector.CopySetFields(model, stored);
            ActivityDirector.Stamp(m_Request, stored, false);
        }

        /// <summary>Its unlinked attendees go with it.</summary>
        public void DeleteAppointment(DomainId appointmentId)
        {
            if (!Appointments.Remove(appointmentId))
            {
                RaiseInvalidIdError(appointmentId);
            }
            foreach (UnlinkedAttendeeModel attendee in UnlinkedAttendees.All().Where(u => u.AppointmentId == appointmentId))
            {
                UnlinkedAttendees.Remove(attendee.Id);
            }
        }

        public void RaiseInvalidIdError(DomainId id)
        {
            InputIdNotFoundInDatabaseException.Throw("Id", id);
        }

        /// <summary>Links each contact once, keeping the external id it was sent with.</summary>
        public void AddContactsToAppointment(DomainId appointmentId, List<AppointmentContactInformationModel> contacts)
        {
            AppointmentModel appointment = Get(appointmentId);
            ActivityDirector.CheckContactsExist(contacts.Select(c => c.ContactId));
            lock (appointment.AppointmentContacts)
            {
                foreach (AppointmentContactInformationModel contact in contacts.Where(c => appointment.AppointmentContacts.All(l => l.ContactId != c.ContactId)))
                {
                    appointment.AppointmentContacts.Add(new AppointmentContactInformationModel { ContactId = contact.ContactId, ExternalId = contact.ExternalId, ContactAddedToAppointmentDateTime = ActivityDirector.Now() });
                }
            }
        }

        public void RemoveContactsFromAppointment(DomainId appointmentId, List<DomainId> contactIds)
        {
            AppointmentModel appointment = Get(appointmentId);
            lock (appointment.AppointmentContacts)
            {
                appointment.AppointmentContacts.RemoveAll(c => contactIds.Contains(c.ContactId));
            }
        }

        public FindAppointmentsResult FindAppointments(AppointmentSearchCriteriaModel criteria, AppointmentReturnOptionsModel returnOptions, SimpleSortModel sortContext, PagingOptionsModel pagingOptions)
        {
            var found = Appointments.All().Where(a => ActivityDirector.Matches(a, criteria, a.AppointmentContacts.Select(c => c.ContactId))
                && ActivityDirector.InRange(a.AppointmentStartDateTime, criteria.AppointmentStartDateRange)
                && ActivityDirector.InRange(a.AppointmentEndDateTime, criteria.AppointmentEndDateRange)
                && (string.IsNullOrEmpty(criteria.Organizer) || string.Equals(a.Organizer, criteria.Organizer, StringComparison.OrdinalIgnoreCase))
                && (criteria.OwnerId == null || a.OwnerId == criteria.OwnerId)
                && (string.IsNullOrEmpty(criteria.ExchangeServerId) || a.ExchangeServerId == criteria.ExchangeServerId)
                && (string.IsNullOrEmpty(criteria.ActivityClassIndicator) || a.ActivityClassIndicator == criteria.ActivityClassIndicator));
            return Page(found, returnOptions, sortContext, pagingOptions);
        }

        /// <summary>Appointments whose summary, notes or location hold the text of the expression.</summary>
        public FindAppointmentsResult FindAppointmentsAdvanced(AppointmentAdvancedSearchModel search, AppointmentAdvancedSearchOptionsModel options, AppointmentReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            var found = Appointments.All().Where(a => new[] { a.Summary, a.Notes, a.AppointmentLocation }.Any(v => ActivityDirector.Contains(v, search.Expression)));
            return Page(found, returnOptions, sortContext, pagingOptions);
        }

        public DomainId AddUnlinkedAttendee(UnlinkedAttendeeModel model)
        {
            Get(model.AppointmentId);
            model.CreateId = model.LastEditId = m_Request.Session.UserIDAsDomainId;
            model.CreateDateTime = model.LastEditDateTime = ActivityDirector.Now();
            return model.Id = UnlinkedAttendees.Add(model);
        }

        /// <summary>The attendee must be one of the appointment's; fields the update leaves unset keep their stored values.</summary>
        public void UpdateUnlinkedAttendee(UnlinkedAttendeeModel model)
        {
            UnlinkedAttendeeModel stored = GetAttendee(model.AppointmentId, model.Id);
            ActivityDirector.CopySetFields(model, stored);
            stored.LastEditId = m_Request.Session.UserIDAsDomainId;
            stored.LastEditDateTime = ActivityDirector.Now();
        }

        /// <summary>Every attendee is checked before any is removed.</summary>
        public void RemoveUnlinkedAttendee(DomainId appointmentId, List<DomainId> attendeeIds)
        {
            foreach (DomainId attendeeId in attendeeIds)
            {
                GetAttendee(appointmentId, attendeeId);
            }
            foreach (DomainId attendeeId in attendeeIds)
            {
                UnlinkedAttendees.Remove(attendeeId);
            }
        }

        public FindUnlinkedAttendeesResult FindUnlinkedAttendees(UnlinkedAttendeeSearchCriteriaModel criteria, UnlinkedAttendeeReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            Get(criteria.AppointmentId);
            var found = UnlinkedAttendees.All().Where(u => u.AppointmentId == criteria.AppointmentId && (criteria.Id == null || u.Id == criteria.Id));
            var ordered = found.OrderBy(u => u.Id.SingleId);
            List<UnlinkedAttendeeModel> sorted = sortContext != null ? sortContext.Sort(ordered) : ordered.ToList();
            var page = ActivityDirector.PageItems(m_Request, sorted, pagingOptions, out bool hasNextPage);
            return new FindUnlinkedAttendeesResult { UnlinkedAttendees = page, TotalCount = returnOptions?.IncludeTotalCount == true ? sorted.Count : (int?)null };
        }

        internal AppointmentModel Get(DomainId appointmentId)
        {
            AppointmentModel appointment = Appointments.Get(appointmentId);
            if (appointment == null)
            {
                RaiseInvalidIdError(appointmentId);
            }
            return appointment;
        }

        private UnlinkedAttendeeModel GetAttendee(DomainId appointmentId, DomainId attendeeId)
        {
            Get(appointmentId);
            UnlinkedAttendeeModel attendee = UnlinkedAttendees.Get(attendeeId);
            if (attendee == null || attendee.AppointmentId != appointmentId)
            {
                InputIdNotFoundInDatabaseException.Throw("UnlinkedAttendee.Id", attendeeId);
            }
            return attendee;
        }

        /// <summary>In the order asked for, earliest start first within it.</summary>
        private FindAppointmentsResult Page(IEnumerable<AppointmentModel> appointments, AppointmentReturnOptionsModel returnOptions, SimpleSortModel sortContext, PagingOptionsModel pagingOptions)
        {
            var ordered = appointments.OrderBy(a => a.AppointmentStartDateTime).ThenBy(a => a.Id.SingleId);
            List<AppointmentModel> found = sortContext != null ? sortContext.Sort(ordered) : ordered.ToList();
            List<AppointmentModel> page = ActivityDirector.PageItems(m_Request, found, pagingOptions, out bool hasNextPage)
                .Select(a => ActivityDirector.WithoutNotesUnless(a, returnOptions?.IncludeNotes)).ToList();
            return new FindAppointmentsResult
            {
                Appointments = page,
                Projects = ActivityDirector.ProjectsOf(page),
                Originators = ActivityDirector.OriginatorsOf(page),
                Owners = ActivityDirector.UsersOf(page.Select(a => a.OwnerId)),
                TotalCount = returnOptions?.IncludeTotalCount == true ? found.Count : (int?)null,
                HasAnotherPage = hasNextPage
            };
        }
    }
}
