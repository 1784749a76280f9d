using System.Collections.Generic;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    ///     Service implementation for CRM service entities.
    /// </summary>
    public class ReservedCRMService : ReservedBaseService, IReservedCRMService
    {
        /// <summary>
        ///     Finds contacts by email.
        /// </summary>
        /// <param name="contactSearchByEmailCriteria">Contact search by email criteria.</param>
        /// <param name="contactReturnOptions">Contact return options.</param>
        /// <param name="pageContext">Page Context.</param>
        /// <returns>Contact Content.</returns>
        public FindContactsByEmailResponse FindContactsByEmail(ContactSearchByEmailCriteriaData contactSearchByEmailCriteria, ContactReturnOptionsData contactReturnOptions, PageContextData pageContext)
        {
            // Every operation in this class follows one pattern: copy the arguments into the
            // impl's Parameters, then pass them with an operation name to ExecuteRequestAndToken.
            // Access rules come from ReservedBaseService.ValidateExtensions.
            FindContactsByEmailImpl.Parameters parameters = new FindContactsByEmailImpl.Parameters();
            parameters.Criteria = contactSearchByEmailCriteria;
            parameters.ReturnOptions = contactReturnOptions;
            parameters.PagingOptions = pageContext;

            // The string passed here is the operation name ExecuteRequestAndToken receives. It is
            // separate from the method name, so renaming the method does not change it.
            FindContactsByEmailResponse result = ExecuteRequestAndToken<FindContactsByEmailImpl, FindContactsByEmailImpl.Parameters, FindContactsByEmailResponse>("FindContactsByEmail", parameters);
            return result;
        }

        /// <summary>
        /// Adds an appointment and returns the updated appointment results.
        /// </summary>
        /// <param name="appointment">Appointment to add</param>
        /// <param name="appointmentContacts">a collection of associated contacts to add</param>
        /// <param name="unlinkedAttendees">a collection of unlinked attendees to add</param>
        /// <returns>an AddAppointmentResponse instance</returns>
        public AddAppointmentResponse AddAppointment(AppointmentData appointment, List<AppointmentContactInformationData> appointmentContacts, List<UnlinkedAttendeeData> unlinkedAttendees)
        {
            // Either list may be null or empty. They are passed on unchanged, and the impl decides
            // what an empty set means.
            AddAppointmentImpl.Parameters parameters = new AddAppointmentImpl.Parameters
            {
                Appointment = appointment,
                AppointmentContacts = appointmentContacts,
                UnlinkedAttendees = unlinkedAttendees
            };

            AddAppointmentResponse result = ExecuteRequestAndToken<AddAppointmentImpl, AddAppointmentImpl.Parameters, AddAppointmentResponse>("AddAppointment", parameters);
            return result;
        }

        /// <summary>
        /// Adds an contact to an appointment and returns the updated appointment status.
        /// </summary>
        /// <param name="appointmentId">Appointment Id</param>
        /// <param name="appointmentContacts">a collection of associated contacts to add</param>
        /// <returns>an AddContactToAppointmentResponse instance</returns>
        public AddContactsToAppointmentResponse AddContactsToAppointment(string appointmentId, List<AppointmentContactInformationData> appointmentContacts)
        {
            // The id and contact list are passed through unchanged. No check is made here for an
            // empty list or duplicate contacts.
            AddContactsToAppointmentImpl.Parameters parameters = new AddContactsToAppointmentImpl.Parameters
            {
                AppointmentId = appointmentId,
                AppointmentContacts = appointmentContacts
            };
            AddContactsToAppointmentResponse result = ExecuteRequestAndToken<AddContactsToAppointmentImpl, AddContactsToAppointmentImpl.Parameters, AddContactsToAppointmentResponse>("AddContactsToAppointment", parameters);
            return result;
        }

        /// <summary>
        /// Removes an contact from an appointment and returns the updated appointment status.
        /// </summary>
        /// <param name="appointmentId">Appointment Id</param>
        /// <param name="contactIds">a collection of associated contacts to remove</param>
        /// <returns>an RemoveContactFromAppointmentResponse instance</returns>
        public RemoveContactsFromAppointmentResponse RemoveContactsFromAppointment(string appointmentId, List<string> contactIds)
        {
            // Contact ids are handed over as given. Duplicates or an empty list reach the impl
            // untouched.
            RemoveContactsFromAppointmentImpl.Parameters parameters = new RemoveContactsFromAppointmentImpl.Parameters
            {
                AppointmentId = appointmentId,
                ContactIds = contactIds
            };
            RemoveContactsFromAppointmentResponse result = ExecuteRequestAndToken<RemoveContactsFromAppointmentImpl, RemoveContactsFromAppointmentImpl.Parameters, RemoveContactsFromAppointmentResponse>("RemoveContactsFromAppointment", parameters);
            return result;
        }

        /// <summary>
        /// Update appointment details
        /// </summary>
        /// <param name="appointmentId">Appointment Id</param>
        /// <param name="appointment">Appointment to update</param>
        /// <returns>an UpdateAppointmentResponse instance</returns>
        public UpdateAppointmentResponse UpdateAppointment(string appointmentId, AppointmentData appointment)
        {
            // Copies the id from the call onto the appointment body, so the impl sees one id even
            // when the body carried a different or missing one. A null appointment is passed on as
            // null.
            if (appointment != null)
            {
                appointment.Id = appointmentId;
            }
            // The id is also set on the parameters, so it is available even when the appointment
            // is null.
            UpdateAppointmentImpl.Parameters parameters = new UpdateAppointmentImpl.Parameters
            {
                Appointment = appointment,
                Id = appointmentId
            };
            UpdateAppointmentResponse result = ExecuteRequestAndToken<UpdateAppointmentImpl, UpdateAppointmentImpl.Parameters, UpdateAppointmentResponse>("UpdateAppointment", parameters);
            return result;
        }

        /// <summary>
        /// Deletes the appointment
        /// </summary>
        /// <param name="appointmentId">Appointment Id</param>
        /// <returns>DeleteAppointmentResponse instance</returns>
        public DeleteAppointmentResponse DeleteAppointment(string appointmentId)
        {
            // Only the id is passed. Whether the appointment exists is left to the impl.
            DeleteAppointmentImpl.Parameters parameters = new DeleteAppointmentImpl.Parameters()
            {
                AppointmentId = appointmentId
            };
            DeleteAppointmentResponse result = ExecuteRequestAndToken<DeleteAppointmentImpl, DeleteAppointmentImpl.Parameters, DeleteAppointmentResponse>("DeleteAppointment", parameters);
            return result;
        }

        /// <summary>
        /// Finds contacts that have relationships for a specified designation.
        /// </summary>
        /// <param name="mutualRelationshipSearchCriteria">mutual relationship search criteria</param>
        /// <param name="mutualRelationshipReturnOptions">mutual relationship return options</param>
        /// <returns>Mutual relationship response.</returns>
        public FindMutualRelationshipsResponse FindMutualRelationships(MutualRelationshipSearchCriteriaData mutualRelationshipSearchCriteria, MutualRelationshipReturnOptionsData mutualRelationshipReturnOptions)
        {
            // Criteria and options are passed through as given, including null.
            FindMutualRelationshipsImpl.Parameters parameters = new FindMutualRelationshipsImpl.Parameters()
            {
                SearchCriteria = mutualRelationshipSearchCriteria,
                ReturnOptions = mutualRelationshipReturnOptions
            };
            FindMutualRelationshipsResponse result = ExecuteRequestAndToken<FindMutualRelationshipsImpl, FindMutualRelationshipsImpl.Parameters, FindMutualRelationshipsResponse>("FindMutualRelationships", parameters);
            return result;
        }

        /// <summary>
        /// Finds contact that have been modified within the server's currently configured "Contact Update Days" value.
        /// </summary>
        /// <returns>FindContactUpdateResponse instance.</returns>
        public FindContactUpdatesResponse FindContactUpdates()
        {
            // Takes no caller input. The time window comes from the server's configuration inside
            // the impl.
            FindContactUpdatesImpl.Parameters parameters = new FindContactUpdatesImpl.Parameters();
            FindContactUpdatesResponse result = ExecuteRequestAndToken<FindContactUpdatesImpl, FindContactUpdatesImpl.Parameters, FindContactUpdatesResponse>("FindContactUpdates", parameters);
            return result;
        }

        /// <summary>
        /// Adds an Unlinked attendee to an appointment and returns the updated appointment status.
        /// </summary>
        /// <param name="appointmentId">Appointment Id</param>
        /// <param name="unlinkedAttendee">UnlinkedAttendee</param>
        /// <returns>an AddUnlinkedAttendeeResponse instance</returns>
        public AddUnlinkedAttendeeResponse AddUnlinkedAttendee(string appointmentId, UnlinkedAttendeeData unlinkedAttendee)
        {
            // The attendee and the appointment id are passed separately. Nothing here links the
            // two.
            AddUnlinkedAttendeeImpl.Parameters parameters = new AddUnlinkedAttendeeImpl.Parameters
            {
                UnlinkedAttendee = unlinkedAttendee,
                AppointmentId = appointmentId
            };

            AddUnlinkedAttendeeResponse result = ExecuteRequestAndToken<AddUnlinkedAttendeeImpl, AddUnlinkedAttendeeImpl.Parameters, AddUnlinkedAttendeeResponse>("AddUnlinkedAttendee", parameters);
            return result;
        }

        /// <summary>
        /// Updates an Unlinked Attendee for an existing appointment and returns the updated appointment status.
        /// </summary>
        /// <param name="appointmentId">Appointment Id</param>
        /// <param name="unlinkedAttendeeId">Id of Unlinked Attendee to be updated</param>
        /// <param name="unlinkedAttendee">Unlinked Attendee details</param>
        /// <returns>an UpdateUnlinkedAttendeeResponse instance</returns>
        public UpdateUnlinkedAttendeeResponse UpdateUnlinkedAttendee(string appointmentId, string unlinkedAttendeeId, UnlinkedAttendeeData unlinkedAttendee)
        {
            // The attendee id comes from the separate argument rather than from the attendee body,
            // so the impl gets both.
            UpdateUnlinkedAttendeeImpl.Parameters parameters = new UpdateUnlinkedAttendeeImpl.Parameters
            {
                AppointmentId = appointmentId,
                UnlinkedAttendee = unlinkedAttendee,
                Id = unlinkedAttendeeId
            };
            UpdateUnlinkedAttendeeResponse result = ExecuteRequestAndToken<UpdateUnlinkedAttendeeImpl, UpdateUnlinkedAttendeeImpl.Parameters, UpdateUnlinkedAttendeeResponse>("UpdateUnlinkedAttendee", parameters);
            return result;
        }

        /// <summary>
        /// Removes an Unlinked attendee from an appointment and returns the updated appointment status.
        /// </summary>
        /// <param name="appointmentId">Appointment Id</param>
        /// <param name="unlinkedAttendeeId">Id of Unlinked Attendee to be removed</param>
        /// <returns>an DeleteUnlinkedAttendeeResponse instance</returns>
        public DeleteUnlinkedAttendeeResponse DeleteUnlinkedAttendee(string appointmentId, string unlinkedAttendeeId)
        {
            // A single id is wrapped in a one-element list because the impl takes a collection of
            // attendee ids. A null id becomes a list holding null.
            DeleteUnlinkedAttendeeImpl.Parameters parameters = new DeleteUnlinkedAttendeeImpl.Parameters
            {
                AppointmentId = appointmentId,
                AttendeeIds = new List<string> { unlinkedAttendeeId }
            };
            DeleteUnlinkedAttendeeResponse result = ExecuteRequestAndToken<DeleteUnlinkedAttendeeImpl, DeleteUnlinkedAttendeeImpl.Parameters, DeleteUnlinkedAttendeeResponse>("DeleteUnlinkedAttendee", parameters);
            return result;
        }

        /// <summary>
        /// Finds Unlinked attendees for the appointment.
        /// </summary>
        /// <param name="appointmentId">Appointment Id</param>
        /// <param name="unlinkedAttendeeSearchCriteria">Unlinked Attendee Search Criteria</param>
        /// <returns>FindUnlinkedAttendeesResponse instance.</returns>
        public FindUnlinkedAttendeesResponse FindUnlinkedAttendees(string appointmentId, UnlinkedAttendeeSearchCriteriaData unlinkedAttendeeSearchCriteria)
        {
            // Search criteria may be null. The appointment id scopes the search.
            FindUnlinkedAttendeesImpl.Parameters parameters = new FindUnlinkedAttendeesImpl.Parameters
            {
                SearchCriteria = unlinkedAttendeeSearchCriteria,
                AppointmentId = appointmentId
            };
            FindUnlinkedAttendeesResponse result = ExecuteRequestAndToken<FindUnlinkedAttendeesImpl, FindUnlinkedAttendeesImpl.Parameters, FindUnlinkedAttendeesResponse>("FindUnlinkedAttendees", parameters);
            return result;
        }

        /// <summary>
        /// Gets a contact summary.
        /// </summary>
        /// <param name="contactId">Contact Id.</param>
        /// <param name="contactReturnOptions">Contact return options.</param>
        /// <returns>Contact Summary.</returns>
        public GetContactSummaryResponse GetContactSummary(string contactId, ContactSummaryReturnOptionsData contactReturnOptions)
        {
            // The return options are passed under ReturnOptionsData unchanged.
            GetContactSummaryImpl.Parameters parameters = new GetContactSummaryImpl.Parameters
            {
                ContactId = contactId,
                ReturnOptionsData = contactReturnOptions
            };
            // The operation name string given here is "GetContactSummaryResponse".
            GetContactSummaryResponse result = ExecuteRequestAndToken<GetContactSummaryImpl, GetContactSummaryImpl.Parameters, GetContactSummaryResponse>("GetContactSummaryResponse", parameters);
            return result;
        }

        /// <summary>
        /// Gets a project summary.
        /// </summary>
        /// <param name="search">Project search data.</param>
        /// <param name="projectReturnOptions">Project return options.</param>
        /// <returns>Project Summary.</returns>
        public GetProjectSummaryResponse GetProjectSummary(ProjectSummaryDetailSearchCriteriaData search, ProjectSummaryReturnOptionsData projectReturnOptions)
        {
            // Search data and return options are passed through, including null.
            GetProjectSummaryImpl.Parameters parameters = new GetProjectSummaryImpl.Parameters
            {
                SearchData = search,
                ReturnOptionsData = projectReturnOptions
            };
            // The operation name string given here is "GetProjectSummaryResponse".
            GetProjectSummaryResponse result = ExecuteRequestAndToken<GetProjectSummaryImpl, GetProjectSummaryImpl.Parameters, GetProjectSummaryResponse>("GetProjectSummaryResponse", parameters);
            return result;
        }

        /// <summary>
        /// Gets a project summary items.
        /// </summary>
        /// <param name="search">Project search data.</param>
        /// <param name="projectReturnOptions">Project return options.</param>
        /// <param name="pageContext">Paging Options.</param>
        /// <returns>Project Summary items.</returns>
        public FindSummaryItemsResponse FindProjectSummaryItems(ProjectSummaryItemsSearchCriteriaData search, ProjectSummaryItemsReturnOptionsData projectReturnOptions, PageContextData pageContext)
        {
            // Paging context is passed alongside search and return options. Null paging is left to
            // the impl.
            FindProjectSummaryItemsImpl.Parameters parameters = new FindProjectSummaryItemsImpl.Parameters
            {
                SearchData = search,
                ReturnOptionsData = projectReturnOptions,
                PageContext = pageContext
            };

            // The operation name string given here is "FindSummaryItemsResponse".
            FindSummaryItemsResponse result = ExecuteRequestAndToken<FindProjectSummaryItemsImpl, FindProjectSummaryItemsImpl.Parameters, FindSummaryItemsResponse>("FindSummaryItemsResponse", parameters);
            return result;
        }

        /// <summary>
        /// Logs usage entries.
        /// </summary>
        /// <param name="usageEntries">usage entries.</param>
        /// <returns>Usage Response.</returns>
        public UsageResponse LogUsage(UsageEntriesData usageEntries)
        {
            // The usage entries are passed as one object, without being split or checked here.
            UsageLogImpl.Parameters parameters = new UsageLogImpl.Parameters
            {
                UsageEntries = usageEntries
            };
            // The operation name string given here is "UsageResponse".
            UsageResponse result = ExecuteRequestAndToken<UsageLogImpl, UsageLogImpl.Parameters, UsageResponse>("UsageResponse", parameters);
            return result;
        }
    }
}
