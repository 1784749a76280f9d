using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders.Milestones;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// This manager is the primary provider of functionality related to milestones. 
    /// Using the functionality offered here you can search for milestones,
    /// Create new milestones, delete milestones and update milestones.
    ///
    /// For complete details on responding to server error and warning messages, please
    /// refer to the API guide.
    /// </summary>
    public class MilestoneManager : BaseManager
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MilestoneManager class
        /// </summary>
        /// <param name="connection">The connection to be used with this manager</param>
        public MilestoneManager(Connection connection) : base(connection)
        { }

        #endregion

        #region Single Milestone Crud Operations

        /// <summary>
        /// Retrieve a single milestone from the database using its unique domain id.
        /// </summary>
        /// <param name="milestoneDomainId">The domain id of the milestone to retrieve.</param>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        /// <returns>The milestone object.</returns>
        public Milestone GetMilestone(
            DomainId milestoneDomainId)
        {
            // This is assigned inside the measured lambda and read after ExecuteAndAggregate
            // returns.
            Milestone milestone = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.GetMilestone(DomainId)", () =>
                {
                    ManagerArgumentValidator.ValidateArguments(milestoneDomainId);

                    try
                    {
                        CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                        FindMilestonesResponse response = crmProxy.GetMilestone(CurrentConnection, milestoneDomainId.ToString());
                        // Any error code other than Success is logged and then raised as
                        // DotNetAPIException. Warnings are checked only after success.
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }
                        CheckForSystemWarnings(response);

                        IList<Milestone> milestones = BuildMilestoneDomainObjects(response.Milestones);
                        // Only the first built milestone is returned.
                        milestone = milestones[0];
                    }
                    catch (FaultException ex)
                    {
                        // FaultException derives from CommunicationException, so it has to be
                        // caught before it; the compiler rejects the opposite order. "throw;"
                        // rethrows after HandleException and keeps the original stack trace.
                        HandleException(ex);
                        throw;
                    }
                    catch (SocketException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                    catch (CommunicationException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                });
            return milestone;


        }

        /// <summary>
        /// Retrieves the first milestone that matches the given criteria, if any exists.
        /// </summary>
        /// <returns>The milestone, or null if none was found.</returns>
        private Milestone GetFirstFolderDomainObject(MilestoneSearchCriteria criteria, MilestoneReturnOptions returnOptions)
        {
            // This uses standard paging with a fresh page context. If there are no matches, the
            // result is null.
            IList<Milestone> milestones = this.FindMilestones(criteria, returnOptions, new PageContext(Enumeration.PagingMode.StandardPaging));
            if(milestones.Count > 0)
            {
                return milestones[0];
            }
            
            return null;
        }

        /// <summary>
        /// Save the information contained in the milestone object to the repository as
        /// a new milestone.
        /// </summary>
        /// <param name="milestone">The milestone details to be added to the repository.</param>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        /// <returns>The id of the milestone added to the repository.</returns>
        public DomainId AddMilestone(Milestone milestone)
        {
            // This stays null unless the add succeeds.
            DomainId milestoneId = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.AddMilestone(Milestone)", () =>
                {
                    try
                    {
                        CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                        MilestoneBuilder milestoneBuilder = new MilestoneBuilder();

                        AddMilestoneResponse addMilestoneResponse = crmProxy.AddMilestone(CurrentConnection, milestoneBuilder.BuildTransportObject(milestone));
                        if (addMilestoneResponse.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), addMilestoneResponse);
                            throw new DotNetAPIException(addMilestoneResponse.ErrorCode, addMilestoneResponse.ErrorText);
                        }
                        CheckForSystemWarnings(addMilestoneResponse);

                        // The id comes from the server response. MarkLoaded then marks the object
                        // as matching what was stored, and the id is returned only on success.
                        milestone.Id = DomainId.Parse(addMilestoneResponse.MilestoneId);
                        milestone.MarkLoaded();
                        milestoneId = milestone.Id;
                    }
                    catch (FaultException ex)
                    {
                        HandleException(ex);
                    }
                    catch (SocketException ex)
                    {
                        HandleException(ex);
                    }
                    catch (CommunicationException ex)
                    {
                        HandleException(ex);
                    }
                });
            return milestoneId;


        }

        /// <summary>
        /// Updates the details of a milestone in the repository that is identified
        /// by the domain id on the milestone object provided.
        /// </summary>
        /// <param name="milestone">The milestone containing the updated information.</param>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        public void UpdateMilestone(Milestone milestone)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.UpdateMilestone(Milestone)", () =>
                {
                    try
                    {
                        // A milestone with no pending changes returns without contacting the
                        // server.
                        if (!milestone.IsUpdateNeeded())
                        {
                            return;
                        }

                        CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                        MilestoneBuilder milestoneBuilder = CurrentConnection.BuilderFactory.GetMilestoneBuilder();

                        UpdateMilestoneResponse updateMilestoneResponse = crmProxy.UpdateMilestone(CurrentConnection, milestoneBuilder.BuildTransportObject(milestone));
                        if (updateMilestoneResponse.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), updateMilestoneResponse);
                            throw new DotNetAPIException(updateMilestoneResponse.ErrorCode, updateMilestoneResponse.ErrorText);
                        }
                        CheckForSystemWarnings(updateMilestoneResponse);


                    }
                    catch (FaultException ex)
                    {
                        HandleException(ex);
                    }
                    catch (SocketException ex)
                    {
                        HandleException(ex);
                    }
                    catch (CommunicationException ex)
                    {
                        HandleException(ex);
                    }
                });
        }

        /// <summary>
        /// Delete the milestone from the repository that is identified by the domain
        /// id on the provided Milestone object.
        /// </summary>
        /// <param name="milestone">The milestone to be deleted.</param>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        public void DeleteMilestone(Milestone milestone)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.DeleteMilestone(Milestone)", () =>
                {
                    // This delegates to the id overload, so the measurement is nested inside this
                    // one.
                    DeleteMilestone(milestone.Id);
                });
        }


        /// <summary>
        /// Delete the milestone from the repository that has the specified domain id.
        /// </summary>
        /// <param name="milestoneId">The domain id of the milestone to delete.</param>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        public void DeleteMilestone(DomainId milestoneId)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.DeleteMilestone(DomainId)", () =>
                {
                    CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                    // There is no try/catch here, so communication exceptions reach the caller
                    // without going through HandleException.
                    DeleteMilestoneResponse deleteMilestoneResponse = crmProxy.DeleteMilestone(CurrentConnection, milestoneId.ToString());
                    if (deleteMilestoneResponse.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), deleteMilestoneResponse);
                        throw new DotNetAPIException(deleteMilestoneResponse.ErrorCode, deleteMilestoneResponse.ErrorText);
                    }
                    CheckForSystemWarnings(deleteMilestoneResponse);
                });

        }

        #endregion

        #region Criteria Search and Retrieval

        /// <summary>
        /// Find all milestone types that match the specified search criteria.
        /// </summary>
        /// <param name="searchCriteria">The criteria to search with.</param>
        /// <returns>The list milestone types that matched the specified condition.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        public IList<MilestoneType> FindMilestoneTypes(MilestoneTypeSearchCriteria searchCriteria)
        {
            IList<MilestoneType> milestoneTypes = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.FindMilestoneTypes(MilestoneTypeSearchCriteria)", () =>
                {
                    ManagerArgumentValidator.ValidateArguments(searchCriteria);

                    // The cache calls GetMilestoneTypeDomainObjects on the connection's own
                    // milestone manager to load entries it doesn't have yet. Results may come from
                    // an earlier call instead of the server.
                    IList<MilestoneType> cachedMilestoneTypes = CacheFactory.GetMilestoneTypeCache().FindDomainObjects(searchCriteria, CurrentConnection, CurrentConnection.Milestones.GetMilestoneTypeDomainObjects);

                    // Cached results still go through PrepareDomainObjects on every call.
                    milestoneTypes = this.PrepareDomainObjects(cachedMilestoneTypes);
                });
            return milestoneTypes;
        }

        /// <summary>
        /// Find all milestone objective types.
        /// </summary>
        /// <returns>The list milestone objective types.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        public IList<MilestoneObjectiveType> FindMilestoneObjectiveTypes()
        {
            IList<MilestoneObjectiveType> milestoneObjectiveTypes = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.FindMilestoneObjectiveTypes()", () =>
                {
                    try
                    {
                        CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                        FindMilestoneObjectiveTypesResponse response = crmProxy.FindMilestoneObjectiveTypes(CurrentConnection);
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }
                        CheckForSystemWarnings(response);

                        // The objective types are fetched from the server on every call, with no
                        // cache involved.
                        milestoneObjectiveTypes = this.PrepareDomainObjects(BuildMilestoneObjectiveTypeDomainObjects(response.MilestoneObjectiveTypes));

                    }
                    catch (FaultException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                    catch (SocketException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                    catch (CommunicationException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                });
            return milestoneObjectiveTypes;

        }

        /// <summary>
        /// Builds a generic list of milestone objective type domain objects based on a list of transport objects.
        /// </summary>
        /// <param name="transports">The list of milestone objective type transport objects to be, one by one, converted into
        /// milestone objective type domain objects.</param>
        /// <returns>List of built MilestoneObjectiveType domain objects.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        private IList<MilestoneObjectiveType> BuildMilestoneObjectiveTypeDomainObjects(List<MilestoneObjectiveTypeData> transports)
        {
            List<MilestoneObjectiveType> domainObjects = new List<MilestoneObjectiveType>();

            // The builder comes from the connection's factory, so all objective types are built
            // the same way for this connection.
            MilestoneObjectiveTypeBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneObjectiveTypeBuilder();
            foreach (MilestoneObjectiveTypeData transport in transports)
            {
                domainObjects.Add(builder.BuildDomainObject(transport));
            }
            return domainObjects;
        }


        /// <summary>
        /// Retrieves a list of MilestoneType domain objects from the repository.
        /// </summary>
        /// <returns>A list of MilestoneType domain objects.</returns>
        internal IList<MilestoneType> GetMilestoneTypeDomainObjects(MilestoneTypeSearchCriteria criteria)
        {
            try
            {
                CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                // The search criteria are converted into transport query fields before the server
                // request is made.
                FindMilestoneTypesResponse response = crmProxy.FindMilestoneTypes(CurrentConnection, criteria.BuildTransportQueryFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                CheckForSystemWarnings(response);

                return this.PrepareDomainObjects(BuildMilestoneTypeDomainObjects(response.MilestoneTypes));

            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a generic list of milestone type domain objects based on a list of transport objects.
        /// </summary>
        /// <param name="transports">The list of milestone type transport objects to be, one by one, converted into
        /// milestone type domain objects.</param>
        /// <returns>List of built Milestone type domain objects.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        private List<MilestoneType> BuildMilestoneTypeDomainObjects(List<MilestoneTypeData> transports)
        {
            List<MilestoneType> domainObjects = new List<MilestoneType>();

            MilestoneTypeBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneTypeBuilder();
            foreach (MilestoneTypeData transport in transports)
            {
                domainObjects.Add(builder.BuildDomainObject(transport));
            }
            return domainObjects;
        }

        /// <summary>
        /// Find all milestone subtypes that match the specified search criteria.
        /// </summary>
        /// <param name="searchCriteria">The criteria to search with..</param>
        /// <returns>The list milestone subtypes that matched the specified condition.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        public IList<MilestoneSubType> FindMilestoneSubTypes(MilestoneSubTypeSearchCriteria searchCriteria)
        {
            IList<MilestoneSubType> milestoneSubTypes = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.FindMilestoneSubTypes(MilestoneSubTypeSearchCriteria)", () =>
                {
                    ManagerArgumentValidator.ValidateArguments(searchCriteria);

                    // The subtype cache loads its missing entries through the connection's
                    // milestone manager, the same way as the types.
                    IList<MilestoneSubType> cachedMilestoneSubTypes = CacheFactory.GetMilestoneSubTypeCache().FindDomainObjects(searchCriteria, CurrentConnection, CurrentConnection.Milestones.GetMilestoneSubTypeDomainObjects);

                    milestoneSubTypes = this.PrepareDomainObjects(cachedMilestoneSubTypes);
                });
            return milestoneSubTypes;
        }

        /// <summary>
        /// Retrieves a list of MilestoneSubType domain objects from the repository.
        /// </summary>
        /// <returns>A list of MilestoneSubType domain objects.</returns>
        internal IList<MilestoneSubType> GetMilestoneSubTypeDomainObjects(MilestoneSubTypeSearchCriteria criteria)
        {
            try
            {
                CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                FindMilestoneSubTypesResponse response = crmProxy.FindMilestoneSubTypes(CurrentConnection, criteria.BuildTransportQueryFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                CheckForSystemWarnings(response);

                return this.PrepareDomainObjects(BuildMilestoneSubTypeDomainObjects(response.MilestoneSubTypes));

            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a generic list of milestone subtype domain objects based on a list of transport objects.
        /// </summary>
        /// <param name="transports">The list of milestone subtype transport objects to be, one by one, converted into
        /// milestone subtype domain objects.</param>
        /// <returns>List of built Milestone subtype domain objects.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        private List<MilestoneSubType> BuildMilestoneSubTypeDomainObjects(List<MilestoneSubTypeData> transports)
        {
            List<MilestoneSubType> domainObjects = new List<MilestoneSubType>();

            MilestoneSubTypeBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneSubTypeBuilder();
            foreach (MilestoneSubTypeData transport in transports)
            {
                domainObjects.Add(builder.BuildDomainObject(transport));
            }
            return domainObjects;
        }

        /// <summary>
        /// Find all milestone statuses that match the specified search criteria.
        /// </summary>
        /// <param name="searchCriteria">The criteria to search with.</param>
        /// <returns>The list milestone statuses that matched the specified condition.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        public IList<MilestoneStatus> FindMilestoneStatuses(MilestoneStatusSearchCriteria searchCriteria)
        {
            IList<MilestoneStatus> milestoneStatuses = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.FindMilestoneStatuses(MilestoneStatusSearchCriteria)", () =>
                {
                    ManagerArgumentValidator.ValidateArguments(searchCriteria);

                    // Statuses are served from the cache, which calls the server loader only for
                    // entries it doesn't hold.
                    IList<MilestoneStatus> cachedMilestoneStatuses = CacheFactory.GetMilestoneStatusCache().FindDomainObjects(searchCriteria, CurrentConnection, CurrentConnection.Milestones.GetMilestoneStatusDomainObjects);

                    milestoneStatuses = this.PrepareDomainObjects(cachedMilestoneStatuses);

                });
            return milestoneStatuses;
        }

        /// <summary>
        /// Retrieves a list of MilestoneStatus domain objects from the repository.
        /// </summary>
        /// <returns>A list of MilestoneStatus domain objects.</returns>
        internal IList<MilestoneStatus> GetMilestoneStatusDomainObjects(MilestoneStatusSearchCriteria criteria)
        {
            try
            {
                CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                FindMilestoneStatusesResponse response = crmProxy.FindMilestoneStatuses(CurrentConnection, criteria.BuildTransportQueryFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                CheckForSystemWarnings(response);

                return this.PrepareDomainObjects(BuildMilestoneStatusDomainObjects(response.MilestoneStatuses));

            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a generic list of Milestone Status domain objects based on a list of transport objects.
        /// </summary>
        /// <param name="transports">The list of Milestone Status transport objects to be, one by one, converted into
        ///milestone Status domain objects.</param>
        /// <returns>List of built Milestone Status domain objects.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        private List<MilestoneStatus> BuildMilestoneStatusDomainObjects(List<MilestoneStatusData> transports)
        {
            List<MilestoneStatus> domainObjects = new List<MilestoneStatus>();

            MilestoneStatusBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneStatusBuilder();
            foreach (MilestoneStatusData transport in transports)
            {
                domainObjects.Add(builder.BuildDomainObject(transport));
            }
            return domainObjects;
        }

        /// <summary>
        /// Find all milestone priorities that match the specified search criteria.
        /// </summary>
        /// <param name="searchCriteria">The criteria to search with.</param>
        /// <returns>The list milestone priorities that matched the specified condition.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        public IList<MilestonePriority> FindMilestonePriorities(MilestonePrioritySearchCriteria searchCriteria)
        {
            IList<MilestonePriority> milestonePriorities = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.FindMilestonePriorities(MilestonePrioritySearchCriteria)", () =>
                {
                    ManagerArgumentValidator.ValidateArguments(searchCriteria);

                    // Priorities are served from the cache, which calls the server loader only for
                    // entries it doesn't hold.
                    IList<MilestonePriority> cachedMilestonePriorities = CacheFactory.GetMilestonePriorityCache().FindDomainObjects(searchCriteria, CurrentConnection, CurrentConnection.Milestones.GetMilestonePriorityDomainObjects);

                    milestonePriorities = this.PrepareDomainObjects(cachedMilestonePriorities);

                });
            return milestonePriorities;
        }

        /// <summary>
        /// Retrieves a list of MilestonePriority domain objects from the repository.
        /// </summary>
        /// <returns>A list of MilestonePriority domain objects.</returns>
        internal IList<MilestonePriority> GetMilestonePriorityDomainObjects(MilestonePrioritySearchCriteria criteria)
        {
            try
            {
                CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                FindMilestonePrioritiesResponse response = crmProxy.FindMilestonePriorities(CurrentConnection, criteria.BuildTransportQueryFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                CheckForSystemWarnings(response);

                return this.PrepareDomainObjects(BuildMilestonePriorityDomainObjects(response.MilestonePriorities));

            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a generic list of Milestone Priority domain objects based on a list of transport objects.
        /// </summary>
        /// <param name="transports">The list of milestone Priority transport objects to be, one by one, converted into
        /// milestone Priority domain objects.</param>
        /// <returns>List of built Milestone Priority domain objects.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        private List<MilestonePriority> BuildMilestonePriorityDomainObjects(List<MilestonePriorityData> transports)
        {
            List<MilestonePriority> domainObjects = new List<MilestonePriority>();

            MilestonePriorityBuilder builder = CurrentConnection.BuilderFactory.GetMilestonePriorityBuilder();
            foreach (MilestonePriorityData transport in transports)
            {
                domainObjects.Add(builder.BuildDomainObject(transport));
            }
            return domainObjects;
        }

        /// <summary>
        /// Find the milestones that match the given criteria.
        /// </summary>
        /// <param name="criteria">A set of criteria which will be used to search for milestones. Only milestones
        /// meeting all criteria will be returned</param>
        /// <param name="options">A set of return options providing details about which attributes should be retrieved for
        /// each milestone.</param>
        /// <param name="pageContext">Provides the ability to break large search result sets into
        /// smaller pages. If null is provided all matching results will be returned</param>
        /// <returns>The list of milestone that match the specified criteria.</returns>
        /// <exception cref="DotNetAPIException">Thrown if an error occurs.</exception>
        public IList<Milestone> FindMilestones(
            MilestoneSearchCriteria criteria,
            MilestoneReturnOptions options,
            PageContext pageContext)
        {
            // When options are null, the default return options are used. The criteria argument
            // gets no such default.
            if (options == null)
            {
                options = new MilestoneReturnOptions();
            }

            IList<Milestone> milestones = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.UI, "MilestoneManager.FindMilestones(MilestoneSearchCriteria, MilestoneReturnOptions, PageContext)", () =>
                {
                    // The criteria and options are converted to transport form inside the measured
                    // block.
                    milestones = GetMilestoneDomainObjects(criteria.BuildTransportQueryFields(), options.BuildTransportReturnFields(), pageContext);
                });
            return milestones;
        }

        /// <summary>
        /// Retrieves a list of Milestone domain objects from the repository.
        /// </summary>
        /// <param name="criteria">A set of criteria which will be used to search for milestones. Only milestones
        /// meeting all criteria will be returned.</param>
        /// <param name="options">Options specifying which attributes about the retrieved milestones
        /// should be returned in addition to the unique id, which is always returned.</param>
        /// <param name="pageContext">Provides the ability to break large search result sets into
        /// smaller pages. If null is provided all matching results will be returned.</param>
        /// <returns>A list of Milestone domain objects.</returns>
        private IList<Milestone> GetMilestoneDomainObjects(MilestoneSearchCriteriaData criteria, MilestoneReturnOptionsData options, PageContext pageContext)
        {
            // throw an exception if the criteria or options are null. A null page context is allowed.
            ManagerArgumentValidator.ValidateArguments(criteria, options);

            try
            {
                CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                // The page context may be null, in which case no transport page context is sent.
                FindMilestonesResponse response = crmProxy.FindMilestones(CurrentConnection, criteria, options, pageContext == null ? null : pageContext.BuildTransportPageContext());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // ProcessResponse checks for system warnings, so none are checked here.
                return ProcessResponse(response, pageContext);
            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        private Milestone GetMilestoneDomainObject(string milestoneId, PageContext pageContext)
        {
            try
            {
                CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);
                FindMilestonesResponse response = crmProxy.GetMilestone(CurrentConnection, milestoneId);

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // The same page context is passed through, so it picks up the paging values from
                // this single-milestone response.
                IList<Milestone> milestones = ProcessResponse(response, pageContext);

                // A null or empty result gives null instead of throwing.
                if (milestones != null && milestones.Count > 0)
                {
                    return milestones[0];
                }

                return null;
            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Takes a FindMilestonesResponse and creates all of the domain objects.  If a page context has been
        /// provided, it will be updated with the paging information returned by the server.
        /// </summary>
        /// <param name="response">The response returned from the server.</param>
        /// <param name="pageContext">The page context that was provided when the search was done. This will be modified by adding any
        /// information returned by the server.</param>
        /// <returns>The IList of Milestones to be returned to the calling layer.</returns>
        private IList<Milestone> ProcessResponse(FindMilestonesResponse response, PageContext pageContext)
        {
            CheckForSystemWarnings(response);

            if (pageContext != null)
            {
                // ApparentPageSize is the number of milestones actually returned in this page, not
                // the size that was asked for. The page context is updated before any domain
                // objects are built.
                pageContext.ApparentPageSize = response.Milestones.Count;
                // A missing total is reported as 0. For example, 25 milestones returned with
                // TotalCount null gives ApparentPageSize 25 and TotalResultCount 0.
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;
            }

            // Each milestone has attributes which it may have as a FK. Some of these can have multiple relationships with a single milestone
            // so 
            //   1) the response includes the unique list of the "optional" attributes that are needed
            //   2) the milestone manager will take the attributes and cache them as domain objects
            //   3) The processing of the rest of the milestone will use the cache if possible and build 
            //      a new object only if it is not available.
            // This procedure reduces the processing significantly as the objects are only created once, they don't
            // have to be recreated when a new relationship to it is found.
           
            // Setup all of the cached attributes
            Dictionary<string, ProjectData> projectDataCache = response.MilestoneProjects.ToDictionary(obj => obj.Id);
            Dictionary<string, ContactData> contactDataCache = response.MilestoneContacts.ToDictionary(obj => obj.Id);
            Dictionary<string, RelationshipData> relationshipDataCache = response.MilestoneRelationships.ToDictionary(obj => obj.Id);
            Dictionary<string, UserData> userDataCache = response.MilestoneUsers.ToDictionary(obj => obj.Id);
            Dictionary<string, MilestoneStatusData> statusDataCache = response.MilestoneStatuses.ToDictionary(obj => obj.Id);
            Dictionary<string, MilestonePriorityData> priorityDataCache = response.MilestonePriorities.ToDictionary(obj => obj.Id);
            Dictionary<string, MilestoneTypeData> typeDataCache = response.MilestoneTypes.ToDictionary(obj => obj.Id);
            Dictionary<string, MilestoneSubTypeData> subTypeDataCache = response.MilestoneSubTypes.ToDictionary(obj => obj.Id);
            Dictionary<string, MilestoneData> parentDataCache = response.Parents.ToDictionary(obj => obj.Id);
            Dictionary<string, MilestoneData> childrenDataCache = response.Children.ToDictionary(obj => obj.Id);

            // build all of the milestone domain objects that were found..
            IList<Milestone> milestones = BuildMilestoneDomainObjects(response.Milestones);

            foreach (Milestone milestone in milestones)
            {
                // MarkLoading and MarkLoaded bracket every replacement made while linking this
                // milestone, so all the linked objects are put in place as part of the load rather
                // than after it. Keep new assignments between the two calls.
                milestone.MarkLoading();

                AttachLinkedDataToMilestone(
                    milestone, 
                    projectDataCache, 
                    contactDataCache, 
                    relationshipDataCache, 
                    userDataCache, 
                    statusDataCache, 
                    priorityDataCache, 
                    typeDataCache, 
                    subTypeDataCache,
                    parentDataCache,
                    childrenDataCache);

                // get the parent (if any) data from the parent cache - if it is available
                if (milestone.Parent != null && parentDataCache.ContainsKey(milestone.Parent.Id.ToString()))
                {
                    MilestoneBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneBuilder();
                    // This replaces the id-only parent with one built from the full parent data.
                    milestone.Parent = builder.BuildDomainObject(parentDataCache[milestone.Parent.Id.ToString()]);

                    // Now attach all of the attributes to this parent milestone - it is already cached..
                    AttachLinkedDataToMilestone(
                        milestone.Parent,
                        projectDataCache,
                        contactDataCache,
                        relationshipDataCache,
                        userDataCache,
                        statusDataCache,
                        priorityDataCache,
                        typeDataCache,
                        subTypeDataCache,
                        parentDataCache,
                        childrenDataCache);
                }

                // Each child is replaced at its own index, so the order of the children list is
                // kept. Children with no cached data stay as the id-only objects built from the
                // milestone data.
                for (int i = 0; i < milestone.Children.Count; i++)
                {
                    Milestone child = milestone.Children[i];
                    if (childrenDataCache.ContainsKey(child.Id.ToString()))
                    {
                        MilestoneBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneBuilder();
                        milestone.Children[i] = builder.BuildDomainObject(childrenDataCache[child.Id.ToString()]);
                        // Now attach all of the attributes to this child milestone - it is already cached..
                        AttachLinkedDataToMilestone(
                            milestone.Children[i],
                            projectDataCache,
                            contactDataCache,
                            relationshipDataCache,
                            userDataCache,
                            statusDataCache,
                            priorityDataCache,
                            typeDataCache,
                            subTypeDataCache,
                            parentDataCache,
                            childrenDataCache);
                    }
                }

                milestone.MarkLoaded();
            }

            // The milestones are returned in the same order the server sent them.
            return PrepareDomainObjects(milestones);
        }

        /// <summary>
        /// This method takes the domain objects that were just created from the response and takes the data transport
        /// objects that were provided from the server and then enhances the domain objects to include the fully populated
        /// of "optional" atttributes of the the milestone.
        /// <para />
        /// This method takes data that was returned from the server and creates the 
        /// domain object for any of the optional data that was associated with this milestone.  It also attaches 
        /// the data to the milestone - hence the term "enhance."
        /// </summary>
        private void AttachLinkedDataToMilestone(Milestone milestone, Dictionary<string, ProjectData> projectDataCache, Dictionary<string, ContactData> contactDataCache, Dictionary<string, RelationshipData> relationshipDataCache, Dictionary<string, UserData> userDataCache, Dictionary<string, MilestoneStatusData> statusDataCache, Dictionary<string, MilestonePriorityData> priorityDataCache, Dictionary<string, MilestoneTypeData> typeDataCache, Dictionary<string, MilestoneSubTypeData> subTypeDataCache, Dictionary<string, MilestoneData> parentDataCache, Dictionary<string, MilestoneData> childrenDataCache)
        {
            // Projects are pruned only when the response carried project data. If no project data
            // came back, the id-only placeholders are left untouched rather than every project
            // being removed.
            if (projectDataCache.Count > 0)
            {
                IList<int> badProjectIndexes = new List<int>();
                for (int i = 0; i < milestone.RegardedProjects.Count; i++)
                {
                    Project project = milestone.RegardedProjects[i];
                    if (projectDataCache.ContainsKey(project.Id.ToString()))
                    {
                        // don't save any field definitions - just create the "headings" for the project
                        milestone.RegardedProjects[i] = ProjectBuilder.BuildAppropriateProject(projectDataCache[project.Id.ToString()], CurrentConnection, null);
                    }
                    else
                    {
                        badProjectIndexes.Add(i);
                    }
                }

                // all of the rest are invalid - we know this because if a regared attribute is requested
                // all of them are returned. Splice out all projects 
                // that are bad, last first so the remaining indexes stay valid
                for (int i = badProjectIndexes.Count - 1; i >= 0; i--)
                {
                    milestone.RegardedProjects.RemoveAt(badProjectIndexes[i]);
                }
            }

            for (int i = 0; i < milestone.RegardedRelationships.Count; i++)
            {
                MilestoneRelationshipInformation item = milestone.RegardedRelationships[i];
                Relationship relationship = item.Relationship;
                // A relationship is rebuilt only when it is present and its id is in the response.
                // Otherwise the original item is left as it is.
                if (relationship != null && relationshipDataCache.ContainsKey(item.Relationship.Id.ToString()))
                {
                    RelationshipBuilder builder = CurrentConnection.BuilderFactory.GetRelationshipBuilder();
                    milestone.RegardedRelationships[i].Relationship =
                            builder.BuildDomainObject(relationshipDataCache[item.Relationship.Id.ToString()]);
                }

                DomainId contactId = item.ContactId;
                if (contactId != null && contactDataCache.ContainsKey(contactId.ToString()))
                {
                    // The builder is picked from the contact data itself, so different kinds of
                    // contact get the builder that matches them.
                    ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(contactDataCache[contactId.ToString()]);
                    milestone.RegardedRelationships[i].Contact = builder.BuildDomainObject(contactDataCache[contactId.ToString()]);
                }

                DomainId relatedContactId = item.RelatedContactId;
                if (relatedContactId != null && contactDataCache.ContainsKey(relatedContactId.ToString()))
                {
                    ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(contactDataCache[relatedContactId.ToString()]);
                    milestone.RegardedRelationships[i].RelatedContact = builder.BuildDomainObject(contactDataCache[relatedContactId.ToString()]);
                }

                // Setup this relationship to be marked as loaded and then
                // setup the contact and related contact (that are in the item) to also 
                // be enclosed in the relationship.. this is an aesthetic value to make the
                // relationship look just like it would when called from the relationship manager
                if(milestone.RegardedRelationships[i].Relationship != null)
                {
                    milestone.RegardedRelationships[i].Relationship.MarkLoading();
                    if (milestone.RegardedRelationships[i].Contact != null)
                    {
                        milestone.RegardedRelationships[i].Relationship.Contact = milestone.RegardedRelationships[i].Contact;
                    }
                    if (milestone.RegardedRelationships[i].RelatedContact != null)
                    {
                        milestone.RegardedRelationships[i].Relationship.RelatedContact = milestone.RegardedRelationships[i].RelatedContact;
                    }
                    milestone.RegardedRelationships[i].Relationship.MarkLoaded();
                }
            }
            // don't worry about if one is not found..

            for (int i = 0; i < milestone.AssociatedContacts.Count; i++)
            {
                Contact contact = milestone.AssociatedContacts[i];
                if (contactDataCache.ContainsKey(contact.Id.ToString()))
                {
                    ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(contactDataCache[contact.Id.ToString()]);
                    milestone.AssociatedContacts[i] = builder.BuildDomainObject(contactDataCache[contact.Id.ToString()]);
                }
            }
            // don't worry about if one is not found..

            for (int i = 0; i < milestone.AssignedTo.Count; i++)
            {
                User user = milestone.AssignedTo[i];
                if (userDataCache.ContainsKey(user.Id.ToString()))
                {
                    UserBuilder builder = CurrentConnection.BuilderFactory.GetUserBuilder();
                    milestone.AssignedTo[i] = builder.BuildDomainObject(userDataCache[user.Id.ToString()]);
                }
            }
            // don't worry about if one is not found..

            // Main attributes - status
            MilestoneStatus status = milestone.Status;
            // Status and priority may be null. When they are null, or their id is not in the
            // response, they are left as they are.
            if (status != null && statusDataCache.ContainsKey(status.Id.ToString()))
            {
                MilestoneStatusBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneStatusBuilder();
                milestone.Status = builder.BuildDomainObject(statusDataCache[status.Id.ToString()]);

            }

            // Main attributes - priority
            MilestonePriority priority = milestone.Priority;
            if (priority != null && priorityDataCache.ContainsKey(priority.Id.ToString()))
            {
                MilestonePriorityBuilder builder = CurrentConnection.BuilderFactory.GetMilestonePriorityBuilder();
                milestone.Priority = builder.BuildDomainObject(priorityDataCache[priority.Id.ToString()]);
            }

            // Main attributes - type
            MilestoneType type = milestone.Type;
            // Unlike status and priority, type and subtype are looked up without a null check.
            if (typeDataCache.ContainsKey(type.Id.ToString()))
            {
                MilestoneTypeBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneTypeBuilder();
                milestone.Type = builder.BuildDomainObject(typeDataCache[type.Id.ToString()]);
            }

            // sub type
            MilestoneSubType subType = milestone.SubType;
            if (subTypeDataCache.ContainsKey(subType.Id.ToString()))
            {
                MilestoneSubTypeBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneSubTypeBuilder();
                milestone.SubType = builder.BuildDomainObject(subTypeDataCache[subType.Id.ToString()]);
            }
        }

        /// <summary>
        /// Builds a generic list of Milestone domain objects based on a list of data objects.
        /// </summary>
        /// <param name="milestonesData">The list of milestone data objects to be built into domain objects.</param>
        /// <returns>List of built milestone domain objects.</returns>
        private IList<Milestone> BuildMilestoneDomainObjects(List<MilestoneData> milestonesData)
        {
            IList<Milestone> milestones = new List<Milestone>();

            // One builder is reused for the whole list, and the output order follows the input
            // order.
            MilestoneBuilder builder = CurrentConnection.BuilderFactory.GetMilestoneBuilder();
            foreach (MilestoneData milestoneData in milestonesData)
            {
                milestones.Add(builder.BuildDomainObject(milestoneData));
            }
            return milestones;
        }

        #endregion
    }
}
