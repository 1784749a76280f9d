using System.ServiceModel;
using System.ServiceModel.Web;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// Defines the reserved CRM object web service.  This is a reserved object web service and intended to be used only by 
    /// ZalsaRen applications.
    /// </summary>
    [ServiceContract]
    public interface IReservedCRMService
    {
        #region Appointment

        /// <summary>
        /// Submit first pass Contacts to CRM server to find email match(es).
        /// </summary>
        /// <param name="contactSearchByEmailCriteria"></param>
        /// <param name="contactReturnOptions"></param>
        /// <param name="pageContext"></param>
        /// <returns><see cref="FindContactsByEmailResponse"/> contains a collection of <see cref="MatchedContactByEmailWrapperData"/></returns>
        /// <response code="200">Request successful</response>
        /// <response code="500">Internal Server Error</response>
        /// <response code="401">Invalid Session Token</response>
        /// <response code="403">User account does not have the permissions to use this method</response>
        /// <response code="405">Invalid Request ID</response>
        /// <response code="406">Invalid input</response>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/Contact/searchByEmail?query={contactSearchByEmailCriteria}&returnOptions={contactReturnOptions}&pageContext={pageContext}")]
        [WebInvoke(Method = "POST", UriTemplate = "/Contact/searchByEmail", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindContactsByEmailResponse FindContactsByEmail(ContactSearchByEmailCriteriaData contactSearchByEmailCriteria, ContactReturnOptionsData contactReturnOptions, PageContextData pageContext);

        /// <summary>
        /// Adds a new appointment
        /// </summary>
        /// <returns>AddAppointmentResponse contains the ID of the added appointments.</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Appointment", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        AddAppointmentResponse AddAppointment(AppointmentData appointment, List<AppointmentContactInformationData> appointmentContacts, List<UnlinkedAttendeeData> unlinkedAttendees);

        /// <summary>
        /// Add contacts to an existing Appointment
        /// </summary>
        /// <param name="appointmentId">Appointment ID to add contacts to</param>
        /// <param name="appointmentContacts">Contacts to be added to the appointment</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Appointment/{appointmentId}/addContactIds", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        AddContactsToAppointmentResponse AddContactsToAppointment(string appointmentId, List<AppointmentContactInformationData> appointmentContacts);

        /// <summary>
        /// Remove contacts from an existing Appointment
        /// </summary>
        /// <param name="appointmentId">Appointment ID to remove contacts from</param>
        /// <param name="contactIds">List of Contact ID's to be removed from the appointment</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Appointment/{appointmentId}/removeContactIds", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        RemoveContactsFromAppointmentResponse RemoveContactsFromAppointment(string appointmentId, List<string> contactIds);

        /// <summary>
        /// Updates all editable properties on an appointment.  This overwrite all properties other
        /// than the relationship items such as attendees.
        /// </summary>
        /// <param name="appointmentId">ID of the Appointment to be updated</param>
        /// <param name="appointment">Appointment data values which are to be updated. </param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Appointment/{appointmentId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        UpdateAppointmentResponse UpdateAppointment(string appointmentId, AppointmentData appointment);

        /// <summary>
        /// Deletes an existing Appointment
        /// </summary>
        /// <param name="appointmentId">Appointment ID to be deleted</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Appointment/{appointmentId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        DeleteAppointmentResponse DeleteAppointment(string appointmentId);

        /// <summary>
        /// Add an UnlinkedAttendee to an existing Appointment
        /// </summary>
        /// <param name="appointmentId">Appointment ID to add unlinked attendees to</param>
        /// <param name="unlinkedAttendee">Unlinked attendees to be added to the appointment</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Appointment/{appointmentId}/UnlinkedAttendee", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        AddUnlinkedAttendeeResponse AddUnlinkedAttendee(string appointmentId, UnlinkedAttendeeData unlinkedAttendee);

        /// <summary>
        /// Updates all editable properties on an UnlinkedAttendee.
        /// </summary>
        /// <param name="appointmentId">ID of the Appointment whose UnlinkedAttendee to be updated</param>
        /// <param name="unlinkedAttendeeId">ID of the UnlinkedAttendee to be updated</param>
        /// <param name="unlinkedAttendee">UnlinkedAttendee data values which are to be updated. </param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Appointment/{appointmentId}/UnlinkedAttendee/{unlinkedAttendeeId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        UpdateUnlinkedAttendeeResponse UpdateUnlinkedAttendee(string appointmentId, string unlinkedAttendeeId, UnlinkedAttendeeData unlinkedAttendee);

        /// <summary>
        /// Deletes an existing UnlinkedAttendee.
        /// </summary>
        /// <param name="appointmentId">Appointment ID for the Unlinked Attendee</param>
        /// <param name="unlinkedAttendeeId">Unlinked Attendee ID to be deleted</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Appointment/{appointmentId}/UnlinkedAttendee/{unlinkedAttendeeId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        DeleteUnlinkedAttendeeResponse DeleteUnlinkedAttendee(string appointmentId, string unlinkedAttendeeId);

        /// <summary>
        /// Retrieves a list of Unlinked Attendees by criteria
        /// </summary>
        /// <param name="appointmentId">Appointment ID to search for the Unlinked Attendees</param>
        /// <param name="unlinkedAttendeeSearchCriteria">Criteria for find request.  Leave a value empty if it is not used in the find</param>
        /// <returns></returns>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/Appointment/{appointmentId}/UnlinkedAttendee/search?query={unlinkedAttendeeSearchCriteria}")]
        [WebInvoke(Method = "POST", UriTemplate = "/Appointment/{appointmentId}/UnlinkedAttendee/search", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindUnlinkedAttendeesResponse FindUnlinkedAttendees(string appointmentId, UnlinkedAttendeeSearchCriteriaData unlinkedAttendeeSearchCriteria);

        #endregion

        #region Connections

        /// <summary>
        /// Get a list of Mutual Relationships
        /// </summary>
        /// <param name="mutualRelationshipSearchCriteria">Contact Ids array</param>
        /// <param name="mutualRelationshipReturnOptions">Return specific options</param>
        /// <returns><see cref="FindMutualRelationshipsResponse"/> contains a collection of <see cref="MutualRelationshipData"/></returns>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/Connections/search?query={mutualRelationshipSearchCriteria}&returnOptions={mutualRelationshipReturnOptions}")]
        [WebInvoke(Method = "POST", UriTemplate = "/Connections/search", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindMutualRelationshipsResponse FindMutualRelationships(MutualRelationshipSearchCriteriaData mutualRelationshipSearchCriteria, MutualRelationshipReturnOptionsData mutualRelationshipReturnOptions);

        #endregion

        #region Contact Sync
        /// <summary>
        /// Find any Contact who are updated and the type of update that have occured since last call to this method.
        /// </summary>
        /// <returns><see cref="FindContactUpdatesResponse"/> contains a collection of <see cref="ContactUpdatesData"/> that stores updated Contact, its update type and modified time.</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/Contact/updates", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        FindContactUpdatesResponse FindContactUpdates();
        #endregion

        #region Project Hairtrigger

        /// <summary>
        /// Find Summary about a Contact
        /// </summary>
        /// <returns><see cref="GetContactSummaryResponse"/> contains a collection of <see cref="ContactSummaryItemsData"/> that stores projectTotalCount, recentProjects, recentActivity and recenePastActions lists.</returns>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/Contact/Summary?query={contactId}&returnOptions={contactReturnOptions}")]
        [WebInvoke(Method = "POST", UriTemplate = "/Contact/Summary", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle =WebMessageBodyStyle.WrappedRequest)]
        GetContactSummaryResponse GetContactSummary(string contactId, ContactSummaryReturnOptionsData contactReturnOptions);

        /// <summary>
        /// Gets the project summary items that match the related criteria
        /// </summary>
        /// <param name="search">The search criteria.</param>
        /// <param name="projectReturnOptions">The project return options.</param>
        /// <returns></returns>
        [OperationContract]
        [IaWebInvokeAttribute(UriTemplate = "/Project/Summary?query={search}&returnOptions={projectReturnOptions}")]
        [WebInvoke(Method = "POST", UriTemplate = "/Project/Summary", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        GetProjectSummaryResponse GetProjectSummary(ProjectSummaryDetailSearchCriteriaData search, ProjectSummaryReturnOptionsData projectReturnOptions);

        /// <summary>
        /// Gets project summary items.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <param name="projectReturnOptions">The project return options.</param>
        /// <param name="pageContext">The paging context.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/Project/ProjectSummaryItems", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/Project/ProjectSummaryItems?query={search}&returnOptions={projectReturnOptions}&pageContext={pageContext}")]
        FindSummaryItemsResponse FindProjectSummaryItems(ProjectSummaryItemsSearchCriteriaData search, ProjectSummaryItemsReturnOptionsData projectReturnOptions, PageContextData pageContext);
        #endregion
        
        #region LocalUsage
        /// <summary>
        /// Logs the given usage entries.
        /// </summary>
        /// <param name="usageEntry"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/IAServer/Log/Usage", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UsageResponse LogUsage(UsageEntriesData usageEntry);
    #endregion

    }
}
