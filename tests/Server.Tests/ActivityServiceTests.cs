/*
 * Exercises the server's activity, appointment and unlinked-attendee service implementations end
 * to end. Each test opens a CoreSession, registers it in CoreSessionCache, and passes only the
 * session's token to the Impl classes. Contacts are added directly through the session's
 * CoreRequest directors. Each test then walks an object through add, link, find, update and
 * delete, checking what each step leaves behind.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;
using Reserved = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService;

namespace Server.Tests
{
    public class ActivityServiceTests
    {
        /// <summary>
        /// Registering the session in CoreSessionCache.Instance ties the returned token to it for
        /// the Impl calls.
        /// </summary>
        private static string SignIn(out CoreSession session, string user = "jsmith", string password = "Welcome1")
        {
            session = new CoreSession();
            session.OpenSession(user, password);
            CoreSessionCache.Instance.Add(session);
            return session.Token;
        }

        private static string AddContact(CoreSession session, string lastName, UserFirmScopeIndicator scope)
        {
            var result = new CoreRequest(session).Directors.ContactDirector.AddContact(
                new ContactModel { LastName = lastName, DisplayName = lastName, ContactEntityType = ContactEntityTypeIndicator.Person, UserFirmScope = scope }, ContactHookUp.None);
            // User-scope contacts come back with a UserContactId and firm-scope contacts with a
            // FirmContactId. The matching id is returned as a string for the transport requests.
            return (scope == UserFirmScopeIndicator.User ? result.UserContactId : result.FirmContactId).ToString();
        }

        /// <summary>
        /// A minimal activity with a global regarding, editable by everyone, and with a date-time
        /// inside the range that WatchedInDecember searches.
        /// </summary>
        private static ActivityData Activity(string summary) => new ActivityData
        {
            ActivityDateTime = "2026-12-01T10:00:00", ActivityTypeId = "1", Summary = summary, Notes = "Agenda",
            Regarding = new ActivityRegardingData { RegardingType = "Global" },
            AccessRights = new ActivityAccessRightsData { RestrictEditIndicator = "Everyone", Visibility = "UseVisibilityGroup" }
        };

        /// <summary>
        /// Covers the whole month that Activity's date-time falls in, so newly added activities
        /// show up in watch-list results.
        /// </summary>
        private static FindWatchedActivitiesImpl.Parameters WatchedInDecember() => new FindWatchedActivitiesImpl.Parameters
        {
            SearchCriteria = new WatchedActivitySearchCriteriaData { ActivityDateRange = new SimpleDateRangeData { FromDate = "2026-12-01", ToDate = "2026-12-31" } }
        };

        [Fact]
        public void ActivityIsAddedLinkedWatchedUpdatedAndDeleted()
        {
            string token = SignIn(out CoreSession session);
            string firm = AddContact(session, "Orwell", UserFirmScopeIndicator.Firm);
            string mine = AddContact(session, "Huxley", UserFirmScopeIndicator.User);

            // Added with the firm contact; the user contact is linked separately afterwards.
            string id = new AddActivityImpl().Execute(token, new AddActivityImpl.Parameters { Activity = Activity("Kick-off"), ContactIds = new List<string> { firm } }).ActivityId;
            new AddContactsToActivityImpl().Execute(token, new AddContactsToActivityImpl.Parameters { ActivityId = id, ContactIds = new List<string> { mine } });
            // The get call reuses FindActivitiesImpl.Parameters, filtered by Id.
            var got = new GetActivityImpl().Execute(token, new FindActivitiesImpl.Parameters { SearchCriteria = new ActivitySearchCriteriaData { Id = id } });
            Assert.Equal("Kick-off", got.Activities.Single().Summary);
            // Notes were set on add, but the get result is expected to carry none.
            Assert.Null(got.Activities.Single().Notes);
            var contacts = new FindActivityContactsImpl().Execute(token, new FindActivityContactsImpl.Parameters { SearchCriteria = new ActivityContactSearchCriteriaData { ActivityId = id } });
            // The contacts come back in the order they were linked.
            Assert.Equal(new[] { "Orwell", "Huxley" }, contacts.ActivityContacts.Select(c => c.DisplayName));
            var watched = new FindWatchedActivitiesImpl().Execute(token, WatchedInDecember());
            // Only the user-scope contact is listed against the watched activity, not the firm
            // contact.
            Assert.Equal(new[] { mine }, watched.WatchedActivities.Single(w => w.Activity.Id == id).ContactIds);

            // Removing the firm contact leaves the user contact, which the later search filters
            // on.
            new RemoveContactsFromActivityImpl().Execute(token, new RemoveContactsFromActivityImpl.Parameters { ActivityId = id, ContactIds = new List<string> { firm } });
            // An Update action with only Summary set. The regarding type set on add is still
            // present afterwards.
            new UpdateActivityImpl().Execute(token, new UpdateActivityImpl.Parameters { Id = id, Activity = new ActivityData { Id = id, UpdateAction = "Update", Summary = "Kick-off moved" } });
            // A lowercase prefix finds the changed summary, so the starts-with search ignores
            // case. ContactId narrows the search to activities linked to the user contact.
            var found = new FindActivitiesImpl().Execute(token, new FindActivitiesImpl.Parameters { SearchCriteria = new ActivitySearchCriteriaData { Summary = "kick-off m", StartsWithSearch = true, ContactId = mine } });
            Assert.Equal("Global", found.Activities.Single().Regarding.RegardingType);
            // Originators holds the single signed-in account.
            Assert.Equal("jsmith", found.Originators.Single().AccountName);

            new DeleteActivityImpl().Execute(token, new DeleteActivityImpl.Parameters { ActivityId = id });
            // After the delete, the get by id throws rather than returning an empty list.
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new GetActivityImpl().Execute(token, new FindActivitiesImpl.Parameters { SearchCriteria = new ActivitySearchCriteriaData { Id = id } }));
        }

        [Fact]
        public void WatchedActivitiesFollowTheWatchListPreferences()
        {
            // A different account from the other tests, whose watched list is expected to hold
            // just this one activity.
            string token = SignIn(out CoreSession session, "mjones", "Spring2024");
            var contactIds = new List<string> { AddContact(session, "Austen", UserFirmScopeIndicator.User) };
            new AddActivityImpl().Execute(token, new AddActivityImpl.Parameters { Activity = Activity("Tea"), ContactIds = contactIds });
            Assert.Equal("Tea", new FindWatchedActivitiesImpl().Execute(token, WatchedInDecember()).WatchedActivities.Single().Activity.Summary);

            // Turning IsWatchingMyContacts off removes the activity, which is linked through the
            // user's own contact, from the watched results.
            new UpdateWatchListPreferencesImpl().Execute(token, new UpdateWatchListPreferencesImpl.Parameters { userId = "1002", WatchListPreferences = new WatchListPreferencesData { IsWatchingMyContacts = false } });
            Assert.Empty(new FindWatchedActivitiesImpl().Execute(token, WatchedInDecember()).WatchedActivities);
        }

        [Fact]
        public void ActivitiesArePagedInTheOrderAskedFor()
        {
            string token = SignIn(out CoreSession session);
            var contactIds = new List<string> { AddContact(session, "Byron", UserFirmScopeIndicator.Firm) };
            // Two activities whose summaries share a prefix, so they sort apart only on their
            // second word.
            foreach (string summary in new[] { "Zeta one", "Zeta two" })
            {
                new AddActivityImpl().Execute(token, new AddActivityImpl.Parameters { Activity = Activity(summary), ContactIds = contactIds });
            }
            var sort = new SortContextData { SortLevels = new List<SortLevelData> { new SortLevelData { SortExpression = "Summary", SortDirection = "Descending" } } };
            // Sorting by summary descending puts Zeta two before Zeta one. A page size of 1
            // returns only that activity and leaves a next page, and IncludeTotalCount reports
            // both matches.
            var found = new FindActivitiesImpl().Execute(token, new FindActivitiesImpl.Parameters
            {
                SearchCriteria = new ActivitySearchCriteriaData { Summary = "Zeta", StartsWithSearch = true },
                ReturnOptions = new ActivityReturnOptionsData { SortContext = sort, IncludeTotalCount = true },
                PagingOptions = new PageContextData { PageNumber = 1, PageSize = 1 }
            });
            Assert.Equal("Zeta two", found.Activities.Single().Summary);
            Assert.True(found.HasNextPage);
            Assert.Equal(2, found.TotalCount);
        }

        [Fact]
        public void ActivityRegardingAProjectNeedsContacts()
        {
            string token = SignIn(out _);
            ActivityData activity = Activity("Pitch");
            // An activity regarding a project, with no ContactIds, must be refused, and the
            // exception names the missing argument.
            activity.Regarding = new ActivityRegardingData { RegardingType = "Project", ProjectId = "40001" };
            var error = Assert.Throws<MissingArgumentException>(() => new AddActivityImpl().Execute(token, new AddActivityImpl.Parameters { Activity = activity }));
            Assert.Equal("ContactIds", error.ArgumentName);
        }

        [Fact]
        public void AppointmentIsAddedFoundUpdatedAndDeleted()
        {
            string token = SignIn(out CoreSession session);
            string contact = AddContact(session, "Woolf", UserFirmScopeIndicator.Firm);
            var appointment = new AppointmentData
            {
                AppointmentStartDateTime = "2026-12-02T09:00:00", AppointmentEndDateTime = "2026-12-02T10:00:00", ActivityTypeId = "1",
                Summary = "Board review", Notes = "Budget", AppointmentLocation = "Room 4", Regarding = new ActivityRegardingData { RegardingType = "Global" }
            };
            // Appointments are added through the reserved service, here with one linked contact
            // carrying an external id and one attendee that matched no contact.
            string id = new Reserved.AddAppointmentImpl().Execute(token, new Reserved.AddAppointmentImpl.Parameters
            {
                Appointment = appointment,
                AppointmentContacts = new List<AppointmentContactInformationData> { new AppointmentContactInformationData { ContactId = contact, ExternalId = "woolf@example.org" } },
                UnlinkedAttendees = new List<UnlinkedAttendeeData> { new UnlinkedAttendeeData { DisplayName = "Guest", ReasonIndicator = "NoMatch" } }
            }).AppointmentId;

            // GetAppointmentImpl takes the find parameters with an Id criterion, as
            // GetActivityImpl does.
            var got = new GetAppointmentImpl().Execute(token, new FindAppointmentsImpl.Parameters { SearchCriteria = new AppointmentSearchCriteriaData { Id = id } });
            // Unlike the activity get, the appointment get returns its notes, and Owners holds the
            // signed-in account.
            Assert.Equal("Budget", got.Appointments.Single().Notes);
            Assert.Equal("jsmith", got.Owners.Single().AccountName);
            var contacts = new FindAppointmentContactsImpl().Execute(token, new FindAppointmentContactsImpl.Parameters { SearchCriteria = new AppointmentContactSearchCriteriaData { AppointmentId = id } });
            Assert.Equal("woolf@example.org", contacts.AppointmentContacts.Single().ExternalId);

            new Reserved.UpdateAppointmentImpl().Execute(token, new Reserved.UpdateAppointmentImpl.Parameters { Id = id, Appointment = new AppointmentData { Id = id, UpdateAction = "Update", AppointmentLocation = "Room 9" } });
            // The advanced search text is the new location in lowercase, and it finds the updated
            // appointment.
            var found = new FindAppointmentsImpl().Execute(token, new FindAppointmentsImpl.Parameters { AdvancedSearchCriteria = new AppointmentAdvancedSearchCriteriaData { CompoundSearchExpressionData = "room 9" } });
            Assert.Equal(id, found.Appointments.Single().Id);

            new Reserved.RemoveContactsFromAppointmentImpl().Execute(token, new Reserved.RemoveContactsFromAppointmentImpl.Parameters { AppointmentId = id, ContactIds = new List<string> { contact } });
            Assert.Empty(new FindAppointmentContactsImpl().Execute(token, new FindAppointmentContactsImpl.Parameters { SearchCriteria = new AppointmentContactSearchCriteriaData { AppointmentId = id } }).AppointmentContacts);
            new Reserved.DeleteAppointmentImpl().Execute(token, new Reserved.DeleteAppointmentImpl.Parameters { AppointmentId = id });
            // After the delete, a find by id returns an empty list, whereas GetActivityImpl threw.
            Assert.Empty(new FindAppointmentsImpl().Execute(token, new FindAppointmentsImpl.Parameters { SearchCriteria = new AppointmentSearchCriteriaData { Id = id } }).Appointments);
        }

        [Fact]
        public void UnknownAppointmentIsNotUpdated()
        {
            string token = SignIn(out _);
            // An update naming an id that is not in the database throws.
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new Reserved.UpdateAppointmentImpl().Execute(token, new Reserved.UpdateAppointmentImpl.Parameters { Id = "39999", Appointment = new AppointmentData { Id = "39999", UpdateAction = "Update", Summary = "Moved" } }));
        }

        [Fact]
        public void UnlinkedAttendeeIsAddedFoundUpdatedAndDeleted()
        {
            string token = SignIn(out _);
            // An appointment with no regarding and no contacts, used to hold the attendee.
            string appointment = new Reserved.AddAppointmentImpl().Execute(token, new Reserved.AddAppointmentImpl.Parameters
            {
                Appointment = new AppointmentData { Summary = "Lunch", Regarding = new ActivityRegardingData { RegardingType = "NoRegarding" } }
            }).AppointmentId;
            string id = new AddUnlinkedAttendeeImpl().Execute(token, new AddUnlinkedAttendeeImpl.Parameters
            {
                AppointmentId = appointment, UnlinkedAttendee = new UnlinkedAttendeeData { DisplayName = "Visitor", ElectronicAddress = "v@example.org", ReasonIndicator = "NoMatch" }
            }).UnlinkedAttendeeId;

            // Only ReasonIndicator is sent. The find below shows that the electronic address from
            // the add survives.
            new UpdateUnlinkedAttendeeImpl().Execute(token, new UpdateUnlinkedAttendeeImpl.Parameters { AppointmentId = appointment, Id = id, UnlinkedAttendee = new UnlinkedAttendeeData { Id = id, ReasonIndicator = "Employee" } });
            var found = new FindUnlinkedAttendeesImpl().Execute(token, new FindUnlinkedAttendeesImpl.Parameters { AppointmentId = appointment, SearchCriteria = new UnlinkedAttendeeSearchCriteriaData() });
            Assert.Equal("Employee", found.UnlinkedAttendees.Single().ReasonIndicator);
            Assert.Equal("v@example.org", found.UnlinkedAttendees.Single().ElectronicAddress);

            // The delete takes a list of attendee ids.
            new DeleteUnlinkedAttendeeImpl().Execute(token, new DeleteUnlinkedAttendeeImpl.Parameters { AppointmentId = appointment, AttendeeIds = new List<string> { id } });
            Assert.Empty(new FindUnlinkedAttendeesImpl().Execute(token, new FindUnlinkedAttendeesImpl.Parameters { AppointmentId = appointment, SearchCriteria = new UnlinkedAttendeeSearchCriteriaData() }).UnlinkedAttendees);
            // An attendee with no DisplayName is refused with MissingArgumentException.
            Assert.Throws<MissingArgumentException>(() => new AddUnlinkedAttendeeImpl().Execute(token, new AddUnlinkedAttendeeImpl.Parameters { AppointmentId = appointment, UnlinkedAttendee = new UnlinkedAttendeeData { ReasonIndicator = "NoMatch" } }));
        }
    }
}
