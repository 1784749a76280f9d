/*
 * Carries out project work against a REST service through a ProjectProxy: create, read, update and
 * delete of projects, plus searches and changes for project members, relationships, types, field
 * definitions, roles, constants, forecasts and project security. Most public methods run their
 * body inside PerformanceMeasure.ExecuteAndAggregate under a fixed label and pass the result out
 * through a captured local. Server calls share one pattern: create a proxy, call it, log and throw
 * DotNetAPIException when the error code is not Success, check for system warnings, then turn
 * transport data into domain objects with builders from the connection's BuilderFactory.
 * FaultException, SocketException and CommunicationException go through HandleException and are
 * rethrown. Paged searches write their counts back into the caller's PageContext, and project
 * searches push the field definitions a response carries into the matching module's cache.
 */
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Configuration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects.AccountPlans;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Manages Project CRUD
    /// </summary>
    internal class RawProjectManager : BaseManager
    {
        /// <summary>
        /// Signature shared by the per-module refresh methods on the connection's Matters,
        /// Opportunities, Engagements and AccountPlans managers. GetProjectFieldDefnCacheUpdater
        /// returns one of these bound to its manager instance, and the project searches call it
        /// with the field definitions built from a response.
        /// </summary>
        delegate void UpdateProjectFieldDefinitionCache(IList<ProjectFieldDefinition> projectFieldDefinitions);

        #region CRUD

        /// <summary>
        /// Updates a project
        /// </summary>
        /// <param name="projectToUpdate">The project to be updated</param>
        public void UpdateProject(RawProject projectToUpdate)
        {
            // The anonymous delegate runs inside ExecuteAndAggregate under the Manager layer and
            // the label string given here. Every wrapped method in this class repeats the
            // signature as text in its label, so a renamed or re-typed method keeps its old label
            // until the string is edited by hand.
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.UpdateProject(RawProject)",
                delegate()
                {
                    // Arguments are checked before the builder or the proxy is touched, so a
                    // rejected argument never reaches the server.
                    ManagerArgumentValidator.ValidateArguments(projectToUpdate);

                    // The builder comes from the connection's BuilderFactory and turns the domain
                    // project into the ProjectData sent in the request.
                    RawProjectBuilder builder = CreateRawProjectBuilder();
                    ProjectData data = builder.BuildTransportObject(projectToUpdate);

                    // Collects the definition id of every field on the project, then appends the
                    // Name and ProjectType ids. A project with fields A and B gives [A, B, Name,
                    // ProjectType]. Nothing is de-duplicated, so a project that already carries a
                    // Name field lists that id twice.
                    List<DomainId> updatedFieldIds = new List<DomainId>(projectToUpdate.Fields.Select(field => field.Definition.Id));
                    updatedFieldIds.Add(InterActionConstants.ProjectFieldId.Name);
                    updatedFieldIds.Add(InterActionConstants.ProjectFieldId.ProjectType); // needed to make sure correct response

                    RawProjectReturnOptions options = new RawProjectReturnOptions
                    {
                        ProjectTypes = true,
                        SpecifiedFieldIds = updatedFieldIds
                    };

                    // The enum's ToString gives the member name, so the transport carries the text
                    // "Changes" as its update action.
                    data.UpdateAction = UpdateActionIndicator.Changes.ToString();

                    // Only the three communication exception types are caught below. A
                    // DotNetAPIException thrown for a failed error code, or any other exception,
                    // passes through unchanged.
                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();
                        UpdateProjectResponse response = proxy.UpdateProject(CurrentConnection, data);

                        // A non-Success code is logged with the runtime class name and the current
                        // method's name, then raised as DotNetAPIException carrying the server's
                        // code and text. CheckForSystemWarnings therefore runs only after a
                        // successful call.
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        // FaultException derives from CommunicationException in WCF, so its catch
                        // has to come before the CommunicationException catch or the later clause
                        // could never be reached. The bare throw rethrows the original exception
                        // with its stack trace, after HandleException has seen it.
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Gets all system modules the current user has access to
        /// </summary>
        /// <returns>List of ProjectTypes representing system modules</returns>
        public IList<ProjectType> GetLicensedModules()
        {
            // The list starts as null and is assigned inside the measured delegate. Because the
            // delegate captures this local, the caller gets whatever the delegate stored.
            IList<ProjectType> modules = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.GetLicensedModules()",
                delegate()
                {
                    // No proxy call is made here. The licensed modules come from the connection's
                    // LicensedModulesCache, which is given the connection itself.
                    modules = CurrentConnection.LicensedModulesCache.FindDomainObjects(CurrentConnection);
                });
            return modules;
        }

        /// <summary>
        /// Fetches the licensed modules straight from the server, with no performance wrapper, and
        /// builds one ProjectType per entry in the response.
        /// </summary>
        internal IList<ProjectType> GetLicensedModulesServer()
        {
            try
            {
                ProjectProxy proxy = CreateProjectProxy();
                GetLicensedModulesResponse response = proxy.GetLicensedModules(CurrentConnection);

                CheckForSystemWarnings(response);

                IList<ProjectType> projectTypeList = new List<ProjectType>();
                // Each entry asks the BuilderFactory for a ProjectTypeBuilder keyed by that
                // entry's own parsed id. Two entries with ids X and Y give two builder requests,
                // one for X and one for Y. Output order follows the response.
                foreach (ProjectTypeData projectTypeData in response.LicensedModules)
                {
                    ProjectTypeBuilder projectTypeBuilder = CurrentConnection.BuilderFactory.GetProjectTypeBuilder(DomainId.Parse(projectTypeData.Id));
                    projectTypeList.Add(projectTypeBuilder.BuildDomainObject(projectTypeData));
                }

                return projectTypeList;
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        /// <summary>
        /// Updates an existings Projects (loops over UpdateProject(RawProject projectToUpdate)
        /// </summary>
        /// <param name="projects">The Projects to be updated</param>
        public void UpdateProjects(IList<RawProject> projects)
        {
            // Both the batch and each inner UpdateProject are measured, so one batch of n projects
            // records n + 1 measurements.
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.UpdateProjects(IList<RawProject>)",
                delegate()
                {
                    // Projects are updated one by one, each with its own server call. If the third
                    // call throws, the first two updates are already saved on the server and the
                    // rest are never sent. A null list throws NullReferenceException when the
                    // foreach starts.
                    foreach (RawProject rawProject in projects)
                    {
                        UpdateProject(rawProject);
                    }
                });
        }

        /// <summary>
        /// Picks the per-module cache refresher for field definitions. Returns null for any module
        /// outside the four known ones, and callers then skip the refresh.
        /// </summary>
        private UpdateProjectFieldDefinitionCache GetProjectFieldDefnCacheUpdater(DomainId moduleId)
        {
            // Compares moduleId with the four module constants using DomainId's == operator and
            // returns the matching manager's refresh method as a delegate bound to that manager.
            if (moduleId == InterActionConstants.ProjectModuleId.Matters)
            {
                return CurrentConnection.Matters.UpdateProjectFieldDefinitionCache;
            }
            if (moduleId == InterActionConstants.ProjectModuleId.Opportunities)
            {
                return CurrentConnection.Opportunities.UpdateProjectFieldDefinitionCache;
            }
            if (moduleId == InterActionConstants.ProjectModuleId.Engagements)
            {
                return CurrentConnection.Engagements.UpdateProjectFieldDefinitionCache;
            }
            if (moduleId == InterActionConstants.ProjectModuleId.StrategicAccountManagement)
            {
                return CurrentConnection.AccountPlans.UpdateProjectFieldDefinitionCache;
            }

            return null;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the other constructor with a null connection, so BaseManager receives null.
        /// </summary>
        internal RawProjectManager()
            : this(null)
        { }

        /// <summary>
        /// Passes the connection to BaseManager. CurrentConnection, used throughout this class for
        /// builders, caches and proxy calls, comes from the base class.
        /// </summary>
        internal RawProjectManager(Connection connection)
            : base(connection)
        { }

        #endregion

        #region Search

        /// <summary>
        /// Finds a Project given its DomainId
        /// </summary>
        /// <param name="projectId">The DomainId of the Project needed</param>
        /// <returns>RawProject (with all fields returned)</returns>
        public RawProject GetProject(DomainId projectId)
        {
            // Stays null unless the response yields at least one project, so a caller receives
            // null for an id the server did not return.
            RawProject rawProject = null;

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.GetProject(DomainId)",
                delegate()
                {
                    // The id is checked before any proxy work. After that its ToString form is the
                    // only thing sent to the server.
                    ManagerArgumentValidator.ValidateArguments(projectId);

                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();

                        // The single-project lookup returns the same FindProjectsResponse shape as
                        // a search, so the project list and field definitions are read the same
                        // way as in RetrieveProjects.
                        FindProjectsResponse response = proxy.GetProject(CurrentConnection, projectId.ToString());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        IList<RawProject> projects = new List<RawProject>();
                        if (response.Projects != null)
                        {
                            // Definitions are refreshed only when the response carries a non-empty
                            // list. The module is read from the first project's ModuleId string,
                            // so the whole list is built with the builder for that first project's
                            // module.
                            if (response.ProjectFieldDefinitions != null && response.ProjectFieldDefinitions.Count > 0)
                            {
                                var firstProject = response.Projects[0];
                                var moduleId = DomainId.Parse(firstProject.ModuleId);
                                var builder = ProjectFieldDefinitionBuilder.CreateBuilderByModule(moduleId);
                                var projectFieldDefinitions = response.ProjectFieldDefinitions
                                    .Select(transport => builder.BuildDomainObject(transport)).ToList();

                                // The refreshed definitions reach the module cache before any
                                // project in this response is built from its transport data.
                                GetProjectFieldDefnCacheUpdater(moduleId)(projectFieldDefinitions);
                            }

                            // Projects are converted in response order with a RawProjectBuilder
                            // from the BuilderFactory.
                            RawProjectBuilder rpBuilder = CreateRawProjectBuilder();
                            foreach (ProjectData projectData in response.Projects)
                            {
                                projects.Add(rpBuilder.BuildDomainObject(projectData));
                            }
                        }
                        // The list goes through the base class's PrepareDomainObjects, and
                        // whatever that returns replaces it.
                        projects = this.PrepareDomainObjects(projects);
                        // Returns the first prepared project, or null for an empty list, so a
                        // missing project never causes an index error.
                        rawProject = projects.Count > 0 ? projects[0] : null;
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });

            return rawProject;
        }

        #endregion

        #region Deletion

        /// <summary>
        /// Deletes a Project
        /// </summary>
        /// <param name="projectId">The DomainId of the Project to be deleted</param>
        public void DeleteProject(DomainId projectId)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.DeleteProject(DomainId)",
                delegate()
                {
                    // Validation runs before the proxy is created. The server receives only the
                    // id's ToString form.
                    ManagerArgumentValidator.ValidateArguments(projectId);

                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();
                        // Only the id string is sent, so no state of the domain object is involved
                        // in a delete.
                        DeleteProjectResponse response = proxy.DeleteProject(CurrentConnection, projectId.ToString());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Deletes a Project (calls DeleteProject(DomainId id))
        /// </summary>
        /// <param name="project">The project to be deleted</param>
        public void DeleteProject(RawProject project)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.DeleteProject(RawProject)",
                delegate()
                {
                    // Reads project.Id before any validation, so a null project throws
                    // NullReferenceException here. The inner DeleteProject then validates the id
                    // and records its own measurement inside this one.
                    DeleteProject(project.Id);
                });
        }

        /// <summary>
        /// Deletes a list of Projects (loops over DeleteProject(RawProject project))
        /// </summary>
        /// <param name="projects">The list of Projects to be deleted</param>
        public void DeleteProjects(IList<RawProject> projects)
        {
            // One measurement covers the batch, and each inner DeleteProject adds two more: one
            // for the RawProject overload and one for the DomainId overload.
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.DeleteProjects(IList<RawProject>)",
                delegate()
                {
                    // Deletes in list order, one server call each. The first failure stops the
                    // loop and leaves earlier deletions in place on the server.
                    foreach (RawProject rawProject in projects)
                    {
                        DeleteProject(rawProject);
                    }
                });
        }

        #endregion

        #region Find

        /// <summary>
        /// Runs a field-based project search for one page. It converts the results to RawProjects,
        /// updates pageContext and refreshes the module's field-definition cache from the response.
        /// </summary>
        private IList<RawProject> RetrieveProjects(
             RawProjectSearchCriteria rawProjectSearchCriteria,
             RawProjectReturnOptions returnOptions,
             DomainId moduleId,
             PageContext pageContext)
        {
            // Checks criteria, return options and page context together before the proxy is built.
            ManagerArgumentValidator.ValidateArguments(rawProjectSearchCriteria, returnOptions, pageContext);

            try
            {
                ProjectProxy proxy = CreateProjectProxy();

                // Null return options become a default RawProjectReturnOptions, so
                // BuildTransportReturnFields below always has an object to work on.
                if (returnOptions == null)
                {
                    returnOptions = new RawProjectReturnOptions();
                }
                // A module id is required only when the criteria does not name a specific project.
                // With both missing, the null moduleId is handed to the validator.
                if (moduleId == null && rawProjectSearchCriteria.ProjectId == null)
                {
                    ManagerArgumentValidator.ValidateArguments(moduleId);
                }
                // A module id still missing here becomes DomainId(0, 0), so moduleId.ToString()
                // can be sent to the server and passed to the cache lookup below.
                if (moduleId == null)
                {
                    moduleId = new DomainId(0, 0);
                }

                // Criteria, return options and page context are each turned into their transport
                // form, and the module id is sent as a string.
                FindProjectsResponse response = proxy.FindProjects(CurrentConnection,
                    rawProjectSearchCriteria.BuildTransportQueryFields(), returnOptions.BuildTransportReturnFields(),
                        pageContext.BuildTransportPageContext(),
                        moduleId.ToString());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                // The page context is written back from the response. If 25 projects come back and
                // TotalCount is 130, ApparentPageSize becomes 25 and TotalResultCount 130. A null
                // project list gives 0, and a missing TotalCount gives 0. HasNextPage is copied
                // as-is.
                pageContext.ApparentPageSize = response.Projects == null ? 0 : response.Projects.Count;
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;

                IList<RawProject> projects = new List<RawProject>();
                if (response.Projects != null)
                {
                    // Definitions are built with the builder for the module used in the search,
                    // which may be the DomainId(0, 0) substitute. If that id matches none of the
                    // four module constants, the updater is null and the cache is left unchanged,
                    // even though the definitions were built.
                    if (response.ProjectFieldDefinitions != null && response.ProjectFieldDefinitions.Count > 0)
                    {
                        var builder = ProjectFieldDefinitionBuilder.CreateBuilderByModule(moduleId);
                        var projectFieldDefinitions = response.ProjectFieldDefinitions
                            .Select(transport => builder.BuildDomainObject(transport)).ToList();

                        UpdateProjectFieldDefinitionCache updater = GetProjectFieldDefnCacheUpdater(moduleId);
                        if (updater != null)
                        {
                            updater(projectFieldDefinitions);
                        }
                    }

                    // Every returned ProjectData is converted in order. When the response has no
                    // project list, the empty list still goes through PrepareDomainObjects.
                    RawProjectBuilder rpBuilder = CreateRawProjectBuilder();
                    foreach (ProjectData projectData in response.Projects)
                    {
                        projects.Add(rpBuilder.BuildDomainObject(projectData));
                    }
                }

                projects = this.PrepareDomainObjects(projects);
                return projects;
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        /// <summary>
        /// Advanced-search form of RetrieveProjects. It takes an expression tree instead of field
        /// criteria, serialises that tree to a string and otherwise follows the same response
        /// handling.
        /// </summary>
        private IList<RawProject> RetrieveProjects(
            ISearchExpression rawProjectSearchCriteria,
            RawProjectReturnOptions returnOptions,
            DomainId moduleId,
            PageContext pageContext)
        {
            // Only the return options and page context are checked. A null search expression is
            // allowed and simply leaves the server expression unset further down.
            ManagerArgumentValidator.ValidateArguments(returnOptions, pageContext);
            // A single SearchExpression is wrapped in a CompoundSearchExpression. A compound
            // expression, or null, passes through as it is.
            if (rawProjectSearchCriteria is SearchExpression)
            {
                rawProjectSearchCriteria =
                   new CompoundSearchExpression(rawProjectSearchCriteria); // convert to compound search criteria
            }

            try
            {
                if (rawProjectSearchCriteria is SearchExpression)
                {
                    rawProjectSearchCriteria =
                       new CompoundSearchExpression(rawProjectSearchCriteria); // convert to compound search criteria
                }

                ProjectProxy proxy = CreateProjectProxy();

                if (returnOptions == null)
                {
                    returnOptions = new RawProjectReturnOptions();
                }
                if (moduleId == null)
                {
                    moduleId = new DomainId(0, 0);
                }

                // The expression tree is sent as its ToString text in
                // ServerCompoundSearchExpression. The module id goes both into the search options
                // and, again, as the last argument of FindProjects.
                ProjectAdvancedSearchCriteriaData criteriaWithModelData = new ProjectAdvancedSearchCriteriaData();

                if (rawProjectSearchCriteria != null)
                {
                    criteriaWithModelData.ServerCompoundSearchExpression = rawProjectSearchCriteria.ToString();
                }

                criteriaWithModelData.ServerProjectSearchOptions =
                    new ProjectAdvancedSearchOptionsData() { ModuleId = moduleId.ToString() };

                // This FindProjects overload takes ProjectAdvancedSearchCriteriaData in place of
                // the field-based transport query used by the other RetrieveProjects.
                FindProjectsResponse response = proxy.FindProjects(CurrentConnection,
                    criteriaWithModelData, returnOptions.BuildTransportReturnFields(),
                    pageContext.BuildTransportPageContext(), moduleId.ToString());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                // Uses the same page-context write-back as the field-based search: returned count,
                // total count or 0, and the next-page flag.
                pageContext.ApparentPageSize = response.Projects == null ? 0 : response.Projects.Count;
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;

                IList<RawProject> projects = new List<RawProject>();
                if (response.Projects != null)
                {
                    if (response.ProjectFieldDefinitions != null && response.ProjectFieldDefinitions.Count > 0)
                    {
                        // Builds field definitions with the module-specific builder and refreshes
                        // that module's cache only when an updater exists for the module id.
                        var builder = ProjectFieldDefinitionBuilder.CreateBuilderByModule(moduleId);
                        var projectFieldDefinitions = response.ProjectFieldDefinitions
                            .Select(transport => builder.BuildDomainObject(transport)).ToList();

                        UpdateProjectFieldDefinitionCache updater = GetProjectFieldDefnCacheUpdater(moduleId);
                        if (updater != null)
                        {
                            updater(projectFieldDefinitions);
                        }
                    }

                    RawProjectBuilder rpBuilder = CreateRawProjectBuilder();
                    foreach (ProjectData projectData in response.Projects)
                    {
                        projects.Add(rpBuilder.BuildDomainObject(projectData));
                    }
                }

                // The prepared list is returned directly. Paging details reach the caller through
                // the page context, not through the return value.
                projects = this.PrepareDomainObjects(projects);
                return projects;
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        /// <summary>
        /// Finds the total number of Projects matching a given criteria
        /// </summary>
        /// <param name="criteria">The critiera to search on</param>
        /// <returns>total count</returns>
        public int FindProjectsCount(RawProjectSearchCriteria criteria, DomainId moduleId, PageContext pageContext)
        {
            // Stays 0 if the server reports no total. A failed call throws before this value is
            // ever returned.
            int retValue = 0;

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectsCount(RawProjectSearchCriteria, DomainId, PageContext)",
                delegate()
                {
                    // Only the criteria is validated. moduleId.ToString() is called below, so a
                    // null moduleId throws NullReferenceException.
                    ManagerArgumentValidator.ValidateArguments(criteria);

                    try
                    {
                        // The return options ask for the total count and turn off query results,
                        // so the response carries a number but no projects. A null page context is
                        // passed to the proxy.
                        ProjectReturnOptionsData returnOptions = new ProjectReturnOptionsData();
                        returnOptions.IncludeTotalCount = true;
                        returnOptions.IncludeQueryResults = false;

                        ProjectProxy proxy = CreateProjectProxy();

                        FindProjectsResponse response = proxy.FindProjects(CurrentConnection, criteria.BuildTransportQueryFields(), returnOptions, null, moduleId.ToString());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        // TotalCount is nullable, and a missing count reads as 0, the same default
                        // RetrieveProjects uses for TotalResultCount.
                        if (response.TotalCount != null)
                        {
                            retValue = response.TotalCount.Value;
                        }
                        else
                        {
                            retValue = 0;
                        }
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });

            return retValue;
        }

        /// <summary>
        /// Finds a list of Projects
        /// </summary>
        /// <param name="searchCriteria">Criteria to use during search for projects</param>
        /// <param name="returnOptions">Options to specify field returned if any</param>
        /// <param name="moduleId">Module the project belongs to</param>
        /// <param name="pageContext">Current page we are retrieving</param>
        /// <returns>List of RawProjects</returns>
        public IList<RawProject> FindProjects(
            RawProjectSearchCriteria searchCriteria,
            RawProjectReturnOptions returnOptions,
            DomainId moduleId,
            PageContext pageContext)
        {
            // Measured wrapper around the field-criteria RetrieveProjects. The list is passed out
            // through the captured local.
            IList<RawProject> rawProjects = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjects(RawProjectSearchCriteria, RawProjectReturnOptions, DomainId, PageContext)",
                    delegate()
                    {
                        rawProjects = RetrieveProjects(searchCriteria, returnOptions, moduleId, pageContext);
                    });
            return rawProjects;
        }

        /// <summary>
        /// Measured wrapper around the expression-based RetrieveProjects. The compiler picks
        /// between the two FindProjects overloads from the static type of the first argument.
        /// </summary>
        public IList<RawProject> FindProjects(
            ISearchExpression searchCriteria,
            RawProjectReturnOptions returnOptions,
            DomainId moduleId,
            PageContext pageContext)
        {
            IList<RawProject> rawProjects = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjects(ISearchExpression, RawProjectReturnOptions, DomainId, PageContext)",
                    delegate()
                    {
                        rawProjects = RetrieveProjects(searchCriteria, returnOptions, moduleId, pageContext);
                    });
            return rawProjects;
        }

        #region Project Members

        /// <summary>
        /// Finds a list of ProjectMembers
        /// </summary>
        /// <param name="criteria">The Project Memeber search criteria</param>
        /// <param name="memberReturnOptions">The Project Member return options</param>
        /// <param name="pageContext">The page context to be used</param>
        /// <returns>List of ProjectMembers matching the given criteria</returns>
        public IList<ProjectMember> FindProjectMembers(ProjectMemberSearchCriteria criteria, ProjectMemberReturnOptions memberReturnOptions, PageContext pageContext)
        {
            // Runs GetProjectMemberDomainObjects inside a measurement. That method also updates
            // pageContext with the paging results.
            IList<ProjectMember> projectMembers = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectMembers(ProjectMemberSearchCriteria, ProjectMemberReturnOptions, PageContext)",
                    delegate()
                    {
                        projectMembers = GetProjectMemberDomainObjects(criteria, memberReturnOptions, pageContext);
                    });
            return projectMembers;
        }

        /// <summary>
        /// Finds the total number of ProjectMembers matching a given criteria
        /// </summary>
        /// <param name="criteria">The critiera to search on</param>
        /// <returns>total count</returns>
        public int FindProjectMembersCount(ProjectMemberSearchCriteria criteria)
        {
            int retValue = 0;

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectMembersCount(ProjectMemberSearchCriteria)",
                delegate()
                {
                    // The criteria is the only argument, and it is validated before any request
                    // object is built.
                    ManagerArgumentValidator.ValidateArguments(criteria);

                    try
                    {
                        ProjectMemberReturnOptionsData projectMemberReturnOptions = new ProjectMemberReturnOptionsData();
                        // Contact information is currently required for ProjectMember Domain objects
                        // Until that changes we have to set this
                        projectMemberReturnOptions.ContactReturnOptions = new ContactReturnOptionsData();

                        // Asks only for the total count. A null page context is passed, so paging
                        // settings have no part in the count.
                        projectMemberReturnOptions.IncludeTotalCount = true;
                        projectMemberReturnOptions.IncludeQueryResults = false;

                        // The proxy is built directly, not through CreateProjectProxy.
                        // Construction failures are still handled by this method's own catch
                        // blocks.
                        ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                        FindProjectMembersResponse response = proxy.FindProjectMembers(CurrentConnection, criteria.BuildTransportQueryFields(), projectMemberReturnOptions, null);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                        // Nullable.Value throws InvalidOperationException if TotalCount is absent,
                        // so this method depends on the server returning a count whenever the call
                        // succeeds.
                        retValue = response.TotalCount.Value;
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });

            return retValue;
        }

        #endregion


        #region Project Types

        /// <summary>
        /// Finds a list of ProjectTypes
        /// </summary>
        /// <param name="criteria">The Project type criteria needed</param>
        /// <returns>List of Project types matching the given criteria</returns>
        public IList<ProjectType> FindProjectTypes(ProjectTypeSearchCriteria criteria, ProjectTypeReturnOptions options)
        {
            // Filled by RetrieveProjectTypes inside the measured delegate. The caller's options
            // are passed to it as given.
            IList<ProjectType> projectTypes = null;

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectTypes(ProjectTypeSearchCriteria, ProjectTypeReturnOptions)",
                delegate()
                {
                    ManagerArgumentValidator.ValidateArguments(criteria);

                    criteria.BuildTransportQueryFields();

                    // The module used to build each ProjectType is taken from criteria.ModuleId.
                    projectTypes = RetrieveProjectTypes(criteria, options, criteria.ModuleId);
                });

            return projectTypes;
        }

        /// <summary>
        /// Finds a list of ProjectTypes
        /// </summary>
        /// <param name="criteria">The Project type criteria needed</param>
        /// <returns>List of Project types matching the given criteria</returns>
        public IList<ProjectType> FindProjectTypes(ProjectTypeSearchCriteria criteria, DomainId moduleId)
        {
            IList<ProjectType> projectTypes = null;
            // This overload sends default ProjectTypeReturnOptions, so the caller has no control
            // over which fields come back.
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectTypes(ProjectTypeSearchCriteria, DomainId)",
                delegate()
                {
                    ManagerArgumentValidator.ValidateArguments(criteria);

                    // The types are built with the moduleId argument, not criteria.ModuleId.
                    projectTypes = RetrieveProjectTypes(criteria, new ProjectTypeReturnOptions(), moduleId);
                });
            return projectTypes;
        }

        #endregion

        #region Project Field Definition

        /// <summary>
        /// Finds a list of Project Field Definitions
        /// </summary>
        /// <param name="projectTypeId">The Project type id</param>
        /// <param name="moduleId">The module type id</param>
        /// <returns>List of Project Field Definitions for a given Project Type id and Module Type Id</returns>
        public IList<ProjectFieldDefinition> FindProjectFieldDefinitions(DomainId projectTypeId, DomainId moduleId)
        {
            IList<ProjectFieldDefinition> projectFieldDefinitions = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectFieldDefinitions(DomainId, DomainId)",
                delegate()
                {
                    // Wraps the type id in a ProjectFieldDefinitionSearchCriteria and defers to
                    // the criteria overload, which adds its own nested measurement.
                    projectFieldDefinitions = FindProjectFieldDefinitions(new ProjectFieldDefinitionSearchCriteria { TypeId = projectTypeId }, moduleId);
                });
            return projectFieldDefinitions;
        }

        public IList<ProjectFieldDefinition> FindProjectFieldDefinitions(ProjectFieldDefinitionSearchCriteria searchCriteria, DomainId moduleId)
        {
            IList<ProjectFieldDefinition> projectFieldDefinitions = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectFieldDefinitions(ProjectFieldDefinitionSearchCriteria, DomainId)",
                delegate()
                {
                    // Both the criteria and its TypeId must pass validation before the lookup is
                    // sent on to a module.
                    ManagerArgumentValidator.ValidateArguments(searchCriteria);
                    ManagerArgumentValidator.ValidateArguments(searchCriteria.TypeId);

                    // Each known module sends the request to its own manager's field-definition
                    // finder on the connection. This method never calls the proxy itself.
                    if (moduleId == InterActionConstants.ProjectModuleId.Engagements)
                    {
                        projectFieldDefinitions = CurrentConnection.Engagements.FindEngagementFieldDefinitions(searchCriteria);
                    }
                    else if (moduleId == InterActionConstants.ProjectModuleId.Matters)
                    {
                        projectFieldDefinitions = CurrentConnection.Matters.FindMatterFieldDefinitions(searchCriteria);
                    }
                    else if (moduleId == InterActionConstants.ProjectModuleId.Opportunities)
                    {
                        projectFieldDefinitions = CurrentConnection.Opportunities.FindOpportunityFieldDefinitions(searchCriteria);
                    }
                    else if (moduleId == InterActionConstants.ProjectModuleId.StrategicAccountManagement)
                    {
                        projectFieldDefinitions = CurrentConnection.AccountPlans.FindAccountPlanFieldDefinitions(searchCriteria);
                    }
                    else
                    {
                        // Any other module id, including null, ends here with
                        // NotImplementedException. It is raised inside the measured delegate, so
                        // projectFieldDefinitions is never returned.
                        throw new NotImplementedException("Module id does not exist");
                    }
                });
            return projectFieldDefinitions;
        }

        #endregion

        #endregion

        // CRUD

        /// <summary>
        /// Creates a proxy to allow access to the REST service
        /// </summary>
        private ProjectProxy CreateProjectProxy()
        { 
            // The constructor call is wrapped in the same three catches as the callers. Callers
            // create the proxy inside their own try blocks, so a construction failure of one of
            // these types reaches HandleException once here and again in the caller's matching
            // catch.
            try
            {
                ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);
                return proxy;
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        /// <summary>
        /// Adds a list of projects
        /// </summary>
        /// <param name="projects">The projects to be added</param>
        /// <param name="moduleId">The module the projects belong to</param>
        public List<DomainId> AddProjects(IList<RawProject> projects, DomainId moduleId)
        {
            // Ids are returned in the same order as the input projects, one AddProject server call
            // for each.
            List<DomainId> projectIdsReturned = new List<DomainId>();
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.AddProjects(IList<RawProject>, DomainId)",
                delegate()
                {
                    // A failure stops the loop, and the exception leaves before the list is
                    // returned. Projects added before the failure remain on the server, but their
                    // ids are not returned to the caller.
                    foreach (RawProject project in projects)
                    {
                        projectIdsReturned.Add(AddProject(project, moduleId));
                    }
                });
            return projectIdsReturned;
        }

        /// <summary>
        /// Adds a new project
        /// </summary>
        /// <param name="projectToAdd">The project to be added</param>
        /// <param name="moduleId">The module the project belongs to</param>
        public DomainId AddProject(RawProject projectToAdd, DomainId moduleId)
        {
            DomainId newProjectId = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.AddProject(RawProject, DomainId)",
                delegate()
                {
                    // Only the project is validated. The moduleId.ToString() call below requires a
                    // non-null module id.
                    ManagerArgumentValidator.ValidateArguments(projectToAdd);

                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();

                        // The builder is used through IProjectBuilder, and only
                        // BuildTransportObject is needed here.
                        IProjectBuilder builder = CreateRawProjectBuilder();
                        ProjectData data = builder.BuildTransportObject(projectToAdd);
                        // The module id is set after the transport object is built, so the value
                        // passed in replaces whatever the builder wrote to ModuleId.
                        data.ModuleId = moduleId.ToString();

                        AddProjectResponse response = proxy.AddProject(CurrentConnection, data);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        // The server returns the new project's id as a string. DomainId.Parse
                        // turns it into the id that this method returns.
                        newProjectId = DomainId.Parse(response.Id);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
            return newProjectId;
        }

        #region Project Relationship

        /// <summary>
        /// Adds relationships one at a time in list order. A failure stops the loop and leaves
        /// earlier relationships in place on the server.
        /// </summary>
        public void AddProjectRelationships(IList<ProjectRelationship> projectRelationships)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.AddProjectRelationships(IList<ProjectRelationship>)",
                delegate()
                {
                    foreach (ProjectRelationship projectRelationship in projectRelationships)
                    {
                        AddProjectRelationship(projectRelationship);
                    }
                });
        }

        /// <summary>
        /// Adds a Project Relationship
        /// </summary>
        /// <param name="projectRelationshipToAdd">The Project Relationship to be added</param>
        public void AddProjectRelationship(ProjectRelationship projectRelationshipToAdd)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.AddProjectRelationship(ProjectRelationship)",
                delegate()
                {
                    // The relationship is validated before the proxy and builder are created.
                    ManagerArgumentValidator.ValidateArguments(projectRelationshipToAdd);

                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();

                        // The relationship builder converts the domain relationship into
                        // ProjectRelationshipData, which is the whole payload of the add request.
                        ProjectRelationshipBuilder projectRelationshipBuilder = CreateProjectRelationshipBuilder();
                        ProjectRelationshipData relationshipData = projectRelationshipBuilder.BuildTransportObject(projectRelationshipToAdd);

                        AddProjectRelationshipResponse response = proxy.AddProjectRelationship(CurrentConnection, relationshipData);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Deletes a Project Relationship
        /// </summary>
        /// <param name="projectRelationship">The relationship to be deleted</param>
        public void DeleteProjectRelationship(ProjectRelationship projectRelationship)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.DeleteProjectRelationship(ProjectRelationship)",
                delegate()
                {
                    // Only the relationship object is validated. The call below also reads its
                    // Project, RelatedProject and ProjectRelationshipType, and each of these needs
                    // a non-null Id.
                    ManagerArgumentValidator.ValidateArguments(projectRelationship);
                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();
                        // A relationship is identified on the server by three id strings: the
                        // project, the related project and the relationship type. No relationship
                        // id is sent.
                        DeleteProjectRelationshipResponse response = proxy.DeleteProjectRelationship(CurrentConnection, projectRelationship.Project.Id.ToString(), projectRelationship.RelatedProject.Id.ToString(), projectRelationship.ProjectRelationshipType.Id.ToString());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        #endregion

        #region Project Member

        /// <summary>
        /// Creates the ProjectMembers
        /// </summary>
        /// <param name="searchCriteria">The search criteria to be used</param>
        /// <param name="returnOptions">The project member return options</param>
        /// <param name="pageContext">The page context to be used</param>
        private IList<ProjectMember> GetProjectMemberDomainObjects(ProjectMemberSearchCriteria searchCriteria, ProjectMemberReturnOptions returnOptions, PageContext pageContext)
        {
            // Validates the criteria and page context, then builds the transport query before the
            // try. An exception from BuildTransportQueryFields therefore skips the communication
            // catches.
            ManagerArgumentValidator.ValidateArguments(searchCriteria, pageContext);

            ProjectMemberSearchCriteriaData transportQuery = searchCriteria.BuildTransportQueryFields();

            try
            {
                if (returnOptions == null)
                {
                    // Null member return options fall back to defaults, so
                    // BuildTransportReturnFields can always be called.
                    returnOptions = new ProjectMemberReturnOptions();
                }

                // The proxy is built directly from Connection.RESTAPIUrl. Construction failures
                // are caught by this method's catches.
                ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                FindProjectMembersResponse response = proxy.FindProjectMembers(CurrentConnection, transportQuery, returnOptions.BuildTransportReturnFields(), pageContext.BuildTransportPageContext());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                // Reads ProjectMembers.Count with no null check, so a successful response must
                // include a member list, even an empty one. TotalCount falls back to 0.
                pageContext.ApparentPageSize = response.ProjectMembers.Count;
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;

                // Member data and the projects sent with them are passed together, so each member
                // can be tied to a fully built project.
                return BuildContactDomainObjects(response.ProjectMembers, response.Projects);
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        /// <summary>
        /// Builds ProjectMembers from member transport data. T can be ProjectMemberData or any
        /// subclass of it. When the response includes project data, it is first built into
        /// module-specific projects the member builder can use.
        /// </summary>
        private IList<ProjectMember> BuildContactDomainObjects<T>(IList<T> contactDataList, IList<ProjectData> projectList) where T : ProjectMemberData
        {
            IDictionary<DomainId, Project> projects = null;
            IList<ProjectMember> projectMembers = new List<ProjectMember>();

            // When projects are supplied, each is built as a RawProject, converted by
            // BuildAppropriateProject and stored by id. The indexer overwrites on a repeated id,
            // so a later duplicate replaces an earlier one. A project from an unknown module is
            // stored as null.
            if (projectList != null)
            {
                projects = new Dictionary<DomainId, Project>();
                var projectBuilder = CreateRawProjectBuilder();
                foreach (var projectData in projectList)
                {
                    var rawProject = projectBuilder.BuildDomainObject(projectData);
                    projects[rawProject.Id] = BuildAppropriateProject(rawProject);
                }
            }

            ProjectMemberBuilder builder = CreateProjectMemberBuilder();
            // The builder gets the project map, or null when the response had no projects. This is
            // set before any member is built.
            builder.Projects = projects;

            // loop over project members
            Dictionary<String, Project> projectLookup = new Dictionary<String, Project>();
            foreach (T projectMemberData in contactDataList)
            {
                ProjectMember domainObject;
                // For a repeat project, PopulateProjectMember is called with null in place of a
                // project, and the shared Project is assigned afterwards. Every member of one
                // project therefore ends up holding the same Project instance.
                if (projectLookup.ContainsKey(projectMemberData.ProjectId))
                {
                    // reuse project if lookup id found
                    domainObject = builder.PopulateProjectMember(projectMemberData, null);
                    domainObject.Project = projectLookup[projectMemberData.ProjectId];
                }
                else
                {
                    // else build project and project member
                    domainObject = builder.BuildDomainObject(projectMemberData);
                    // The project recorded for later members is whatever BuildDomainObject
                    // attached to this member, which may have come from builder.Projects.
                    projectLookup[projectMemberData.ProjectId] = domainObject.Project;
                }

                // The output keeps the input order, one ProjectMember per transport entry.
                projectMembers.Add(domainObject);
            }
            return projectMembers;
        }

        #endregion

        #region Project Type

        /// <summary>
        /// Fetches project types for criteria and options, with no argument validation, and builds
        /// them all for the given moduleId, not one taken from the response.
        /// </summary>
        private IList<ProjectType> RetrieveProjectTypes(ProjectTypeSearchCriteria criteria, ProjectTypeReturnOptions options, DomainId moduleId)
        {
            try
            {
                ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);
                // Criteria and options are both converted to transport form in the call, so
                // options must be non-null here.
                FindProjectTypesResponse response = proxy.FindProjectTypes(CurrentConnection, criteria.BuildTransportQueryFields(), options.BuildTransportReturnFields());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);
                // BuildProjectTypeDomainObject turns a null type list into an empty one, so a
                // successful call never returns null.
                return BuildProjectTypeDomainObject(response.ProjectTypes, moduleId);
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        #endregion

        #region Project Field Definition

        /// <summary>
        /// Fetches field definitions directly from the server and builds them with the builder for
        /// moduleId. Nothing here writes them to a module cache.
        /// </summary>
        internal IList<ProjectFieldDefinition> FindProjectFieldDefinitionsServer_Call(ProjectFieldDefinitionSearchCriteria projectFieldDefinitionSearchCriteria, DomainId moduleId)
        {
            try
            {
                var proxy = new ProjectProxy(Connection.RESTAPIUrl);
                var response = proxy.FindProjectFieldDefinitions(CurrentConnection, projectFieldDefinitionSearchCriteria.BuildTransportQueryFields());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);
                var builder = ProjectFieldDefinitionBuilder.CreateBuilderByModule(moduleId);
                // Enumerable.Select throws ArgumentNullException on a null source, so a successful
                // response must carry a definitions list.
                var projectFieldDefinitions = response.ProjectFieldDefinitions
                    .Select(transport => builder.BuildDomainObject(transport)).ToList();

                return projectFieldDefinitions;
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Returns an empty list for null input. Otherwise it uses one ProjectTypeBuilder for the
        /// module and converts every type in order.
        /// </summary>
        private IList<ProjectType> BuildProjectTypeDomainObject(List<ProjectTypeData> list, DomainId moduleId)
        {
            IList<ProjectType> projectTypes = new List<ProjectType>();

            if (list != null)
            {
                ProjectTypeBuilder builder = CreateProjectTypeBuilder(moduleId);
                foreach (ProjectTypeData type in list)
                {
                    projectTypes.Add(builder.BuildDomainObject(type));
                }
            }

            return projectTypes;
        }



        #region Project Role

        /// <summary>
        /// Finds a list of Project Roles
        /// </summary>
        /// <param name="searchCriteria">The search criteria needed for the search</param>
        /// <returns>List of Project Roles matching search criteria</returns>
        public IList<ProjectRole> FindProjectRoles(ProjectRoleSearchCriteria searchCriteria)
        {
            IList<ProjectRole> listOfRoles = null;

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectRoles(ProjectRoleSearchCriteria)",
                delegate()
                {
                    try
                    {
                        ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                        // The criteria supplies both the transport query and, on the next line,
                        // the ModuleId that is sent as a separate string argument.
                        searchCriteria.BuildTransportQueryFields();

                        // The module id comes from searchCriteria.ModuleId, so the criteria and
                        // its ModuleId must be non-null. No ValidateArguments call guards them.
                        FindProjectRolesResponse response = proxy.FindProjectRoles(CurrentConnection, searchCriteria.ModuleId.ToString(), searchCriteria.BuildTransportQueryFields());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        IList<ProjectRoleData> transportProjectData = response.ProjectRoles;

                        // BuildProjectRoles reads Count on the list, so a successful response has
                        // to include a role list.
                        listOfRoles = BuildProjectRoles(transportProjectData);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });

            return listOfRoles;
        }

        /// <summary>
        /// Converts the transport Role objects to their domain counter parts
        /// </summary>
        /// <param name="listOfTransportRoleTypes"> list of transport roles </param>
        /// <returns> List of domain roles </returns>
        private IList<ProjectRole> BuildProjectRoles(IList<ProjectRoleData> listOfTransportRoleTypes)
        {
            // The capacity is preset to the transport count. Roles are converted in order with a
            // single role builder.
            IList<ProjectRole> listOfRoles = new List<ProjectRole>(listOfTransportRoleTypes.Count);

            IProjectRoleBuilder builder = CreateProjectRoleBuilder();

            foreach (ProjectRoleData transportRoleType in listOfTransportRoleTypes)
            {
                listOfRoles.Add(builder.BuildDomainObject(transportRoleType));
            }

            return listOfRoles;
        }

        #endregion

        #region Project Member Changes

        /// <summary>
        /// Adds a contact to a project
        /// </summary>
        /// <param name="projectId">The id of the project</param>
        /// <param name="contactToAdd">The contact to be added</param>
        /// <param name="responsibility">The responsibility of the new member</param>
        /// <param name="roles">The roles of the new member</param>
        public void AddContactToProject(DomainId projectId, Contact contactToAdd, string responsibility, List<ProjectRole> roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.AddContactToProject(DomainId, Contact, string, List<ProjectRole>)",
                delegate()
                {
                    // The contact is resolved to a firm contact first. A firm-scoped contact is
                    // used as it is, any other contact is swapped for its associated firm contact,
                    // and one without an associated firm contact is refused with
                    // CannotAddUserContactsToProject.
                    Contact firmContact;
                    if (contactToAdd.UserFirmScope == UserFirmScopeIndicator.Firm)
                    {
                        firmContact = contactToAdd;
                    }
                    else if (contactToAdd.UserContactInformation.AssociatedFirmContact != null)
                    {
                        firmContact = contactToAdd.UserContactInformation.AssociatedFirmContact;
                    }
                    else
                    {
                        throw new DotNetAPIException(ErrorCode.CannotAddUserContactsToProject);
                    }

                    // Validation runs on the resolved firm contact and its id, not on the contact
                    // passed in, because the firm contact is what gets sent.
                    ManagerArgumentValidator.ValidateArguments(projectId, firmContact, firmContact.Id);

                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();

                        // A null roles list sends a null role-id array. Otherwise each role's id
                        // is sent as its ToString form, in list order.
                        string[] roleIds = null;
                        if (roles != null)
                        {
                            IEnumerable<string> selectedRoleIds = roles.Select(role => role.Id.ToString());
                            roleIds = selectedRoleIds.ToArray();
                        }

                        // The responsibility string is sent unchanged, and a null value is passed
                        // on as null.
                        AddContactToProjectResponse response = proxy.AddContactToProject(CurrentConnection, projectId.ToString(), firmContact.Id.ToString(), roleIds, responsibility);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Adds a list of contacts to a project
        /// </summary>
        /// <param name="projectId">The id of the project</param>
        /// <param name="contactsToAdd">The contacts to be added</param>
        /// <param name="responsibilities">The responsibility of each new member</param>
        /// <param name="roles">The roles of each new member</param>
        public void AddContactsToProject(DomainId projectId, IList<Contact> contactsToAdd, IList<string> responsibilities, IList<IList<ProjectRole>> roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.AddContactsToProject(DomainId, IList<Contact>, IList<string>, IList<IList<ProjectRole>>)",
                delegate()
                {
                    // Every contact is resolved and validated before the try, so one unacceptable
                    // contact stops the whole batch before any server call.
                    List<Contact> firmContacts = new List<Contact>(contactsToAdd.Count);
                    foreach (Contact contact in contactsToAdd)
                    {
                        Contact firmContact = contact;
                        // Only User-scoped contacts are swapped for their associated firm contact.
                        // Any other scope is passed through as it is.
                        if (contact.UserFirmScope == UserFirmScopeIndicator.User)
                        {
                            if (contact.UserContactInformation.AssociatedFirmContact == null)
                            {
                                throw new DotNetAPIException(ErrorCode.CannotAddUserContactsToProject);
                            }
                            firmContact = contact.UserContactInformation.AssociatedFirmContact;
                        }

                        ManagerArgumentValidator.ValidateArguments(projectId, firmContact, firmContact.Id);
                        firmContacts.Add(firmContact);
                    }

                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();

                        List<NewProjectMemberData> newMembers = new List<NewProjectMemberData>();
                        // The three lists are index-aligned with the contacts. For contacts [A,
                        // B], responsibilities ["Lead", "Support"] and roles [[R1], []], two
                        // members are sent, and B has an empty RoleIds list. Shorter
                        // responsibilities or roles lists throw ArgumentOutOfRangeException, and a
                        // null inner role list throws from Select.
                        for (int i = 0; i < firmContacts.Count; i++)
                        {
                            NewProjectMemberData newMember = new NewProjectMemberData
                            {
                                FirmContactId = firmContacts[i].Id.ToString(),
                                Responsibility = responsibilities[i],
                                RoleIds = roles[i].Select(role => role.Id.ToString()).ToList()
                            };
                            newMembers.Add(newMember);
                        }

                        // All new members go to the server in one call, unlike the single-contact
                        // path.
                        AddContactsToProjectResponse response = proxy.AddContactsToProject(CurrentConnection, projectId.ToString(), newMembers);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Removes a contact from a project
        /// </summary>
        /// <param name="projectId">The id of the project</param>
        /// <param name="contact">The contact to be removed</param>
        public void RemoveContactFromProject(DomainId projectId, Contact contact)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.RemoveContactFromProject(DomainId, Contact)",
                delegate()
                {
                    // The two-argument form removes the member without archiving, by passing
                    // false.
                    RemoveContactFromProject(projectId, contact, false);
                });
        }

        /// <summary>
        /// Removes a contact from a project
        /// </summary>
        /// <param name="projectId">The id of the project</param>
        /// <param name="contact">The contact to be removed</param>
        /// <param name="archive">Indicates if the membership is archived</param>
        public void RemoveContactFromProject(DomainId projectId, Contact contact, bool archive)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.RemoveContactFromProject(DomainId, Contact, bool)",
                delegate()
                {
                    // Only firm-scoped contacts are accepted. Any other scope throws
                    // InvalidOperationException, with no message, before validation. A null
                    // contact throws NullReferenceException on this line.
                    if (contact.UserFirmScope != UserFirmScopeIndicator.Firm)
                    {
                        throw new InvalidOperationException();
                    }

                    ManagerArgumentValidator.ValidateArguments(projectId, contact);

                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();
                        // The archive flag goes to the server with the project and contact id
                        // strings. The server decides what archiving means.
                        RemoveContactFromProjectResponse response = proxy.RemoveContactFromProject(CurrentConnection, projectId.ToString(), contact.Id.ToString(), archive);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Updates a project member
        /// </summary>
        /// <param name="projectMemberToUpdate">The project member to be updated</param>
        public void UpdateProjectMember(ProjectMember projectMemberToUpdate)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.UpdateProjectMember(ProjectMember)",
                delegate()
                {
                    // The member is validated before the builder and proxy are created.
                    ManagerArgumentValidator.ValidateArguments(projectMemberToUpdate);

                    try
                    {
                        ProjectProxy proxy = CreateProjectProxy();

                        ProjectMemberBuilder builder = CreateProjectMemberBuilder();
                        ProjectMemberData data = builder.BuildTransportObject(projectMemberToUpdate);

                        // The transport contact is replaced by one that carries only its id, so
                        // the update refers to the contact without sending any of the contact's
                        // other fields.
                        string contactId = data.Contact.Id;
                        data.Contact = new ContactData { Id = contactId };

                        UpdateProjectMemberResponse response = proxy.UpdateProjectMember(CurrentConnection, data);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Adds a role to a project member and updates the member
        /// </summary>
        /// <param name="projectMember">The project member</param>
        /// <param name="roleToAdd">The role to be added</param>
        public void AddRoleToProjectMember(ProjectMember projectMember, ProjectRole roleToAdd)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.AddRoleToProjectMember(ProjectMember, ProjectRole)",
                delegate()
                {
                    ManagerArgumentValidator.ValidateArguments(projectMember, roleToAdd);

                    // SingleOrDefault matches roles by Id, and throws InvalidOperationException if
                    // the member already holds more than one role with that id.
                    ProjectRole existingRole = projectMember.Roles.SingleOrDefault(role => role.Id == roleToAdd.Id);
                    if (existingRole == null)
                    {
                        // The role is added only when no role with the same id is present, so
                        // adding an existing role leaves the list unchanged.
                        projectMember.Roles.Add(roleToAdd);
                    }

                    // The member is sent to the server whether or not its role list changed.
                    UpdateProjectMember(projectMember);
                });
        }

        /// <summary>
        /// Removes a role from a project member and updates the member
        /// </summary>
        /// <param name="projectMember">The project member</param>
        /// <param name="roleToRemove">The role to be removed</param>
        public void RemoveRoleFromProjectMember(ProjectMember projectMember, ProjectRole roleToRemove)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.RemoveRoleFromProjectMember(ProjectMember, ProjectRole)",
                delegate()
                {
                    ManagerArgumentValidator.ValidateArguments(projectMember, roleToRemove);

                    // The role is matched by Id, and SingleOrDefault throws if the member holds
                    // more than one role with that id.
                    ProjectRole existingRole = projectMember.Roles.SingleOrDefault(role => role.Id == roleToRemove.Id);
                    if (existingRole != null)
                    {
                        projectMember.Roles.Remove(roleToRemove);
                    }

                    // The update goes to the server whether or not a role was removed.
                    UpdateProjectMember(projectMember);
                });
        }

        #endregion

        #region Project Constants

        internal IList<ProjectConstant> FindProjectConstants(ProjectConstantSearchCriteria searchCriteria)
        {
            ManagerArgumentValidator.ValidateArguments(searchCriteria);
            // Reads through the project-constants cache from CacheFactory.
            // FindProjectConstantsServer is passed in as a ServerMethod delegate, which gives the
            // cache a way to fetch constants from the server.
            return CacheFactory.GetProjectContantsCache().FindDomainObjects(searchCriteria, CurrentConnection, new ServerMethod<ProjectConstant, ProjectConstantSearchCriteria>(FindProjectConstantsServer));
        }

        /// <summary>
        /// Server path for project constants. It checks the error code and warnings, then converts
        /// every returned constant.
        /// </summary>
        internal IList<ProjectConstant> FindProjectConstantsServer(ProjectConstantSearchCriteria searchCriteria)
        {
            try
            {
                ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);
                FindProjectConstantsResponse response = proxy.FindProjectConstants(CurrentConnection, searchCriteria.BuildTransportQueryFields());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);
                return BuildProjectConstantDomainObjects(response);
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        private IList<ProjectConstant> BuildProjectConstantDomainObjects(FindProjectConstantsResponse response)
        {
            // A null constants list gives an empty result.
            IList<ProjectConstant> projectConstants = new List<ProjectConstant>();

            if (response.ProjectConstants != null)
            {
                foreach (ProjectConstantData projectConstantData in response.ProjectConstants)
                {
                    // A builder is fetched from the BuilderFactory for each constant, and
                    // constants are converted in response order.
                    projectConstants.Add(CurrentConnection.BuilderFactory.GetProjectConstantBuilder().BuildDomainObject(projectConstantData));
                }
            }

            return projectConstants;
        }

        #endregion

        #region Project Relationship Search

        internal IList<ProjectRelationship> FindProjectRelationships(ProjectRelationshipSearchCriteria searchCriteria, ProjectRelationshipReturnOptions returnOptions, PageContext pageContext)
        {
            // Criteria and page context are validated. Null return options are replaced with
            // defaults inside the try.
            ManagerArgumentValidator.ValidateArguments(searchCriteria, pageContext);

            try
            {
                if (returnOptions == null)
                {
                    returnOptions = new ProjectRelationshipReturnOptions();
                }

                ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                // No page context is sent to the proxy here. The page context is only updated from
                // the response afterwards.
                FindProjectRelationshipsResponse response = proxy.FindProjectRelationships(CurrentConnection, searchCriteria.BuildTransportQueryFields(), returnOptions.BuildTransportReturnFields());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                // Reads ProjectRelationships.Count with no null check, so a successful response
                // must include the list. A missing total falls back to 0.
                pageContext.ApparentPageSize = response.ProjectRelationships.Count;
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;

                // The criteria is passed on so its StartingProject can be attached to each built
                // relationship.
                return BuildProjectRelationshipDomainObjects(searchCriteria, response);
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        private IList<ProjectRelationship> BuildProjectRelationshipDomainObjects(ProjectRelationshipSearchCriteria searchCriteria, FindProjectRelationshipsResponse response)
        {
            IList<ProjectRelationship> projectRelationships = new List<ProjectRelationship>();
            Dictionary<DomainId, Project> relatedProjects = new Dictionary<DomainId, Project>();

            // Relationships are built only when both the related projects and the relationships
            // are non-empty. Relationships returned without any related projects give an empty
            // result.
            if (response.RelatedProjects != null && response.RelatedProjects.Count > 0 && response.ProjectRelationships != null && response.ProjectRelationships.Count > 0)
            {
                foreach (ProjectData projectData in response.RelatedProjects)
                {
                    // Each related project is built by ProjectBuilder's static
                    // BuildAppropriateProject with a null third argument. Dictionary.Add throws
                    // ArgumentException if two related projects share an id.
                    Project project = ProjectBuilder.BuildAppropriateProject(projectData, CurrentConnection, null);
                    relatedProjects.Add(project.Id, project);
                }

                ProjectRelationshipBuilder builder = CreateProjectRelationshipBuilder();
                foreach (ProjectRelationshipData relationshipData in response.ProjectRelationships)
                {
                    // Each relationship is resolved against the related-project map and the
                    // criteria's starting project.
                    projectRelationships.Add(builder.BuildDomainObject(relationshipData, relatedProjects, searchCriteria.StartingProject));
                }
            }

            return projectRelationships;
        }

        #endregion

        #region Project Forecast

        /// <summary>
        /// Finds the forecast of the projects matching the given criteria
        /// </summary>
        /// <param name="rawProjectSearchCriteria">The forecast search criteria</param>
        /// <param name="returnOptions">The forecast return options</param>
        /// <param name="moduleId">The module the projects belong to</param>
        /// <returns>The project forecast</returns>
        public RawProjectForecast FindProjectForecast(RawProjectForecastSearchCriteria rawProjectSearchCriteria, RawProjectForecastReturnOptions returnOptions, DomainId moduleId)
        {
            // Null until the builder converts the response's forecast. A failed call throws
            // instead of returning null.
            RawProjectForecast forecastToReturn = null;

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectForecast(RawProjectForecastSearchCriteria, RawProjectForecastReturnOptions, DomainId)",
                delegate()
                {
                    try
                    {
                        // A simple SearchExpression is wrapped in a CompoundSearchExpression and
                        // written back into the caller's criteria, so the caller sees the compound
                        // form after the call.
                        if (rawProjectSearchCriteria.SearchExpression is SearchExpression)
                        {
                            rawProjectSearchCriteria.SearchExpression =
                                new CompoundSearchExpression(rawProjectSearchCriteria.SearchExpression); // convert to compound search criteria
                        }

                        if (returnOptions == null)
                        {
                            returnOptions = new RawProjectForecastReturnOptions();
                        }

                        ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                        ProjectForecastSearchCriteriaData criteriaData = rawProjectSearchCriteria.BuildTransportQueryFields();
                        // Makes sure search options exist, then sets ModuleId from the argument.
                        // This replaces any module id the criteria put there, and moduleId must be
                        // non-null.
                        criteriaData.ServerProjectSearchOptions = criteriaData.ServerProjectSearchOptions ?? new ProjectAdvancedSearchOptionsData();
                        criteriaData.ServerProjectSearchOptions.ModuleId = moduleId.ToString();

                        FindProjectForecastResponse response = proxy.FindProjectForecast(CurrentConnection, criteriaData, returnOptions.BuildTransportReturnFields());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        // The forecast builder comes from the BuilderFactory and converts the
                        // single ProjectForecast in the response.
                        RawProjectForecastBuilder builder = CurrentConnection.BuilderFactory.FindProjectForecastBuilder();
                        forecastToReturn = builder.BuildForecast(response.ProjectForecast);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });

            return forecastToReturn;
        }

        #endregion

        #region Project Member Manipulation

        /// <summary>
        /// Creates a new domain RawProject Builder
        /// </summary>
        private RawProjectBuilder CreateRawProjectBuilder()
        {
            // Each Create helper below only asks CurrentConnection.BuilderFactory for the matching
            // builder, so the connection decides which builder is used.
            return CurrentConnection.BuilderFactory.GetRawProjectBuilder();
        }

        /// <summary>
        /// Creates a new domain RawProject Builder for the given field definitions
        /// </summary>
        /// <param name="projectFieldDefinitions">The project field definitions</param>
        private RawProjectBuilder CreateRawProjectBuilder(List<ProjectFieldDefinition> projectFieldDefinitions)
        {
            // Passes the given field definitions to the factory, which returns a RawProjectBuilder
            // for them.
            return CurrentConnection.BuilderFactory.GetRawProjectBuilder(projectFieldDefinitions);
        }

        /// <summary>
        /// Creates a new domain Project Member Builder
        /// </summary>
        private ProjectMemberBuilder CreateProjectMemberBuilder()
        {
            return CurrentConnection.BuilderFactory.GetProjectMemberBuilder();
        }

        /// <summary>
        /// Creates a new domain Project Type Builder
        /// </summary>
        /// <param name="moduleId">The module of the project types</param>
        private ProjectTypeBuilder CreateProjectTypeBuilder(DomainId moduleId)
        {
            // Project type builders are keyed by module, so types built for different modules use
            // different builders.
            return CurrentConnection.BuilderFactory.GetProjectTypeBuilder(moduleId);
        }

        /// <summary>
        /// Creates a new domain Project Role Builder
        /// </summary>
        private ProjectRoleBuilder CreateProjectRoleBuilder()
        {
            return CurrentConnection.BuilderFactory.GetProjectRoleBuilder();
        }

        /// <summary>
        /// Creates a new domain ProjectRelationship Builder
        /// </summary>
        private ProjectRelationshipBuilder CreateProjectRelationshipBuilder()
        {
            return CurrentConnection.BuilderFactory.GetProjectRelationshipBuilder();
        }

        /// <summary>
        /// Creates a new domain MyProjectAccessRights Builder
        /// </summary>
        private MyProjectAccessRightsBuilder CreateMyProjectAccessRightsBuilder()
        {
            return CurrentConnection.BuilderFactory.GetMyProjectAccessRightsBuilder();
        }

        /// <summary>
        /// Creates a new domain ProjectSecurity Builder
        /// </summary>
        private ProjectSecurityBuilder CreateProjectSecurityBuilder()
        {
            return CurrentConnection.BuilderFactory.GetProjectSecurityBuilder();
        }

        #endregion

        #region Build Project

        /// <summary>
        /// Retrieves the appropriate Project sub-type
        /// Attention: This should only be used in instances of Client-side building or when Server interaction is needed.
        /// </summary>
        /// <param name="moduleId">DomainId of the Project's type</param>
        /// <returns>Project</returns>
        private Project CreateAppropriateProject(DomainId moduleId)
        {
            // Returns an empty Matter, Opportunity, Engagement or AccountPlan for the matching
            // module id, and null for any other id.
            if (moduleId == InterActionConstants.ProjectModuleId.Matters)
            {
                return new Matter();
            }
            else if (moduleId == InterActionConstants.ProjectModuleId.Opportunities)
            {
                return new Opportunity();
            }
            else if (moduleId == InterActionConstants.ProjectModuleId.Engagements)
            {
                return new Engagement();
            }
            else if (moduleId == InterActionConstants.ProjectModuleId.StrategicAccountManagement)
            {
                return new AccountPlan();
            }
            return null;
        }

        /// <summary>
        /// Converts a RawProject into its module's subtype using that module's builder, chosen from
        /// project.ModuleId. Any other module gives null, which BuildContactDomainObjects stores in
        /// its project map as it is.
        /// </summary>
        private Project BuildAppropriateProject(RawProject project)
        {
            var builders = CurrentConnection.BuilderFactory;
            var moduleId = project.ModuleId;

            if (moduleId == InterActionConstants.ProjectModuleId.Matters)
            {
                return builders.GetMatterBuilder().BuildDomainObject<Matter>(project);
            }
            else if (moduleId == InterActionConstants.ProjectModuleId.Opportunities)
            {
                return builders.GetOpportunityBuilder().BuildDomainObject<Opportunity>(project);
            }
            else if (moduleId == InterActionConstants.ProjectModuleId.Engagements)
            {
                return builders.GetEngagementBuilder().BuildDomainObject<Engagement>(project);
            }
            else if (moduleId == InterActionConstants.ProjectModuleId.StrategicAccountManagement)
            {
                return builders.GetAccountPlanBuilder().BuildDomainObject<AccountPlan>(project);
            }
            return null;
        }

        #endregion

        #region Project Forecast Search
        internal RawProjectForecastSearchCriteria FindMyProjectForecastSearchCriteria()
        {
            // The criteria object is created before the call and filled from the response's
            // transport criteria only on success.
            RawProjectForecastSearchCriteria rawProjectForecastSearchCriteria = new RawProjectForecastSearchCriteria();

            try
            {
                ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                FindMyProjectForecastSearchCriteriaResponse response =
                    proxy.FindMyProjectForecastSearchCriteria(CurrentConnection);

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);
                // PopulateFromTransportQueryFields copies the saved criteria into the new domain
                // object, which is then returned.
                rawProjectForecastSearchCriteria.PopulateFromTransportQueryFields(response.ProjectForecastSearchCriteria);
                return rawProjectForecastSearchCriteria;
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        internal void SaveMyProjectForecastSearchCriteria(RawProjectForecastSearchCriteria rawProjectForecastSearchCriteria)
        {
            try
            {
                // The criteria is converted to transport form and saved on the server. Nothing is
                // returned, and a failed error code throws.
                ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);
                SaveMyProjectForecastSearchCriteriaResponse response =
                    proxy.SaveMyProjectForecastSearchCriteria(
                    CurrentConnection, rawProjectForecastSearchCriteria.BuildTransportQueryFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(
                        response.ErrorCode, response.ErrorText);
                }
                CheckForSystemWarnings(response);
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        #endregion

        #region Find Project Security

        /// <summary>
        /// Finds the list of all project security for a particular project.
        /// </summary>
        /// <param name="projectId">The id of the project.</param>
        /// <returns>A collection of the project securities matching the criteria.</returns>
        public IList<ProjectSecurity> FindProjectSecurity(DomainId projectId)
        {
            // Set to a new list after a successful response, so the caller gets an empty list, not
            // null, when the server sends no security entries.
            DomainObjectList<ProjectSecurity> securityList = null;

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.FindProjectSecurity(DomainId)",
                delegate()
                {
                    try
                    {
                        ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                        // projectId is not validated. Its ToString call means a null id throws
                        // NullReferenceException.
                        FindProjectSecurityResponse response = proxy.FindProjectSecurity(CurrentConnection, projectId.ToString());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        ProjectSecurityBuilder builder = CreateProjectSecurityBuilder();
                        securityList = new DomainObjectList<ProjectSecurity>();
                        if (response.ProjectSecurityList != null)
                        {
                            // Entries are converted with a single security builder, in response
                            // order.
                            response.ProjectSecurityList.ForEach(sec =>
                            {
                                securityList.Add(builder.BuildDomainObject(sec));
                            });
                        }
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });

            return securityList;
        }

        /// <summary>
        /// Gets the details of the project security specified by the project security id.
        /// </summary>
        /// <param name="projectSecurityId">The id of the project security.</param>
        /// <returns>The project security requested</returns>
        public ProjectSecurity GetProjectSecurity(DomainId projectSecurityId)
        {
            ProjectSecurity projectSecurity = null;

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.GetProjectSecurity(DomainId)",
                delegate()
                {
                    try
                    {
                        ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                        // Uses the same response type as FindProjectSecurity, so one security
                        // entry arrives as a list.
                        FindProjectSecurityResponse response =
                            proxy.GetProjectSecurity(CurrentConnection, projectSecurityId.ToString());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        ProjectSecurityBuilder builder = CreateProjectSecurityBuilder();
                        DomainObjectList<ProjectSecurity> securityList = new DomainObjectList<ProjectSecurity>();
                        if (response.ProjectSecurityList != null)
                        {
                            response.ProjectSecurityList.ForEach(sec =>
                            {
                                securityList.Add(builder.BuildDomainObject(sec));
                            });
                        }

                        // Returns the entry only when exactly one comes back. Zero entries, or two
                        // or more, give null.
                        if (securityList != null && securityList.Count == 1)
                        {
                            projectSecurity = securityList[0];
                        }
                        else
                        {
                            projectSecurity = null;
                        }
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });

            return projectSecurity;
        }


        #endregion

        #region Add Update Delete Project Security

        /// <summary>
        /// Adds a new project security entry.
        /// </summary>
        /// <param name="projectSecurity">The project security to be added.</param>
        /// <returns>The id for the new project security as added in the server application. </returns>
        public DomainId AddProjectSecurity(ProjectSecurity projectSecurity)
        {
            DomainId newProjectSecurityId = null;

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.AddProjectSecurity(ProjectSecurity)",
                delegate()
                {
                    // No argument validation is done. The security object is converted by the
                    // builder and sent in the add request.
                    try
                    {
                        ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                        var builder = CreateProjectSecurityBuilder();
                        var data = builder.BuildTransportObject(projectSecurity);

                        AddProjectSecurityResponse response = proxy.AddProjectSecurity(CurrentConnection, data);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        // The server's id string for the new entry is parsed into the DomainId
                        // that this method returns.
                        newProjectSecurityId = DomainId.Parse(response.Id);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });

            return newProjectSecurityId;
        }

        ///<summary>
        /// Updates an existing project security entry.
        /// </summary>
        /// <param name="projectSecurityId">The Id of the project security being updated.</param>
        /// <param name="projectSecurity">The project security with modified data.</param>
        public void UpdateProjectSecurity(DomainId projectSecurityId, ProjectSecurity projectSecurity)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.UpdateProjectSecurity(DomainId, ProjectSecurity)",
                delegate()
                {
                    try
                    {
                        ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);

                        var builder = CreateProjectSecurityBuilder();
                        var newData = builder.BuildTransportObject(projectSecurity);

                        // The id to update is sent separately from the transport data, so the id
                        // parameter decides which entry changes.
                        UpdateProjectSecurityResponse response =
                            proxy.UpdateProjectSecurity(CurrentConnection, projectSecurityId.ToString(), newData);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Deletes a existing project security entry.
        /// </summary>
        /// <param name="projectSecurityId">The Id of the project security being deleted.</param>
        public void DeleteProjectSecurity(DomainId projectSecurityId)
        {

            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "RawProjectManager.DeleteProjectSecurity(DomainId)",
                delegate()
                {
                    try
                    {
                        ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);
                        // Only the id string is sent. No security object is needed to delete an
                        // entry.
                        DeleteProjectSecurityResponse response = proxy.DeleteProjectSecurity(CurrentConnection, projectSecurityId.ToString());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                        throw;
                    }
                });
        }

        #endregion
    }
}
