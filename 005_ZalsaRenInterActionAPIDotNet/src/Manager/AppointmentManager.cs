/*
 * Fetches appointments and appointment contacts from the CRM REST service and turns the transport
 * responses into domain objects. Every public method runs its work inside a
 * PerformanceMeasure.ExecuteAndAggregate delegate, and the request methods create a CRMProxy for
 * the connection's REST URL and send the request with the current connection. A non-success error
 * code is logged and then raised as DotNetAPIException. Listing calls write ApparentPageSize,
 * TotalResultCount and HasNextPage back into the caller's PageContext, so that object carries
 * paging state out of the call; FindAppointmentCount relies on this to read its total. Appointment
 * responses go through PopulateAppointmentObjects, which resolves the projects, originators and
 * owners sent alongside the appointments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Diagnostics;
using System.ServiceModel;

using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// The Appointment Manager class
    /// Includes the instance members of the class
    /// </summary>
    public class AppointmentManager : BaseManager
    {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        internal AppointmentManager() : base(null) { }

        /// <summary>
        /// Constructor where connection is passed in
        /// </summary>
        /// <param name="connection">connection to CRM</param>
        internal AppointmentManager(Connection connection) : base(connection) { }
        #endregion

        #region Manager Methods

        /// <summary>
        /// Method to retrieve appointment
        /// Performs a webservice call, based on the <see href="..\url\appointments.htm#get_request">Get Appointment webservice</see>.
        /// </summary>
        /// <param name="id">The identifier for the appointment to retrieve</param>
        /// <returns>The appointment domain object</returns>
        /// <example>
        /// The following sample code demonstrates using the AppointmentManager object's GetAppointment method.
        /// <code>
        /// Connection conn = new ZalsaRen.InterAction.API.DotNet.Connection("http://localhost");
        /// conn.Connect("SampleProcessKey", "SampleUserName", "SamplePassword");
        /// DomainId appointmentId = DomainId.Parse("10398");
        /// Appointment appointment = conn.Appointments.GetAppointment(appointmentId);
        /// Console.WriteLine("Appointment Subject: " + appointment.Subject);
        /// conn.Disconnect();
        /// </code>
        /// The example's output:
        /// <code>
        /// Appointment Subject: Test Appointment Subject C#
        /// </code>
        /// </example>
        public Appointment GetAppointment(DomainId id)
        {
            // The result is assigned inside the measured delegate and read after
            // ExecuteAndAggregate returns, so it stays null if the delegate never assigns it.
            Appointment retAppointment = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.ClientAPI, "AppointmentManager.GetAppointment(DomainId)", delegate
            {
                // Parameter validation
                ManagerArgumentValidator.ValidateArguments(id);

                try
                {
                    // A new proxy is built from the REST URL on each call; the manager keeps no
                    // proxy between calls.
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                    FindAppointmentsResponse response = proxy.GetAppointment(CurrentConnection, id.ToString());

                    // Any code other than Success is logged with this class's type name and the
                    // calling method's name. It is then raised as DotNetAPIException carrying the
                    // server's code and text, so a failed request produces no result list.
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    // The by-id request returns the same FindAppointmentsResponse shape, so it
                    // shares the population path and takes the first built appointment.
                    // PopulateAppointmentObjects returns a List, so an empty response makes this
                    // indexer throw ArgumentOutOfRangeException.
                    IList<Appointment> appList = PopulateAppointmentObjects(response); 
                    retAppointment = appList[0];
                }
                catch (FaultException ex)
                {
                    // Transport failures are passed to HandleException and then rethrown with a
                    // bare throw, so the caller still sees the original exception and its stack
                    // trace. The same pattern repeats for each caught exception type in this
                    // class.
                    this.HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    this.HandleException(ex);
                    throw;
                }

            });

            return retAppointment;
        }

        /// <summary>
        /// Method to retrieve list of appointments based on given search criteria
        /// </summary>
        /// <param name="searchCriteria">Search Criteria</param>
        /// <param name="returnOptions">Return Options</param>
        /// <param name="pageContext">Page Context</param>
        /// <returns>Returns a IList of <see cref="Appointment"/></returns>
    	public IList<Appointment> FindAppointments(AppointmentSearchCriteria searchCriteria, AppointmentReturnOptions returnOptions, PageContext pageContext)
        {
            // Holds the list built inside the measured delegate so it can be returned after
            // ExecuteAndAggregate completes.
            IList<Appointment> appointments = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.ClientAPI, "AppointmentManager.FindAppointments(AppointmentSearchCriteria, AppointmentReturnOptions)", delegate
            {
                // Parameter validation
                ManagerArgumentValidator.ValidateArguments(searchCriteria, returnOptions, pageContext);

                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    // Criteria, return options and page context are each converted to their
                    // transport form by their own Build methods, and all three go into the same
                    // request.
                    FindAppointmentsResponse responseData = proxy.FindAppointments(CurrentConnection, 
                                                                                   searchCriteria.BuildTransportQueryFields(), 
                                                                                   returnOptions.BuildTransportReturnFields(), 
                                                                                   pageContext.BuildTransportPageContext());

                    if (responseData.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), responseData);
                        throw new DotNetAPIException(responseData.ErrorCode, responseData.ErrorText);
                    }

                    // Paging results are written back into the caller's PageContext.
                    // ApparentPageSize counts the transport records in this page, TotalResultCount
                    // falls back to 0 when the server sends no total, and HasNextPage is copied
                    // unchanged. For example, a page of 25 records with a null TotalCount gives
                    // ApparentPageSize 25 and TotalResultCount 0.
                    pageContext.ApparentPageSize = responseData.Appointments.Count;
                    pageContext.TotalResultCount = responseData.TotalCount ?? 0;
                    pageContext.HasNextPage = responseData.HasNextPage;

                    // Populates Appointments as Objects
                    appointments = PopulateAppointmentObjects(responseData);
                }
                catch (FaultException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
            });

            return appointments;
        }

        /// <summary>
        /// Method to retrieve list of appointments based on given advance search criteria
        /// </summary>
        /// <param name="searchCriteria">Search Expression</param>
        /// <param name="searchOptions">Search Options</param>
        /// <param name="returnOptions">Return Options</param>
        /// <param name="pageContext">Page Context</param>
        /// <returns>Returns a IList of <see cref="Appointment"/></returns>
        /// <example>
        /// The following sample code demonstrates using the AppointmentManager object's FindAppointments method.
        /// <code>
        /// SearchExpression searchCriteria = new SearchExpression();
        /// searchCriteria.Subject = "SampleAppointment3";
        /// searchCriteria.SearchMathModel = SearchMatchModel.MatchBeginning;
        /// AppointmentSearchOptions searchOptions = new AppointmentSearchOptions();
        /// AppointmentReturnOptions layout = new AppointmentReturnOptions();
        /// ReturnOptions.PageContext pageContext = new ReturnOptions.PageContext(PagingMode.StandardPaging);
        /// IList&lt;Appointment&gt; appointments;
        /// appointments = connection.Appointments.FindAppointments(searchCriteria, searchOptions, layout, pageContext);
        /// </code>
        /// </example>
        public IList<Appointment> FindAppointments(ISearchExpression searchCriteria, AppointmentSearchOptions searchOptions, AppointmentReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Appointment> appointments = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.ClientAPI, "AppointmentManager.FindAppointments(ISearchExpression, AppointmentSearchOptions, AppointmentReturnOptions)", delegate
            {
                // Validation here sits inside the try and leaves out searchCriteria and
                // searchOptions, because both may be null and are handled below.
                try
                {
                    // Parameter validation
                    ManagerArgumentValidator.ValidateArguments(returnOptions, pageContext);

                    // A plain SearchExpression is wrapped in a CompoundSearchExpression, so the
                    // text sent in CompoundSearchExpressionData comes from the compound type's
                    // ToString. Other ISearchExpression implementations pass through unchanged.
                    if (searchCriteria is SearchExpression)
                    {
                        searchCriteria = new CompoundSearchExpression(searchCriteria);
                    }

                    // Null search options are replaced with a default instance, so the
                    // BuildTransportReturnFields call below always has an object to work on.
                    if (searchOptions == null)
                    {
                        searchOptions = new AppointmentSearchOptions();
                    }

                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    var asc = new AppointmentAdvancedSearchCriteriaData();

                    // With null criteria the expression field is left unset, and the request
                    // carries only the search options.
                    if (searchCriteria != null)
                    {
                        // Getting compoundSearchExp as string
                        asc.CompoundSearchExpressionData = searchCriteria.ToString();
                    }

                    asc.AppointmentSearchOptionsData = searchOptions.BuildTransportReturnFields();

                    PageContextData pageData = pageContext.BuildTransportPageContext();
                    
                    // The advanced-search overload of the proxy gets the bundled criteria and
                    // options object instead of separate query fields.
                    FindAppointmentsResponse responseData = proxy.FindAppointments(CurrentConnection, asc, returnOptions.BuildTransportReturnFields(), pageData);

                    if (responseData.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), responseData);
                        throw new DotNetAPIException(responseData.ErrorCode, responseData.ErrorText);
                    }

                    // Warnings are recorded before the paging values are copied, and
                    // PopulateAppointmentObjects records them again from the same response.
                    this.CheckForSystemWarnings(responseData);
                    
                    // Paging is written back the same way as in the criteria overload: a page
                    // count from the transport records and a total of 0 when none is sent.
                    pageContext.ApparentPageSize = responseData.Appointments.Count;
                    pageContext.TotalResultCount = responseData.TotalCount ?? 0;
                    pageContext.HasNextPage = responseData.HasNextPage;

                    // Populates Appointments as Objects
                    appointments = PopulateAppointmentObjects(responseData);
                }
                catch (FaultException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
            });

            return appointments;
        }

        /// <summary>
        /// Method to retrieve total count of appointments in the database based on search criteria
        /// </summary>
        /// <param name="searchCriteria">Search Criteria</param>
        /// <returns>Total Count of Appointments</returns>
        public int FindAppointmentCount(AppointmentSearchCriteria searchCriteria)
        {
            // Counts by running a full criteria search with default return options and a fresh
            // standard-paging context. The returned appointments are discarded and only the total
            // written into that context is kept, so a response without a total counts as 0. The
            // inner FindAppointments is measured too, so it is aggregated under its own label as
            // well as this one.
            int returnVal = 0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.ClientAPI, "AppointmentManager.FindAppointmentCount(AppointmentSearchCriteria)", delegate
            {
                PageContext pageContext = new PageContext(PagingMode.StandardPaging);
                FindAppointments(searchCriteria, new AppointmentReturnOptions(), pageContext);
                returnVal = pageContext.TotalResultCount;
            });
            return returnVal;
        }

        /// <summary>
        /// Method to retrieve the appointment contacts from CRM based on given search criteria
        /// </summary>
        /// <param name="criteria">Search Criteria of type <see cref="AppointmentContactSearchCriteria"/></param>
        /// <param name="returnOptions">Return Options of type <see cref="AppointmentContactReturnOptions"/></param>
        /// <param name="pageContext">Page Context of type <see cref="PageContext"/></param>
        /// <returns>Returns a IList of <see cref="AppointmentContactInformation"/></returns>
    	public IList<AppointmentContactInformation> FindAppointmentContacts(AppointmentContactSearchCriteria criteria, AppointmentContactReturnOptions returnOptions, PageContext pageContext)
        {
            IList<AppointmentContactInformation> appointmentContactInfo = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.ClientAPI, "AppointmentManager.FindAppointmentContacts(AppointmentContactSearchCriteria, AppointmentContactReturnOptions)", delegate
            {
                // Parameter validation
                ManagerArgumentValidator.ValidateArguments(criteria, returnOptions, pageContext);
                
                try
                {
                    // Criteria and return options are converted before the request, and the page
                    // context is converted inline in the proxy call.
                    var queryFields = criteria.BuildTransportQueryFields();
                    var returnFields = returnOptions.BuildTransportReturnFields();

                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                    FindAppointmentContactsResponse hydratedResponse = proxy.FindAppointmentContacts(CurrentConnection, queryFields, returnFields, pageContext.BuildTransportPageContext());

                    if (hydratedResponse.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), hydratedResponse);
                        throw new DotNetAPIException(hydratedResponse.ErrorCode, hydratedResponse.ErrorText);
                    }

                    // Server warnings are recorded once the error check has passed and before any
                    // paging or domain values are set.
                    this.CheckForSystemWarnings(hydratedResponse);

                    // ApparentPageSize counts the transport contact records in this page, and a
                    // missing total becomes 0.
                    pageContext.ApparentPageSize = hydratedResponse.AppointmentContacts.Count;
                    pageContext.TotalResultCount = hydratedResponse.TotalCount ?? 0;
                    pageContext.HasNextPage = hydratedResponse.HasNextPage;

                    // Transport contacts are first built into domain objects one by one, then the
                    // whole list goes through PrepareDomainObjects to form the result.
                    var appContactList = BuildContactDomainObjects(hydratedResponse.AppointmentContacts);

                    appointmentContactInfo = this.PrepareDomainObjects(appContactList);
                }
                catch (FaultException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    this.HandleException(ex);
                    throw;
                }
            });

            return appointmentContactInfo;
        }

        /// <summary>
        /// BuildContactDomainObjects
        /// </summary>
        /// <param name="contactDataList">contactDataList</param>
        /// <returns>List of Contact Domain Objects</returns>
        private IList<AppointmentContactInformation> BuildContactDomainObjects(IList<AppointmentContactInformationData> contactDataList)
        {
            // Builds one domain object per transport entry in input order, asking the builder
            // factory for an appointment contact builder on each pass. An empty input yields an
            // empty list, while a null input makes the foreach throw NullReferenceException.
            IList<AppointmentContactInformation> returnList = new List<AppointmentContactInformation>();

            foreach (AppointmentContactInformationData contactData in contactDataList)
            {
                AppointmentContactInformationBuilder builder = CurrentConnection.BuilderFactory.GetAppointmentContactBuilder();
                returnList.Add(builder.BuildDomainObject(contactData));
            }

            return returnList;
        }

        /// <summary>
        /// This method returns the contacts for the passed in appointment object.
        /// </summary>
        /// <param name="appointment">The appointment object for which to get the contacts.</param>
        /// <param name="pageContext">Structure to hold paging information.</param>
        /// <returns>The contacts from the server in a <see cref="IList{T}"/> container</returns>
        internal IList<Contact> GetAppointmentContacts(Appointment appointment, PageContext pageContext)
        {
            // Parameter validation
            ManagerArgumentValidator.ValidateArguments(appointment, appointment.Id, pageContext);

            // The validation above reads appointment.Id to build its arguments, so a null
            // appointment throws NullReferenceException before validation runs. Unlike the public
            // methods, this internal method is not wrapped in performance measurement.
            try
            {
                IList<Contact> returnVal = new List<Contact>();
                // Both query results and total count are requested, so the response carries the
                // contacts and also the total used for paging below.
                var contactReturnOptions = new ContactReturnOptionsData
                {
                    IncludeQueryResults = true,
                    IncludeTotalCount = true
                };

                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                // Contacts are selected by the appointment's id. The search type is sent as the
                // enum member's name, because ToString on an enum yields the name.
                const ContactSearchType contactSearchType = ContactSearchType.Appointments;
                var queryFields = new ContactSearchCriteriaData
                {
                    AppointmentId = appointment.Id.ToString(),
                    ContactSearchType = contactSearchType.ToString()
                };
                FindContactsResponse hydratedResponse =
                    proxy.FindContacts(CurrentConnection, queryFields,
                         contactReturnOptions, pageContext.BuildTransportPageContext());

                if (hydratedResponse.ErrorCode != ErrorCode.Success)
                {
                    this.LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), hydratedResponse);
                    throw new DotNetAPIException(hydratedResponse.ErrorCode, hydratedResponse.ErrorText);
                }

                this.CheckForSystemWarnings(hydratedResponse);

                // The primary-to-alternate data copy runs on the raw transport contacts, with
                // includeAllLanguageVersionsInList false, before domain objects are built from
                // that same response.
                this.CurrentConnection.Contacts.SetNonMLVDataFromPrimaryToAlternateContacts(hydratedResponse.Contacts, includeAllLanguageVersionsInList: false);

                // The contact manager's generic builder receives the response together with the
                // query and return options used to fetch it, and its list then goes through
                // PrepareDomainObjects.
                returnVal = this.PrepareDomainObjects(this.CurrentConnection.Contacts.BuildContactDomainObjects<ContactData>(hydratedResponse, queryFields,
                                                                                                                                   contactReturnOptions));

                // Set the return object properties
                pageContext.ApparentPageSize = returnVal.Count;
                // Unlike the other list methods, ApparentPageSize here is set from the built
                // domain list rather than from the transport records; the total still falls back
                // to 0.
                pageContext.TotalResultCount = hydratedResponse.TotalCount ?? 0;
                pageContext.HasNextPage = hydratedResponse.HasNextPage;

                return returnVal;
            }
            catch (FaultException ex)
            {
                this.HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                this.HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                this.HandleException(ex);
                throw;
            }
        }

        #endregion Manager Methods

        #region Private/Internal helper methods

        #region Builders

        /// <summary>
        /// Returns the connection's appointment builder typed as IAppointmentBuilder;
        /// PopulateAppointmentObjects calls the same factory method but keeps the concrete
        /// AppointmentBuilder type.
        /// </summary>
        private IAppointmentBuilder CreateAppointmentBuilder()
        {
            return CurrentConnection.BuilderFactory.GetAppointmentsBuilder();
        }

        #endregion Builders

        #region AppointmentCasting

        /// <summary>
        /// Method to populates the appointment objects from the transport appointment response
        /// </summary>
        /// <param name="response">FindAppointmentsResponse</param>
        /// <returns>Returns list of Appointments</returns>
        private IList<Appointment> PopulateAppointmentObjects(FindAppointmentsResponse response)
        {

            // Warnings in the response are recorded before any objects are built. On the
            // GetAppointment and criteria-based FindAppointments paths, this is the only warning
            // check.
            IList<Appointment> appointments = new List<Appointment>();

            // The appointment and user builders are fetched once and reused for every record in
            // the response.
            AppointmentBuilder builder = CurrentConnection.BuilderFactory.GetAppointmentsBuilder();
            UserBuilder uBuilder = CurrentConnection.BuilderFactory.GetUserBuilder();

            // Lookup tables keyed by parsed DomainId let the appointment builder attach related
            // projects, originators and owners. Dictionary.Add throws ArgumentException if one
            // collection in the response lists the same id twice.
            Dictionary<DomainId, Project> projects = new Dictionary<DomainId, Project>();
            Dictionary<DomainId, User> originators = new Dictionary<DomainId, User>();
            Dictionary<DomainId, User> owners = new Dictionary<DomainId, User>();

            //Adding warning to Warning Collection.
            CheckForSystemWarnings(response);

            // Projects are built with ProjectBuilder.BuildAppropriateProject, passing the current
            // connection and null. A null or empty collection leaves the matching table empty.
            if (response.Projects != null && response.Projects.Count > 0)
            {
                foreach (ProjectData p in response.Projects)
                {
                    projects.Add(DomainId.Parse(p.Id), ProjectBuilder.BuildAppropriateProject(p, this.CurrentConnection, null));
                }
            }
            if (response.Originators != null && response.Originators.Count > 0)
            {
                foreach (UserData o in response.Originators)
                {
                    originators.Add(DomainId.Parse(o.Id), uBuilder.BuildDomainObject(o));
                }
            }
            if (response.Owners != null && response.Owners.Count > 0)
            {
                foreach (UserData o in response.Owners)
                {
                    owners.Add(DomainId.Parse(o.Id), uBuilder.BuildDomainObject(o));
                }
            }
            // If any table has entries, every appointment is built against all three tables,
            // including the empty ones; otherwise the plain overload is used. For example, two
            // appointments with one owner and no projects or originators take this branch, and
            // each is built with empty project and originator tables and a one-entry owner table.
            if (projects.Count > 0 || originators.Count > 0 || owners.Count > 0)
            {
                foreach (AppointmentData appData in response.Appointments)
                {
                    appointments.Add(this.PrepareDomainObject(builder.BuildDomainObject(appData, projects, originators, owners)));
                }
            }
            else
            {
                // With no related data in the response, each appointment is built from its own
                // record alone; in both branches the results pass through PrepareDomainObject and
                // keep the response order.
                foreach (AppointmentData appData in response.Appointments)
                {
                    appointments.Add(this.PrepareDomainObject(builder.BuildDomainObject(appData)));
                }
            }
            return appointments;
        }
        #endregion AppointmentCasting
        #endregion Private/Internal helper methods
    }

}
