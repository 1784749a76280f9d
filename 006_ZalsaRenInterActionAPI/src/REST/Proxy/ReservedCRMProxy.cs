using System;
using System.Collections.Generic;
using System.Reflection;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer;

namespace ZalsaRen.InterAction.API.REST.Proxy
{
    /// <summary>
    /// Proxy for ReservedCRMService.svc; because its contract is IReservedCRMService, every
    /// operation also gets the reserved-id behavior built from the connection.
    /// </summary>
    public class ReservedCRMProxy : ProxyBase< IReservedCRMService >
    {
        private const string ServicePath = "ReservedCRMService.svc";

        public ReservedCRMProxy()
        {
            // Records the caller's assembly version so the server can check compatibility.
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            Initialize( new ProxySettings { RelativeServiceUriPath = ServicePath } );

        }

        /// <summary>
        /// Takes the server's base URI; ServicePath is joined to it for every call.
        /// </summary>
        public ReservedCRMProxy(string uri)
        {
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            Initialize(new ProxySettings { ApiRestBaseUri = uri, RelativeServiceUriPath = ServicePath});

        }

        /// <summary>
        /// Returns a list of contacts updated since the last time this was called.
        /// </summary>
        /// <param name="connection">The connection between the client and the engine.</param>
        /// <returns>A response object containing the list of contact updates.</returns>
        public FindContactUpdatesResponse FindContactUpdates( IConnection connection )
        {
            return InvokeRestService< FindContactUpdatesResponse >(
                    connection ,
                    () => 
                    {
                        return m_RESTService.FindContactUpdates();
                    }
            );
        }

        /// <summary>
        /// Returns a list of contacts for the specified email.
        /// </summary>
        /// <param name="connection">The connection between the client and the engine.</param>
        /// <param name="searchCriteria">The search criteria containing the email to find.</param>
        /// <param name="returnOptions">The options indicating which attributes/elements to include in the result.</param>
        /// <param name="pageContext">The parameters for a single pagination page.</param>
        /// <returns>A response object containing the set of contacts found from the search and options specified.</returns>
        public FindContactsByEmailResponse FindContactsByEmail( IConnection connection , ContactSearchByEmailCriteriaData searchCriteria , ContactReturnOptionsData returnOptions , PageContextData pageContext )
        {
            // Paging comes from pageContext; each call returns a single page.
            return InvokeRestService< FindContactsByEmailResponse >(
                connection ,
                () => 
                {
                    return m_RESTService.FindContactsByEmail( searchCriteria , returnOptions , pageContext );
                }
            );
        }

        /// <summary>
        /// Adds an appointment with its linked contacts and unlinked attendees in one request; the
        /// lists are sent as given.
        /// </summary>
        public AddAppointmentResponse AddAppointment( IConnection connection , AppointmentData appointment , List< AppointmentContactInformationData > appointmentContacts , List< UnlinkedAttendeeData > unlinkedAttendees )
        {
            return InvokeRestService < AddAppointmentResponse >(
                connection ,
                () => 
                {
                    return m_RESTService.AddAppointment( appointment , appointmentContacts , unlinkedAttendees );
                }
            );
        }

        /// <summary>
        /// Updates an Appointment.
        /// </summary>
        /// <param name="connection">The connection between the client and the engine.</param>
        /// <param name="appointment">The Appointment to update.</param>
        /// <returns>The unique identifier for the Appointment .</returns>
        public UpdateAppointmentResponse UpdateAppointment( IConnection connection , AppointmentData appointment )
        {
            return InvokeRestService < UpdateAppointmentResponse >(
                connection ,
                () => 
                {
                    // The route id is taken from appointment.Id, so the appointment must be
                    // non-null and carry its id.
                    return m_RESTService.UpdateAppointment ( appointment.Id, appointment );
                }
            );
        }

        /// <summary>
        /// Deletes an Appointment.
        /// </summary>
        /// <param name="connection">The connection between the client and the engine.</param>
        /// <param name="appointmentId">The unique identifier of the Appointment to delete.</param>
        /// <returns>A transaction response object.</returns>
        /// <exception cref="IaFaultException OptimisticConcurrencyException">Thrown when the specified Appointment record has been updated by another user.
        /// The IaFaultException.FaultReason.Message property will return "ERR2608  The specified Appointment record has been modified since it was last retrieved.  Refresh the specified Appointment and then update it with your changes."</exception>
        /// <exception cref="IaFaultException CommunicationException">Thrown when a generic communication error has occurred.</exception>
        public DeleteAppointmentResponse DeleteAppointment(IConnection connection, String appointmentId)
        {
            // A 400 reply from the server becomes an IaFaultException, including the concurrency
            // error noted above.
            return InvokeRestService< DeleteAppointmentResponse >(
                connection ,
                () => 
                {
                    return m_RESTService.DeleteAppointment( appointmentId );
                }
            );
        }

        /// <summary>
        /// Adds contacts to an Appointment.
        /// </summary>
        /// <param name="connection">The connection between the client and the engine.</param>
        /// <param name="appointmentId">TThe unique identifier to which we want to add the contacts</param>
        /// <param name="appointmentContacts">The Appointment Contacts to add.</param>
        /// <returns>An Add Transaction Response object.</returns>
        public AddContactsToAppointmentResponse AddContactsToAppointment( IConnection connection , string appointmentId, List< AppointmentContactInformationData > appointmentContacts )
        {
            return InvokeRestService < AddContactsToAppointmentResponse >(
                connection ,
                () => 
                {
                    return m_RESTService.AddContactsToAppointment( appointmentId, appointmentContacts );
                } 
            );
        }

        /// <summary>
        /// Deletes contacts from an Appointment.
        /// </summary>
        /// <param name="connection">The connection between the client and the engine.</param>
        /// <param name="appointmentId">The unique identifier of the Appointment .</param>
        /// <param name="contactIds">The unique identifiers of the Contacts to remove from the Appointment.</param>
        /// <returns>A transaction response object.</returns>
        public RemoveContactsFromAppointmentResponse RemoveContactsFromAppointment( IConnection connection, String appointmentId , List<string> contactIds )
        {
            return InvokeRestService< RemoveContactsFromAppointmentResponse >(
                connection ,
                () => 
                {
                    return m_RESTService.RemoveContactsFromAppointment( appointmentId , contactIds );
                } 
            );
        }

        /// <summary>
        /// Returns a list of contact mutual relationships that meet the specified criteria.
        /// </summary>
        /// <param name="connection">The connection between the client and the engine.</param>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="returnOptions">The options indicating which attributes to include in the result.</param>
        /// <returns>A response object containing the set of contact mutual relationships found from the search criteria specified.</returns>
        public FindMutualRelationshipsResponse FindMutualRelationships( IConnection connection , MutualRelationshipSearchCriteriaData searchCriteria , MutualRelationshipReturnOptionsData returnOptions )
        {
            return InvokeRestService< FindMutualRelationshipsResponse >(
                connection ,
                () =>
                {
                    return m_RESTService.FindMutualRelationships( searchCriteria , returnOptions );
                }
            );
        }

        /// <summary>
        /// Adds one unlinked attendee to the appointment named by appointmentId.
        /// </summary>
        public AddUnlinkedAttendeeResponse AddUnlinkedAttendee( IConnection connection , string appointmentId, UnlinkedAttendeeData unlinkedAttendee )
        {
            return InvokeRestService < AddUnlinkedAttendeeResponse >(
                    connection ,
                    () => 
                    {
                        return m_RESTService.AddUnlinkedAttendee( appointmentId , unlinkedAttendee );
                    }
            );
        }

        /// <summary>
        /// The attendee is identified by both the appointment id and its own id, and both are sent
        /// in the request.
        /// </summary>
        public UpdateUnlinkedAttendeeResponse UpdateUnlinkedAttendee( IConnection connection , string appointmentId , string unlinkedAttendeeId , UnlinkedAttendeeData unlinkedAttendee )
        {
            return InvokeRestService< UpdateUnlinkedAttendeeResponse>(
                    connection ,
                    () => 
                    {
                        return m_RESTService.UpdateUnlinkedAttendee( appointmentId , unlinkedAttendeeId , unlinkedAttendee );
                    }
            );
        }

        /// <summary>
        /// Removes one unlinked attendee; server faults arrive as IaFaultException.
        /// </summary>
        public DeleteUnlinkedAttendeeResponse DeleteUnlinkedAttendee( IConnection connection , string appointmentId , string unlinkedAttendeeId )
        {
            return InvokeRestService < DeleteUnlinkedAttendeeResponse >(
                    connection ,
                    () =>
                    {
                        return m_RESTService.DeleteUnlinkedAttendee( appointmentId , unlinkedAttendeeId );
                    }
            );
        }

        /// <summary>
        /// Lists an appointment's unlinked attendees that match the search criteria.
        /// </summary>
        public FindUnlinkedAttendeesResponse FindUnlinkedAttendees( IConnection connection , string appointmentId , UnlinkedAttendeeSearchCriteriaData unlinkedAttendeeSearchCriteria )
        {
            return InvokeRestService < FindUnlinkedAttendeesResponse >(
                    connection ,
                    () =>
                    {
                        return m_RESTService.FindUnlinkedAttendees( appointmentId , unlinkedAttendeeSearchCriteria );
                    } 
            );
        }

        // Calls the service method "LogUsage", which records usage data on the CRM Service database.
        public UsageResponse LogUsage( IConnection connection , UsageEntriesData usageEntries )
        {
            return InvokeRestService < UsageResponse >(
                    connection ,
                    () =>
                    {
                        return m_RESTService.LogUsage ( usageEntries );
                    }
            );
        }
    }
}
