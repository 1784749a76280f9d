using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
	public class ReservedAppointmentManager : BaseManager
	{
		/// <summary>
		/// Manages the appointments.
		/// </summary>
		/// <param name="connection">The connection with which the manager instance will be associated.</param>
		public ReservedAppointmentManager(Connection connection)
			: base(connection)
		{
		}

		/// <summary>
		/// Adds appointment and its attendees.
		/// </summary>
		/// <param name="appointment">Appointment to be added.</param>
		/// <param name="contacts">List of Contacts to associate with appointment.</param>
		/// <returns>
		/// Appointment's unique identifier.
		/// </returns>
		/// <seealso cref="Appointment">For an explanation of Appointment</seealso>
		/// <seealso cref="AppointmentManager.AddAppointment(Appointment, IList{Contact}, IList{UnlinkedAttendee})">
		/// To add appointment using unlinkedAttendees, overloaded version of this method can be used.
		/// </seealso>
		public DomainId AddAppointment(Appointment appointment, IList<Contact> contacts)
		{
			DomainId domainId = null;

			// This overload forwards a null attendee list, so only contacts are sent with the new
			// appointment.
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.AddAppointment(Appointment, IList<Contact>)", () =>
			{
				domainId = AddAppointment(appointment, contacts, null);
			});
			return domainId;
		}

		/// <summary>
		/// Adds appointment and its attendees.
		/// </summary>
		/// <param name="appointment">Appointment to be added.</param>
		/// <param name="contacts">List of Contacts to associate with appointment.</param>
		/// <param name="unlinkedAttendees">A list of <see cref="UnlinkedAttendee"/></param>
		/// <returns>
		/// Associated Appointment's Unique Identifier.
		/// </returns>
		/// <seealso cref="Appointment">For an explanation of Appointment</seealso>
		/// <seealso cref="AppointmentManager.AddAppointment(Appointment, IList{Contact})">
		/// To add appointment using contacts, overloaded version of this method can be used.
		/// </seealso>
		public DomainId AddAppointment(Appointment appointment, IList<Contact> contacts,
			IList<UnlinkedAttendee> unlinkedAttendees)
		{
			DomainId domainId = null;
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic,
				"ReservedAppointmentManager.AddAppointment(Appointment, IList<Contact>, IList<UnlinkedAttendee>)", () =>
			{
				// Each contact is wrapped with its own Id copied into ContactId. A null list stays
				// null rather than becoming empty, so the service receives no contact list at all.
				var apptContacts = contacts != null
					? contacts.Select(contact => new AppointmentContactInformation
						{
							Contact = contact,
							ContactId = contact.Id
						})
						.ToList()
					: null;

				// The work is delegated to the AppointmentContactInformation overload. Its own
				// timing runs nested inside this one, so the time is counted under both names.
				domainId = AddAppointment(appointment, apptContacts, unlinkedAttendees);
			});

			return domainId;
		}

		/// <summary>
		/// Adds an <see cref="Appointment" /> and associates <see cref="Contact" />s with it.
		/// </summary>
		/// <param name="appointment">The appointment that will be added.</param>
		/// <param name="appointmentContacts">
		/// The Contacts associated with the appointment. The list is to contain <see cref="AppointmentContactInformation" /> objects.
		/// </param>
		/// <param name="unlinkedAttendees">A list of <see cref="UnlinkedAttendee"/></param>
		/// <returns>The ID associated with the created Appointment.</returns>
		/// <seealso cref="Appointment">For details on Appointment.</seealso>
		/// <seealso cref="DomainId">For details on DomainId.</seealso>
		/// <seealso cref="AppointmentManager.AddAppointment(Appointment, IList{Contact})">
		/// To add appointment using contacts, overloaded version of this method can be used.
		/// </seealso>
		public DomainId AddAppointment(Appointment appointment, IList<AppointmentContactInformation> appointmentContacts, IList<UnlinkedAttendee> unlinkedAttendees)
		{
			DomainId responseId = null;

			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.AddAppointment(Appointment, IList<AppointmentContactInformation>, IList<UnlinkedAttendee>)", () =>
			{
				// ProtectedCall wraps the proxy call so that the transport and builder work run
				// inside it, and its result is the service response.
				var response = ProtectedCall(() =>
				{
					// A new proxy is built for every call from the connection's REST URL, so no
					// proxy state is kept between operations.
					var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

					AppointmentData newAppointment = CreateAppointmentBuilder().BuildTransportObject(appointment);
					UnlinkedAttendeeBuilder unlinkedAttendeeBuilder = CreateUnlinkedAttendeeBuilder();
					var apptContactBuilder = CurrentConnection.BuilderFactory.GetAppointmentContactBuilder();

					// A null attendee list is passed through as null; an empty list becomes an
					// empty transport list. The service sees these two cases differently.
					List<UnlinkedAttendeeData> newUnlinkedAttendees = unlinkedAttendees != null ? unlinkedAttendees.Select((ua) => unlinkedAttendeeBuilder.BuildTransportObject(ua)).ToList() : null;
					List<AppointmentContactInformationData> addedAppointmentContacts =
						appointmentContacts != null
							? appointmentContacts.Select((ac) => apptContactBuilder.BuildTransportObject(ac)).ToList()
							: null;

					return proxy.AddAppointment(this.CurrentConnection, newAppointment, addedAppointmentContacts, newUnlinkedAttendees);
				});

				// If the service returns no response or no identifier, the appointment's Id is
				// left unchanged and the method returns null instead of throwing.
				if (response != null && response.AppointmentId != null)
				{
					responseId = DomainId.Parse(response.AppointmentId);
					// The new identifier is written back onto the caller's appointment object, so
					// after this call the same instance can be passed to update, contact or
					// attendee methods that read appointment.Id.
					appointment.Id = responseId;
				}
			});

			return responseId;
		}

		/// <summary>
		/// The builder is fetched from the connection's factory on each call rather than cached, so
		/// it always follows the current connection.
		/// </summary>
		private IAppointmentBuilder CreateAppointmentBuilder()
		{
			return CurrentConnection.BuilderFactory.GetAppointmentsBuilder();
		}

		private UnlinkedAttendeeBuilder CreateUnlinkedAttendeeBuilder()
		{
			return CurrentConnection.BuilderFactory.GetUnlinkedAttendeeBuilder();
		}

		/// <summary>
		/// Deletes the specified appointment.
		/// </summary>
		/// <param name="appointmentId">Unique identifier of the appointment to be deleted.</param>
		public void DeleteAppointment(DomainId appointmentId)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.DeleteAppointment(DomainId)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointmentId);

				try
				{
					var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

					var response = proxy.DeleteAppointment(this.CurrentConnection, appointmentId.ToString());

					// Service errors arrive as an error code in the response rather than as
					// transport faults, so they are logged and turned into a DotNetAPIException
					// here. The throw happens inside the try, but DotNetAPIException is not one of
					// the caught types unless it derives from them.
					if (response.ErrorCode != ErrorCode.Success)
					{
						// The method name is read from a new stack frame at run time, so it names
						// the lambda that encloses this code.
						LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
						throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
					}

					// Warnings are checked only after a successful error code, because a failed
					// call throws before reaching this line.
					this.CheckForSystemWarnings(response);
				}
				catch (FaultException faultEx)
				{
					this.HandleException(faultEx);
				}
				catch (SocketException socketEx)
				{
					this.HandleException(socketEx);
				}
				catch (CommunicationException commExc)
				{
					this.HandleException(commExc);
				}
			});
		}

		/// <summary>
		/// Adds multiple appointments.
		/// </summary>
		/// <param name="appointments">The list of appointment to be added</param>
		/// <param name="contacts">List of Contacts to associate with appointment.</param>
		/// <returns>List of appointment Ids.</returns>
		/// <seealso cref="Appointment">For an explanation of Appointment</seealso>
		public List<DomainId> AddAppointments(List<Appointment> appointments, IList<Contact> contacts)
		{
			// The list is presized to the input count. Ids are appended in input order, so
			// appointmentIds[i] belongs to appointments[i], and a null entry marks an appointment
			// for which no Id came back.
			var appointmentIds = new List<DomainId>(appointments.Count);

			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.AddAppointments(List<Appointment>, IList<Contact>)", () =>
			{
				// Each appointment is added in its own service call, with no rollback. If one call
				// throws, the appointments already added stay on the server and the partial list
				// is not returned.
				foreach (var appt in appointments)
				{
					appointmentIds.Add(AddAppointment(appt, contacts));
				}
			});

			return appointmentIds;
		}

		/// <summary>
		/// Updates an appointment.
		/// </summary>
		/// <param name="appointment">
		/// The <see cref="Appointment"/> domain object that represents the appointment to be updated.
		/// A previously retrieved Appointment domain object is expected, but this is not a fixed requirement, as a new object can be used. 
		/// In this case, only the unique identifier of the appointment must be set, along with a specific Update operation flag.
		/// </param>
		public void UpdateAppointment(Appointment appointment)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.UpdateAppointment(Appointment)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointment);

				try
				{
					var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

					// An appointment that reports no pending changes is not sent at all, so no
					// proxy call, error check or warning check happens for it.
					if (appointment.IsUpdateNeeded())
					{
						AppointmentData toUpdate = CreateAppointmentBuilder().BuildTransportObject(appointment);

						var response = proxy.UpdateAppointment(this.CurrentConnection, toUpdate);

						if (response.ErrorCode != ErrorCode.Success)
						{
							LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
							throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
						}

						this.CheckForSystemWarnings(response);
					}
				}
				catch (FaultException faultEx)
				{
					this.HandleException(faultEx);
				}
				catch (SocketException socketEx)
				{
					this.HandleException(socketEx);
				}
				catch (CommunicationException commExc)
				{
					this.HandleException(commExc);
				}
			});
		}

		/// <summary>
		/// Updates multiple appointments.
		/// </summary>
		/// <param name="appointments">The list of <see cref="Appointment"/> domain objects that are to be updated.</param>
		/// <seealso cref="AppointmentManager.UpdateAppointment(Appointment)">
		/// For individual appointment update, overloaded version of this method can be used.
		/// </seealso>
		public void UpdateAppointments(IList<Appointment> appointments)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.UpdateAppointments(IList<Appointment>)", () =>
			{
				// Updates are sent one by one in list order. An exception stops the loop, leaving
				// earlier appointments updated and later ones untouched.
				foreach (var appt in appointments)
				{
					UpdateAppointment(appt);
				}
			});
		}

		/// <summary>
		/// Adds the specified contacts to an existing appointment. 
		/// </summary>
		/// <param name="appointment">Appointment against which the contacts will be added.</param>
		/// <param name="contacts">Contacts to be added to the existing appointment.</param>
		public void AddContactsToAppointment(Appointment appointment, IList<Contact> contacts)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.AddContactsToAppointment(Appointment, IList<Contact>)", () =>
			{
				// contacts is enumerated before validation runs in the overload it calls, so a
				// null list or a null element fails here with a framework exception rather than in
				// the validator.
				var addedAppointmentContacts = contacts.Select(contact =>
					new AppointmentContactInformation
					{
						Contact = contact,
						ContactId = contact.Id
					})
					.ToList();

				this.AddContactsToAppointment(appointment, addedAppointmentContacts);
			});
		}

		/// <summary>
		/// Adds the specified contacts to an existing appointment.
		/// </summary>
		/// <param name="appointment">Appointment against which the contacts will be added.</param>
		/// <param name="appointmentContacts">AppointmentContacts to be added to appointment.</param>
		public void AddContactsToAppointment(Appointment appointment, IList<AppointmentContactInformation> appointmentContacts)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.AddContactsToAppointment(Appointment, IList<AppointmentContactInformation>)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments (appointment, appointment.Id, appointmentContacts);

				this.ProtectedCall(() =>
				{
					var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

					var builder = CurrentConnection.BuilderFactory.GetAppointmentContactBuilder();

					var response = proxy.AddContactsToAppointment(this.CurrentConnection, appointment.Id.ToString(),
																  appointmentContacts.Select(contact => builder.BuildTransportObject(contact)).ToList());
					return response;
				});
			});
		}

		/// <summary>
		/// Removes the specified contacts from an appointment.
		/// </summary>
		/// <param name="appointment">The appointment against which the contacts will be removed.</param>
		/// <param name="contacts">Contacts to be removed from appointment.</param>
		public void RemoveContactsFromAppointment(Appointment appointment, IList<Contact> contacts)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.RemoveContactsFromAppointment(Appointment, IList<Contact>)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointment, appointment.Id, contacts);

				try
				{
					var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

					var response = proxy.RemoveContactsFromAppointment(this.CurrentConnection, appointment.Id.ToString(),
															   new List<string>(contacts.Select(contact => contact.Id.ToString())));

					if (response.ErrorCode != ErrorCode.Success)
					{
						LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
						throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
					}

					this.CheckForSystemWarnings(response);
				}
				catch (FaultException faultEx)
				{
					this.HandleException(faultEx);
					// Here the original exception is rethrown after HandleException runs, with its
					// stack trace intact, so callers of this method always see the service failure
					// even if HandleException returns normally.
					throw;
				}
				catch (SocketException socketEx)
				{
					this.HandleException(socketEx);
					throw;
				}
				catch (CommunicationException commExc)
				{
					this.HandleException(commExc);
					throw;
				}
			});
		}

		/// <summary>
		/// Adds the unlinked attendee to specified appointment.
		/// </summary>
		/// <param name="appointment">The appointment for which the unlinkedAttendee will be added</param>
		/// <param name="unlinkedAttendee">New unlinked attendee</param>
		/// <returns>Unlinked attendee id.</returns>
		/// <seealso cref="Appointment">For an explanation of Appointment</seealso>
		public DomainId AddUnlinkedAttendee(Appointment appointment, UnlinkedAttendee unlinkedAttendee)
		{
			DomainId domainId = null;
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.AddUnlinkedAttendee(Appointment, UnlinkedAttendee)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointment);

				// Only the appointment itself is validated here. Its Id and the attendee are
				// checked by the DomainId overload.
				domainId = AddUnlinkedAttendee(appointment.Id, unlinkedAttendee);
			});

			return domainId;
		}

		/// <summary>
		/// Adds the unlinked attendee to specified appointment.
		/// </summary>
		/// <param name="appointmentId">The appointment id for which the unlinkedAttendee will be added</param>
		/// <param name="unlinkedAttendee">New unlinked attendee</param>
		/// <returns>Unlinked attendee id.</returns>
		/// <seealso cref="Appointment">For an explanation of Appointment</seealso>
		public DomainId AddUnlinkedAttendee(DomainId appointmentId, UnlinkedAttendee unlinkedAttendee)
		{
			DomainId domainId = null;
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.AddUnlinkedAttendee(DomainId, UnlinkedAttendee)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointmentId, unlinkedAttendee);

				var response = ProtectedCall(() =>
				{
					UnlinkedAttendeeData newUnlinkedAttendee = CurrentConnection.BuilderFactory.GetUnlinkedAttendeeBuilder().BuildTransportObject(unlinkedAttendee);

					var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

					return proxy.AddUnlinkedAttendee(this.CurrentConnection, appointmentId.ToString(), newUnlinkedAttendee);
				});

				// Ensure the unlinkedAttendeeId that was created is set on the given unlinkedAttendee, if any was created.
				if (response.UnlinkedAttendeeId != null)
				{
					var id = DomainId.Parse(response.UnlinkedAttendeeId);
					// The created identifier is also written onto the caller's unlinked attendee,
					// so that object can later be passed to the update or delete methods, which
					// validate its Id.
					unlinkedAttendee.Id = id;
					domainId = id;
				}
				else
				{
					// When the service creates nothing, null is returned and the attendee's
					// existing Id is left as it was.
					domainId = null;
				}

			});

			return domainId;
		}

		/// <summary>
		/// Deletes an existing unlinked attendee.
		/// </summary>
		/// <param name="appointment">The appointment for which the unlinked attendee will be deleted</param>
		/// <param name="unlinkedAttendee">The unlinked attendee to be deleted</param>
		public void DeleteUnlinkedAttendee(Appointment appointment, UnlinkedAttendee unlinkedAttendee)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.DeleteUnlinkedAttendee(Appointment, UnlinkedAttendee)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointment.Id, unlinkedAttendee.Id);

				this.DeleteUnlinkedAttendee(appointment.Id, unlinkedAttendee.Id);
			});
		}

		/// <summary>
		/// Deletes an existing unlinked attendee.
		/// </summary>
		/// <param name="appointmentId">The appointment Id for which the unlinked attendee will be deleted</param>
		/// <param name="unlinkedAttendeeId">The unlinked attendee Id to be deleted</param>
		public void DeleteUnlinkedAttendee(DomainId appointmentId, DomainId unlinkedAttendeeId)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.DeleteUnlinkedAttendee(DomainId, DomainId)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointmentId, unlinkedAttendeeId);

				this.ProtectedCall(() =>
				{
					var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

					return proxy.DeleteUnlinkedAttendee(this.CurrentConnection, appointmentId.ToString(), unlinkedAttendeeId.ToString());
				});
			});
		}

		/// <summary>
		/// Updates an existing unlinked attendee.
		/// </summary>
		/// <param name="appointment">The appointment for which the unlinked attendee will be updated</param>
		/// <param name="unlinkedAttendee">The modified empty unlinked attendee to be updated</param>
		public void UpdateUnlinkedAttendee(Appointment appointment, UnlinkedAttendee unlinkedAttendee)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.UpdateUnlinkedAttendee(Appointment, UnlinkedAttendee)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointment);

				this.UpdateUnlinkedAttendee(appointment.Id, unlinkedAttendee);
			});
		}

		/// <summary>
		/// Updates an existing unlinked attendee.
		/// </summary>
		/// <param name="appointmentId">The appointment id for which the unlinked attendee will be updated</param>
		/// <param name="unlinkedAttendee">The modified empty unlinked attendee to be updated</param>
		public void UpdateUnlinkedAttendee(DomainId appointmentId, UnlinkedAttendee unlinkedAttendee)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.UpdateUnlinkedAttendee(DomainId, UnlinkedAttendee)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointmentId, unlinkedAttendee, unlinkedAttendee.Id);

				this.ProtectedCall(() =>
				{
					UnlinkedAttendeeData udata = CurrentConnection.BuilderFactory.GetUnlinkedAttendeeBuilder().BuildTransportObject(unlinkedAttendee);

					var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

					// The attendee identifier in the request path is taken from the built
					// transport object rather than from the domain object, so it is whatever the
					// builder copies from unlinkedAttendee.Id.
					return proxy.UpdateUnlinkedAttendee(this.CurrentConnection, appointmentId.ToString(), udata.Id, udata);
				});
			});
		}

		/// <summary>
		/// Finds unlinked attendees for the specified appointment.
		/// </summary>
		/// <param name="appointment">The appointment to find unlinked attendees</param>
		/// <returns>Returns unlinked attendees as a list</returns>
		public IList<UnlinkedAttendee> FindUnlinkedAttendees(Appointment appointment)
		{
			IList<UnlinkedAttendee> unlinkedAttendees = null;

			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.FindUnlinkedAttendees(Appointment)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointment);

				unlinkedAttendees = FindUnlinkedAttendees(appointment.Id);
			});

			return unlinkedAttendees;
		}

		/// <summary>
		/// Finds unlinked attendees for the specified appointment.
		/// </summary>
		/// <param name="appointmentId">The appointment to find unlinked attendees</param>
		/// <returns>Returns unlinked attendees as a list</returns>
		public IList<UnlinkedAttendee> FindUnlinkedAttendees(DomainId appointmentId)
		{
			IList<UnlinkedAttendee> unlinkedAttendees = null;

			PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedAppointmentManager.FindUnlinkedAttendees(DomainId)", () =>
			{
				//Validate Input
				ManagerArgumentValidator.ValidateArguments(appointmentId);

				var response = ProtectedCall(() =>
				{
					var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);
                    // An empty criteria object is sent, so every unlinked attendee of the
                    // appointment is requested, with no filter.
                    var searchCriteria = new UnlinkedAttendeeSearchCriteriaData();
                    return proxy.FindUnlinkedAttendees(this.CurrentConnection, appointmentId.ToString(), searchCriteria);
				});
				// Build maps a missing attendee list to an empty list, so this method never
				// returns null when the call succeeds.
				unlinkedAttendees = Build(response.UnlinkedAttendees);
			});

			return unlinkedAttendees;
		}

		/// <summary>
		/// Converts transport attendees to domain objects in service order and prepares each one.
		/// Null input gives an empty list, never null.
		/// </summary>
		private List<UnlinkedAttendee> Build(IEnumerable<UnlinkedAttendeeData> source)
		{
			if (source != null)
			{
				UnlinkedAttendeeBuilder builder = this.CurrentConnection.BuilderFactory.GetUnlinkedAttendeeBuilder();

				return source.Select(sourceUla =>
				{
					UnlinkedAttendee pa = builder.BuildDomainObject(sourceUla);
					// Each built object is prepared before it is returned, so callers receive it
					// in the same state as other domain objects from this connection.
					this.PrepareDomainObject(pa);

					return pa;
				})
				.ToList();
			}

			return new List<UnlinkedAttendee>();
		}
	}
}
