using System;
using System.Collections;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// This is the OpportunityManager class responsible
    /// for performing operations on Opportunity
    /// </summary>
    public class OpportunityManager : AbstractProjectManager
    {

        /// <summary>
        /// builds the opportunity manager.
        /// </summary>
        /// <param name="connection"></param>
        internal OpportunityManager(Connection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Retrieves an opportunity by Id.
        /// </summary>
        /// <param name="projectId">The internal Id of the opportunity to retrieve.</param>
        /// <returns>The opportunity domain object.</returns>
        /// <exception cref="DotNetAPIException">
        /// ErrorCode.InputIdNotFoundInDatabase : if input project id is not found in database
        /// ErrorCode.InvalidInputId : if input identifier is not valid
        /// </exception>
        public Opportunity GetOpportunity(DomainId projectId)
        {
            Opportunity OpportunityObj = null;

            // ExecuteAndAggregate takes a delegate, so the result is written to a local captured
            // by the closure and returned after the measured call ends.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.GetOpportunity(DomainId)",
            delegate
            {
                RawProject project = CurrentConnection.Projects.GetProject(projectId);
                // A project that exists but belongs to another module is reported as not found, so
                // this method never returns a non-opportunity project.
                if (!IsValidModuleId(project, InterActionConstants.ProjectModuleId.Opportunities))
                {
                    throw new DotNetAPIException(ErrorCode.InputIdNotFoundInDatabase,
                            ErrorCode.GetMeaning(ErrorCode.InputIdNotFoundInDatabase, "ProjectId", projectId));
                }

                // The builder is created only after the module check passes, so no domain object
                // is built for a project from another module.
                OpportunityObj = CreateOpportunityBuilder().BuildDomainObject<Opportunity>(project);
            });

            return OpportunityObj;
        }



        /// <summary>
        /// Deletes the Opportunity project from database. Throws 
        /// if the project does not exist
        /// </summary>
        /// <param name="projectId">The internal Id of the project to delete.</param>
        /// <exception cref="ArgumentException">
        /// ErrorCode.InputIdNotFoundInDatabase : if input project id is not found in database 
        /// ErrorCode.InvalidInputId : if input identifier is not valid
        /// </exception>
        public void DeleteOpportunity(DomainId projectId)
        {
            // No module check is made here, unlike GetOpportunity; the id is handed straight to
            // the project layer.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.DeleteOpportunity(DomainId)",
            delegate
            { CurrentConnection.Projects.DeleteProject(projectId); });
        }

        /// <summary>
        /// Deletes the given Opportunity project from database. Throws 
        /// if the project does not exist
        /// </summary>
        /// <param name="opportunity">The project to delete.</param>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input project id is not found in database 
        /// ErrorCode.InvalidInputId : if input identifier is not valid
        /// </exception>
        public void DeleteOpportunity(Opportunity opportunity)
        {
            // Only the Id of the opportunity is used; its other field values play no part in the
            // delete.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.DeleteOpportunity(Opportunity)",
            delegate
            { CurrentConnection.Projects.DeleteProject(opportunity.Id); });
        }

        /// <summary>
        /// Deletes the list of Opportunities from database. . Throws 
        /// if any of the projects do not exist
        /// </summary>
        /// <param name="opportunities"></param>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if any of input project ids is not found in database 
        /// ErrorCode.InvalidInputId : if input identifier is not valid
        /// </exception>
        public void DeleteOpportunities(IList<Opportunity> opportunities)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.DeleteOpportunities(IList<Opportunity>)",
            delegate
            {
                // Each opportunity is converted to a RawProject first, and DeleteProjects is then
                // called once for the whole list.
                List<RawProject> projects = new List<RawProject>();

                // A null list throws NullReferenceException when the loop starts, before anything
                // is deleted.
                foreach (var item in opportunities)
                    projects.Add(TranslateToProject(item));

                CurrentConnection.Projects.DeleteProjects(projects);
            });
        }

        /// <summary>
        /// Returns a count of the number of opportunities that match
        /// the criteria passed in.
        /// </summary>
        /// <param name="criteria">The criteria for opportunities you want to count.</param> 
        /// <returns>An int representing a count of the number opportunities matching the 
        /// input criteria.</returns>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input project id is not found in database 
        /// ErrorCode.InvalidInputId : if input identifier is not valid
        /// </exception>
        public Int32 FindOpportunitiesCount(OpportunitySearchCriteria criteria)
        {
            var retValue = 0;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindOpportunitiesCount(OpportunitySearchCriteria)",
            delegate
            {
                // The count is always limited to the Opportunities module, whatever the criteria
                // hold; the last argument is passed as null.
                retValue = CurrentConnection.Projects.FindProjectsCount(criteria.BuildProjectSearchCriteria(),
                                          InterActionConstants.ProjectModuleId.Opportunities, null);
            });

            return retValue;
        }

        /// <summary>
        /// Performs a search using the input parameters and returns a list
        /// of project domain objects. All available results will be found
        /// and returned with no regard as to whether this is inefficient.
        /// </summary>
        /// <param name="searchCriteria">Contains the criteria you are searching for.</param>
        /// <param name="pageContext">
        /// Contains information use to provide us any paging information or sorting criteria
        /// that should be used.
        /// </param>
        /// <returns>
        /// A List of Project Objects that contain the information to be returned as a result
        /// of your search.  In some cases it may be null or empty if no results are found.
        /// </returns>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input project id is not found in database 
        /// ErrorCode.InvalidInputId : if input identifier is not valid
        /// </exception>
        public IList<Opportunity> FindOpportunities(OpportunitySearchCriteria searchCriteria, PageContext pageContext)
        {
            IList<Opportunity> opportunities = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindOpportunities(OpportunitySearchCriteria, PageContext)",
            delegate
            {
                // This delegates to the overload with default return options. That overload is
                // measured on its own, so one call records two aggregated entries.
                opportunities = FindOpportunities(searchCriteria, new OpportunityReturnOptions(), pageContext);
            });

            return opportunities;
        }

        /// <summary>
        /// Performs a search using the input parameters and returns a list
        /// of project domain objects. All available results will be found
        /// and returned with no regard as to whether this is inefficient.
        /// </summary>
        /// <param name="searchCriteria">Contains the criteria you are searching for.</param>
        /// <param name="returnOptions">Contains the specific project information you would like back.
        /// This does NOT include any paging or sorting information.</param>
        /// <param name="pageContext">
        /// Contains information use to provide us any paging information or sorting criteria
        /// that should be used.
        /// </param>
        /// <returns>
        /// A List of Project Objects that contain the information to be returned as a result
        /// of your search.  In some cases it may be null or empty if no results are found.
        /// </returns>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input project id is not found in database 
        /// ErrorCode.InvalidInputId : if input identifier is not valid
        /// </exception>
        public IList<Opportunity> FindOpportunities(OpportunitySearchCriteria searchCriteria, OpportunityReturnOptions returnOptions,
            PageContext pageContext)
        {
            IList<Opportunity> opportunities = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindOpportunities(OpportunitySearchCriteria, OpportunityReturnOptions, PageContext)",
            delegate
           {
               // Null return options are replaced with defaults so that BuildProjectReturnOptions
               // can always be called.
               if (null == returnOptions)
               {
                   returnOptions = new OpportunityReturnOptions();
               }

               // The search always runs within the Opportunities module, whatever the criteria
               // contain.
               IList<RawProject> projectsRetrieved = CurrentConnection.Projects.FindProjects(searchCriteria.BuildProjectSearchCriteria(),
                   returnOptions.BuildProjectReturnOptions(), InterActionConstants.ProjectModuleId.Opportunities, pageContext);

               opportunities = BuildOpportunityDomainObjects(projectsRetrieved);
           });
            return opportunities;
        }

        /// <summary>
        /// Performs a search using the task ISearchExpression Interface and returns a list
        /// of project domain objects. All available results will be found
        /// and returned with no regard as to whether this is inefficient.
        /// </summary>
        /// <param name="searchCriteria">This object implements the ISearchExpression</param>
        /// <param name="returnOptions">Contains the specific project information you would like back.
        /// This does NOT include any paging or sorting information.</param>
        /// <param name="pageContext">
        /// Contains information use to provide us any paging information or sorting criteria
        /// that should be used.
        /// </param>
        /// <returns>
        /// A List of Project Objects that contain the information to be returned as a result
        /// of your search.  In some cases it may be null or empty if no results are found.
        /// </returns>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input project id is not found in database 
        /// ErrorCode.InvalidInputId : if input identifier is not valid
        /// </exception>
        public IList<Opportunity> FindOpportunities(ISearchExpression searchCriteria, OpportunityReturnOptions returnOptions,
            PageContext pageContext)
        {
            IList<Opportunity> opportunities = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindOpportunities(ISearchExpression, OpportunityReturnOptions, PageContext)",
            delegate
            {
                // Null return options fall back to defaults, the same as in the criteria-object
                // overload.
                if (null == returnOptions)
                {
                    returnOptions = new OpportunityReturnOptions();
                }

                // The expression is passed through as given. The module filter comes only from the
                // module id argument.
                IList<RawProject> projectsRetrieved = CurrentConnection.Projects.FindProjects(searchCriteria,
                    returnOptions.BuildProjectReturnOptions(), InterActionConstants.ProjectModuleId.Opportunities, pageContext);

                opportunities = BuildOpportunityDomainObjects(projectsRetrieved);
            });
            return opportunities;
        }

        /// <summary>
        /// Builds one Opportunity for each raw project, using a single builder, and keeps the
        /// server's order. A null input list throws when the loop starts.
        /// </summary>
        private IList<Opportunity> BuildOpportunityDomainObjects(IList<RawProject> projectsRetrieved)
        {
            OpportunityBuilder opportunityBuilder = CreateOpportunityBuilder();

            IList<Opportunity> opportunitiesRetrieved = new List<Opportunity>();
            // An empty result gives an empty list, not null, before PrepareDomainObjects is
            // applied.
            foreach (RawProject rawProject in projectsRetrieved)
            {
                opportunitiesRetrieved.Add(opportunityBuilder.BuildDomainObject<Opportunity>(rawProject));
            }

            return this.PrepareDomainObjects(opportunitiesRetrieved);
        }

        /// <summary>
        /// Performs a search using the input parameters and returns a list of
        /// opportunity (ProjectMember) domain objects back.
        /// </summary>
        /// <param name="criteria">A wrapper object for all of the criteria used in looking up 
        /// project members.</param>
        /// <param name="contactReturnOptions">Set of requestable options which will determine what parts of an
        /// opportunity member are included in the response.</param>
        /// <param name="pageContext">
        /// Contains information use to provide us any paging information or sorting criteria
        /// that should be used.
        /// </param>
        /// <returns>A List of Projects Objects that contain the information to be 
        /// returned as a result of your search.  In some cases, it may be null or empty
        /// if not results are found matching your criteria.
        /// </returns>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// </exception>
        public IList<ProjectMember> FindOpportunityMembers(ProjectMemberSearchCriteria criteria,
            ProjectMemberReturnOptions contactReturnOptions, PageContext pageContext)
        {
            IList<ProjectMember> projectMembers = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindOpportunityMembers(ProjectMemberSearchCriteria, ProjectMemberReturnOptions, PageContext)",
            delegate
            { projectMembers = CurrentConnection.Projects.FindProjectMembers(criteria, contactReturnOptions, pageContext); });

            return projectMembers;
        }

        /// <summary>
        /// Performs a search using the input parameters and returns a count
        /// of project members found.
        /// </summary>
        /// <param name="criteria">The parameters you are using to filter your project members.</param>
        /// <returns>A count of project members matching the input critieria.</returns>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input project id is not found in database 
        /// ErrorCode.InvalidInputId : if input identifier is not valid
        /// </exception>
        public Int32 FindOpportunityMembersCount(ProjectMemberSearchCriteria criteria)
        {
            Int32 retValue = 0;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindOpportunityMembersCount(ProjectMemberSearchCriteria)",
            delegate
            {
                retValue = CurrentConnection.Projects.FindProjectMembersCount(criteria);
            });

            return retValue;
        }

        /// <summary>
        /// Used to find a particular set of available opportunity types.
        /// </summary>
        /// <param name="criteria">Criteria object used to narrow your search for 
        /// opportunity types</param>
        /// <param name="returnOptions">Set of requestable options which will determine what parts of an
        /// opportunity type are included in the response.</param>
        /// <returns>A List of ProjectType Objects that contain the information to be 
        /// returned as a result of your search.  In some cases, it may be null or empty
        /// if not results are found matching your criteria.</returns>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// </exception>
        public IList<ProjectType> FindOpportunityTypes(ProjectTypeSearchCriteria criteria,
            ProjectTypeReturnOptions returnOptions)
        {
            IList<ProjectType> projectTypes = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindOpportunityTypes(ProjectTypeSearchCriteria, ProjectTypeReturnOptions)",
            delegate
           {
               // A ModuleId that is set to another module is rejected. A ModuleId already equal to
               // Opportunities is accepted.
               if (criteria.ModuleId != null && !criteria.ModuleId.Equals(InterActionConstants.ProjectModuleId.Opportunities))
               {
                   throw new ArgumentException("ProjectTypeSearchCriteria.ModuleId is set and should not be.  You should clear any object reference.");
               }

               // This overwrites the caller's criteria object, so after the call its ModuleId
               // reads Opportunities. A null criteria throws at the check above.
               criteria.ModuleId = InterActionConstants.ProjectModuleId.Opportunities;

               projectTypes = CurrentConnection.Projects.FindProjectTypes(criteria, returnOptions);
           });

            return projectTypes;
        }

        /// <summary>
        /// Used to find a particular set of project field definitions.
        /// </summary>
        /// <param name="projectFieldDefinitionSearchCriteria">Criteria object used to narrow your search for opportunity field definitions</param>
        /// <returns>A List of ProjectFieldDefinition Objects that contain the information to be 
        /// returned as a result of your search.  In some cases, it may be null or empty
        /// if not results are found matching your criteria.</returns>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// </exception>
        public IList<ProjectFieldDefinition> FindOpportunityFieldDefinitions(
            ProjectFieldDefinitionSearchCriteria projectFieldDefinitionSearchCriteria)
        {
            IList<ProjectFieldDefinition> retProjectFieldDefinitions = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindOpportunityFieldDefinitions(ProjectFieldDefinitionSearchCriteria)",
            delegate
           {
               // A null criteria is replaced with an empty one, so a caller can ask for every
               // opportunity field definition.
               if (null == projectFieldDefinitionSearchCriteria)
               {
                   projectFieldDefinitionSearchCriteria = new ProjectFieldDefinitionSearchCriteria();
               }
               // TypeId is given the Opportunities module id by default. This changes the object
               // the caller passed in.
               if (projectFieldDefinitionSearchCriteria.TypeId == null)
               {
                   projectFieldDefinitionSearchCriteria.TypeId = InterActionConstants.ProjectModuleId.Opportunities;
               }

               IList<OpportunityFieldDefinition> cachedData = null;
               ClientCacheProjectFieldDefinition<OpportunityFieldDefinition, ProjectFieldDefinitionSearchCriteria> clientCacheOpportunityFieldDefinition = CacheFactory.GetOpportunityFieldDefinitionCache();
               // Only simple queries are answered from the cache. Any other query goes straight to
               // the server and then adds its results to the cache.
               if (projectFieldDefinitionSearchCriteria.IsSimpleQuery())
               {
                   // The cache is given the server lookup as a delegate, so it can reach the
                   // server on its own terms.
                   cachedData = clientCacheOpportunityFieldDefinition.FindDomainObjects(projectFieldDefinitionSearchCriteria, CurrentConnection, FindOpportunityFieldDefinitionsServer);
                   if ((cachedData != null) && (cachedData.Count > 0))
                   {
                       retProjectFieldDefinitions = ConvertToProjectFieldDefinition(cachedData);
                       // This return leaves only the anonymous delegate. The method still returns
                       // retProjectFieldDefinitions after the measured call ends.
                       return;
                   }
                   else
                   {
                       /****** Fill up the cache in case it is empty ******/
                       cachedData = FindOpportunityFieldDefinitionsServer(new ProjectFieldDefinitionSearchCriteria() { TypeId = InterActionConstants.ProjectModuleId.Opportunities });
                       clientCacheOpportunityFieldDefinition.AddItemsToCache(cachedData);
                       // The second cache lookup uses the caller's criteria, not the unfiltered
                       // criteria used to fill the cache.
                       cachedData = clientCacheOpportunityFieldDefinition.FindDomainObjects(projectFieldDefinitionSearchCriteria, CurrentConnection, FindOpportunityFieldDefinitionsServer);
                       if ((cachedData != null) && (cachedData.Count > 0))
                       {
                           retProjectFieldDefinitions = ConvertToProjectFieldDefinition(cachedData);
                           return;
                       }
                   }
                   // When the cache still gives nothing after being filled, the code falls through
                   // and asks the server directly with the caller's criteria.
                   cachedData = null;
               }
               // Results from the server are always added to the cache, even when the query was
               // not simple.
               cachedData = FindOpportunityFieldDefinitionsServer(projectFieldDefinitionSearchCriteria);
               clientCacheOpportunityFieldDefinition.AddItemsToCache(cachedData);
               retProjectFieldDefinitions = ConvertToProjectFieldDefinition(cachedData);
           });
            return retProjectFieldDefinitions;
        }

        /// <summary>
        /// Always queries the server for the Opportunities module, passed separately from the
        /// criteria. The results are cast down to OpportunityFieldDefinition.
        /// </summary>
        internal IList<OpportunityFieldDefinition> FindOpportunityFieldDefinitionsServer(ProjectFieldDefinitionSearchCriteria searchCriteria)
        {
            IList<ProjectFieldDefinition> projectFieldDefinitions = CurrentConnection.Projects.FindProjectFieldDefinitionsServer_Call(searchCriteria, InterActionConstants.ProjectModuleId.Opportunities);
            return ConvertToOpportunityFieldDefinition(projectFieldDefinitions);
        }

        /// <summary>
        /// Update the project field definition cache by adding the specified project fields 
        /// to the cache.
        /// </summary>
        /// <param name="projectFieldDefinitions">The list of project field definitions to cache.</param>
        internal void UpdateProjectFieldDefinitionCache(IList<ProjectFieldDefinition> projectFieldDefinitions)
        {
            // Definitions are added through the shared opportunity cache from CacheFactory, so
            // later simple queries on any path can find them.
            ClientCacheProjectFieldDefinition<OpportunityFieldDefinition, ProjectFieldDefinitionSearchCriteria>
                clientCacheTaskFieldDefinition = CacheFactory.GetOpportunityFieldDefinitionCache();

            clientCacheTaskFieldDefinition.AddItemsToCache(ConvertToOpportunityFieldDefinition(projectFieldDefinitions));
        }

        /// <summary>
        /// This method will add an opportunity
        /// </summary>
        /// <param name="projectToAdd"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">
        ///     ErrorCode.InvalidInputId : if input identifier is not valid
        ///     ErrorCode.InvalidInputString :
        ///     if a required field is null, empty, or otherwise invalid
        ///     if a field does not conform to the specified length
        /// </exception>
        public DomainId AddOpportunity(Opportunity projectToAdd)
        {
            DomainId returnValue = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.AddOpportunity(Opportunity)",
            delegate
            {
                OpportunityBuilder projectBuilder = CreateOpportunityBuilder();

                // The builder turns the domain object into the RawProject that is sent to the
                // server. Validation errors listed above can come from the server call.
                RawProject transProject = projectBuilder.BuildProjectObject(projectToAdd);

                // The project is added under the Opportunities module, and the new id returned by
                // the server is passed back to the caller.
                returnValue = CurrentConnection.Projects.AddProject(transProject, InterActionConstants.ProjectModuleId.Opportunities);
            });

            return returnValue;
        }

        /// <summary>
        /// Adds a list of new opportunities to the database.
        /// </summary>
        /// <param name="OpportunitiesToAdd">The list of opportunities to add to the database.</param>
        /// <exception cref="ArgumentException">
        ///     ErrorCode.InvalidInputId : if input identifier is not valid
        ///     ErrorCode.InvalidInputString :
        ///     if a required field is null, empty, or otherwise invalid
        ///     if a field does not conform to the specified length
        /// </exception>
        /// <returns></returns>
        public List<DomainId> AddOpportunities(IList<Opportunity> OpportunitiesToAdd)
        {
            List<DomainId> returnValues = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.AddOpportunities(IList<Opportunity>)",
            delegate
            {
                OpportunityBuilder projectBuilder = CreateOpportunityBuilder();

                IList<RawProject> transProjects = new List<RawProject>();

                // All projects are built before the single AddProjects call. If one fails to
                // build, nothing is sent.
                foreach (Opportunity opportunity in OpportunitiesToAdd)
                {
                    RawProject transRawProject = projectBuilder.BuildProjectObject(opportunity);
                    transProjects.Add(transRawProject);
                }
                // The ids come back in a list from the project layer. Their order is whatever
                // AddProjects returns.
                returnValues = CurrentConnection.Projects.AddProjects(transProjects, InterActionConstants.ProjectModuleId.Opportunities);
            });
            return returnValues;
        }

        /// <summary>
        /// Used by DeleteOpportunities. A new builder is fetched for each item.
        /// </summary>
        private RawProject TranslateToProject(Opportunity projectToAdd)
        {
            OpportunityBuilder projectBuilder = CreateOpportunityBuilder();

            RawProject transProject = projectBuilder.BuildProjectObject(projectToAdd);
            return transProject;
        }

        /// <summary>
        /// This method will return the opportunity roles
        /// </summary>
        /// <param name="searchCriteria"></param>
        /// <returns></returns>
        public IList<ProjectRole> FindOpportunityRoles(ProjectRoleSearchCriteria searchCriteria)
        {
            IList<ProjectRole> projectRoles = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindOpportunityRoles(ProjectRoleSearchCriteria)",
            delegate
            {
                // Any ModuleId the caller set is silently replaced with Opportunities. Unlike
                // FindOpportunityTypes, this method throws no error for another module, and it
                // changes the caller's criteria.
                searchCriteria.ModuleId = InterActionConstants.ProjectModuleId.Opportunities;

                projectRoles = CurrentConnection.Projects.FindProjectRoles(searchCriteria);
            });

            return projectRoles;
        }

        /// <summary>
        /// Call this method when adding a Contact to your opportunity.
        /// <code><![CDATA[
        /// Contact contact = new Contact();
        /// // set up your Contact with the required fields.
        /// // Contact requires just FirstName, LastName, CompanyName and CompanyLocation
        /// contact.FirstName = "Joe";
        /// contact.LastName = "Smith";
        /// contact.CompanyName = "Example Company";
        /// contact.CompanyLocation.IsMainLocation = false;
        /// contact.CompanyLocation.LocationName = "Branch Office";    // Required
        /// 
        /// // Setup your opportunity
        /// Opportunity opportunity = oppMgr.GetOpportunity(new LongDomainId(1234));
        /// 
        /// // You can setup roles, but in this case we are only setting one member role.
        /// ProjectRole newRole = new ProjectRole();
        /// newRole.Id = new IntDomainId(21);
        /// newRole.Description = "Role Name";
        /// 
        /// string responsibility = "Sample";
        /// 
        /// <strong>oppMgr.AddContactToOpportunity(opportunity, contact, responsibility, newRole);</strong>
        /// ]]></code>
        /// </summary>
        /// <param name="opportunity">The opportunity to which you want to add the contact.</param>
        /// <param name="contactToAdd">The contact you want to add to the opportunity.</param>
        /// <param name="responsibility">The responsibility assigned to the member as they relate
        /// to the opportunity.</param>
        /// <param name="roles">The roles you want to assign to this member for this opportunity.</param>
        /// <exception cref="ArgumentException">Exception.Message will provide an explanation
        /// of why the contact could not be added.</exception>
        /// <exception cref="InvalidFieldException">
        /// ErrorCode.InvalidInputString :
        ///     if a required field is null, empty, or otherwise invalid
        ///     if a field does not conform to the specified length
        /// ErrorCode.InvalidInputId :
        /// if an id is provided and invalid
        /// </exception>
        /// <exception cref="InvalidStateException">
        /// ErrorCode.InvalidCompanyState :
        /// If the Contact returned has a state that is not acceptable for updating 
        /// Contacts at this time.  Possible states are:
        /// CompanyState.Canceled
        /// CompanyState.Deleted
        /// CompanyState.Duplicate
        /// CompanyState.Merged.</exception>
        public void AddContactToOpportunity(Opportunity opportunity, Contact contactToAdd, string responsibility,
            params ProjectRole[] roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.AddContactToOpportunity(Opportunity, Contact, string, params ProjectRole[])",
            delegate
            {
                // The opportunity is validated before its Id is read, so a bad argument fails here
                // rather than as a null dereference.
                ManagerArgumentValidator.ValidateArguments(opportunity);

                AddContactToOpportunity(opportunity.Id, contactToAdd, responsibility, roles);
            });
        }

        /// <summary>
        /// A null params array, as from passing null explicitly, becomes an empty role list. A
        /// non-null array is copied into a List.
        /// </summary>
        private void AddContactToOpportunity(DomainId opportunityId, Contact contactToAdd, string responsibility,
            params ProjectRole[] roles)
        {
            // The project layer always receives a non-null list of roles.
            List<ProjectRole> roleParam = roles == null ? new List<ProjectRole>() : new List<ProjectRole>(roles);

            CurrentConnection.Projects.AddContactToProject(opportunityId, contactToAdd, responsibility, roleParam);
        }

        /// <summary>
        /// Call this method when adding Contacts to your opportunity.
        /// </summary>
        /// <param name="opportunity">The opportunity to which you want to add the contacts.</param>
        /// <param name="contactsToAdd">The contacts you want to add to the opportunity.</param>
        /// <param name="responsibilities">The responsibilities assigned to the members as they relate
        /// to the opportunity.</param>
        /// <param name="roles">The roles you want to assign to the members for this opportunity.</param>
        /// <exception cref="ArgumentException">
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// ErrorCode.InvalidInputString : 
        /// If a required field is null, empty, or otherwise invalid.
        /// If a field does not conform to the specified length requirements.
        /// </exception>
        public void AddContactsToOpportunity(Opportunity opportunity, IList<Contact> contactsToAdd, IList<string> responsibilities,
            IList<IList<ProjectRole>> roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.AddContactsToOpportunity(Opportunity, IList<Contact>, IList<string>, IList<IList<ProjectRole>>)",
            delegate
            {
                // The opportunity is validated before its Id is used. The three lists are passed
                // through unchanged, with no check here that their lengths match.
                ManagerArgumentValidator.ValidateArguments(opportunity);
                CurrentConnection.Projects.AddContactsToProject(opportunity.Id, contactsToAdd, responsibilities, roles);
            });
        }

        /// <summary>
        /// Removes a contact from the project
        /// </summary>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// </exception>
        /// <param name="project">project from which to remove the contact</param>
        /// <param name="projectMemberToRemove">contact to remove from the project.</param>
        public void RemoveContactFromOpportunity(Opportunity project, Contact projectMemberToRemove)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.RemoveContactFromOpportunity(Opportunity, Contact)",
            delegate
            {
                // Only the project argument is validated here. The contact is passed through
                // unchecked.
                ManagerArgumentValidator.ValidateArguments(project);
                CurrentConnection.Projects.RemoveContactFromProject(project.Id, projectMemberToRemove);
            });
        }

        /// <summary>
        /// Removes a contact from the project.
        /// </summary>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// </exception>
        /// <param name="project">Project to remove the opportunity contact from.</param>
        /// <param name="projectMemberToRemove">Contact to remove from the project.</param>
        /// <param name="archive">Whether or not to archive the current project</param>
        public void RemoveContactFromOpportunity(Opportunity project, Contact projectMemberToRemove, bool archive)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.RemoveContactFromOpportunity(Opportunity, Contact, bool)",
            delegate
            {
                ManagerArgumentValidator.ValidateArguments(project);
                // The archive flag is forwarded as given. The two-argument overload calls the
                // project layer without it.
                CurrentConnection.Projects.RemoveContactFromProject(project.Id, projectMemberToRemove, archive);
            });
        }

        /// <summary>
        /// Updates the project member responsibility and role(s).
        /// At least one role must be provided to accomplish this update.
        /// </summary>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// </exception>
        /// <param name="projectMemberToUpdate">The project member (with all changes already
        /// made) that you want to update for this opportunity.</param>
        public void UpdateOpportunityMember(ProjectMember projectMemberToUpdate)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.UpdateOpportunityMember(ProjectMember)",
            delegate
            { CurrentConnection.Projects.UpdateProjectMember(projectMemberToUpdate); });
        }

        /// <summary>
        /// Adds a role to the opportunity member's roles
        /// </summary>
        /// <exception cref="ArgumentException"> 
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// </exception>
        /// <param name="projectMember">The opportunity member (adorned with the new role) for whom
        /// you want to add the role.</param>
        /// <param name="roleToAdd">The role you want to add for this opportunity member.</param>
        public void AddRoleToProjectMember(ProjectMember projectMember, ProjectRole roleToAdd)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.AddRoleToProjectMember(ProjectMember, ProjectRole)",
            delegate
            {
                CurrentConnection.Projects.AddRoleToProjectMember(projectMember, roleToAdd);
            });
        }

        /// <summary>
        /// Removes a role to the opportunity member's roles
        /// </summary>
        /// <param name="projectMember">The opportunity member (stripped of the new role) for whom
        /// you want to remove the role.</param>
        /// <param name="roleToRemove">The role you want to remove for this opportunity member.</param>
        /// <exception cref="ArgumentException">
        ///   ErrorCode.InputIdNotFoundInDatabase : 
        ///     if input Id is not found in database 
        ///   ErrorCode.InvalidInputId :
        ///     If input string identifier is not valid.
        ///   ErrorCode.MinimumMemberRoleRequired : 
        ///     If you attempt to remove the only role for a member.
        /// </exception>
        public void RemoveRoleFromProjectMember(ProjectMember projectMember, ProjectRole roleToRemove)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.RemoveRoleFromProjectMember(ProjectMember, ProjectRole)",
            delegate
            {
                // Removing a member's last role is expected to fail with
                // MinimumMemberRoleRequired, raised by the project layer.
                CurrentConnection.Projects.RemoveRoleFromProjectMember(projectMember, roleToRemove);
            });
        }

        /// <summary>
        /// The opportunity builder is used to help the manager work with domain objects.
        /// It is not inteded to be constructed by the user or any other class.  Use this
        /// method to construct a builder when it is needed.
        /// </summary>
        /// <returns>An OpportunityBuilder used for building out Domain objects from
        /// internal transport objects.</returns>
        private OpportunityBuilder CreateOpportunityBuilder()
        {
            // The builder comes from the connection's BuilderFactory, so every manager method uses
            // the builder tied to this connection.
            return CurrentConnection.BuilderFactory.GetOpportunityBuilder();
        }

        /// <summary>
        /// Method will update the Opportunity properties in the database.
        /// </summary>
        /// <param name="opportunity"></param>
        /// <exception cref="ArgumentException">
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// ErrorCode.InvalidInputString : 
        /// If a required field is null, empty, or otherwise invalid.
        /// If a field does not conform to the specified length requirements.
        /// </exception>
        public void UpdateOpportunity(Opportunity opportunity)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.UpdateOpportunity(Opportunity)",
            delegate
             {
                 OpportunityBuilder projectBuilder = CreateOpportunityBuilder();
                 // The whole domain object is converted, so the update sends every field the
                 // builder maps, not only the changed ones.
                 RawProject transProject = projectBuilder.BuildProjectObject(opportunity);
                 CurrentConnection.Projects.UpdateProject(transProject);
             });
        }

        /// <summary>
        /// Updates a list of opportunities in the database.
        /// </summary>
        /// <param name="opportunities">The list of opportunities to update.</param>
        /// <exception cref="ArgumentException">
        /// ErrorCode.InputIdNotFoundInDatabase : if input Id is not found in database 
        /// ErrorCode.InvalidInputId : if input string identifier is not valid
        /// ErrorCode.InvalidInputString : 
        /// If a required field is null, empty, or otherwise invalid.
        /// If a field does not conform to the specified length requirements.
        /// </exception>
        public void UpdateOpportunities(IList<Opportunity> opportunities)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.UpdateOpportunities(IList<Opportunity>)",
            delegate
             {
                 OpportunityBuilder projectBuilder = CreateOpportunityBuilder();
                 IList<RawProject> transProjects = new List<RawProject>();

                 // All projects are built before the single UpdateProjects call. If one fails to
                 // build, nothing is sent.
                 foreach (Opportunity opportunity in opportunities)
                 {
                     RawProject transRawProject = projectBuilder.BuildProjectObject(opportunity);
                     transProjects.Add(transRawProject);
                 }

                 CurrentConnection.Projects.UpdateProjects(transProjects);
             });
        }

        /// <summary>
        /// Get the forecast data on the matched opportunities based on the search criteria.
        /// </summary>
        /// <param name="searchCriteria">Use the forecast search criteria</param>
        /// <returns>Rolled-up forecast data</returns>
        public OpportunityForecast GetForecast(OpportunityForecastSearchCriteria searchCriteria)
        {
            OpportunityForecast opportunityForecast = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.GetForecast(OpportunityForecastSearchCriteria)",
            delegate
            { opportunityForecast = GetForecast(searchCriteria, new OpportunityForecastReturnOptions()); });

            return opportunityForecast;
        }

        /// <summary>
        /// Get the forecast data on the matched opportunities based on the search criteria.
        /// </summary>
        /// <param name="searchCriteria">Use the forecast search criteria</param>
        /// <param name="returnOptions">The return options that you need.</param>
        /// <returns>Rolled-up forecast data</returns>
        public OpportunityForecast GetForecast(OpportunityForecastSearchCriteria searchCriteria, OpportunityForecastReturnOptions returnOptions)
        {
            OpportunityForecast forecast = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.GetForecast(OpportunityForecastSearchCriteria, OpportunityForecastReturnOptions)",
            delegate
            {
                // Null return options fall back to defaults so that BuildReturnOptions can be
                // called.
                if (returnOptions == null)
                {
                    returnOptions = new OpportunityForecastReturnOptions();
                }

                RawProjectForecastSearchCriteria transCriteria =
                    searchCriteria.BuildTransportQueryFields();

                // The forecast is always computed within the Opportunities module. A null
                // searchCriteria throws when BuildTransportQueryFields is called.
                RawProjectForecast transForecast = CurrentConnection.Projects.FindProjectForecast(transCriteria, returnOptions.BuildReturnOptions(), InterActionConstants.ProjectModuleId.Opportunities);

                OpportunityForecastBuilder forecastBuilder = CurrentConnection.BuilderFactory.GetOpportunityForecastBuilder();
                // Translate the transport object to the domain object
                forecast = forecastBuilder.BuildForecast(transForecast);
            });

            return forecast;
        }

        /// <summary>
        /// Gets you the forecast criteria that was last set for the current user.
        /// </summary>
        /// <returns>The forecast search criteria</returns>
        public OpportunityForecastSearchCriteria FindMyForecastSearchCriteria()
        {
            // The criteria object is created before the measured call and filled in from the
            // server's stored values for the current user.
            var oppForecastSearchCriteria = new OpportunityForecastSearchCriteria();

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.FindMyForecastSearchCriteria()",
            delegate
            {
                RawProjectForecastSearchCriteria transCriteria = CurrentConnection.Projects.FindMyProjectForecastSearchCriteria();
                oppForecastSearchCriteria.BuildFromTransportObject(transCriteria);
            });

            return oppForecastSearchCriteria;
        }

        /// <summary>
        /// Saves the forecast search criteria for the current user.
        /// </summary>
        /// <param name="forecastSearchCriteria">The search criteria to save</param>
        public void SaveMyForecastSearchCriteria(
            OpportunityForecastSearchCriteria forecastSearchCriteria)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "OpportunityManager.SaveMyForecastSearchCriteria(OpportunityForecastSearchCriteria)",
            delegate
                                                     {
                                                         // A null criteria is rejected with MissingArgument
                                                         // before any transport fields are built.
                                                         if (null == forecastSearchCriteria)
                                                         {
                                                             throw new DotNetAPIException(ErrorCode.MissingArgument, ErrorCode.GetMeaning(ErrorCode.MissingArgument));
                                                         }
                                                         CurrentConnection.Projects.SaveMyProjectForecastSearchCriteria(forecastSearchCriteria.BuildTransportQueryFields());
            });
        }

        /// <summary>
        /// Each opportunity definition is added unchanged as its base type, so this works by
        /// upcasting and copies no objects. A null list throws.
        /// </summary>
        internal IList<ProjectFieldDefinition> ConvertToProjectFieldDefinition(IList<OpportunityFieldDefinition> listOfMatterFldDefn)
        {
            List<ProjectFieldDefinition> projectFieldDefinition = new List<ProjectFieldDefinition>();
            foreach (OpportunityFieldDefinition fieldDefn in listOfMatterFldDefn)
            {
                projectFieldDefinition.Add(fieldDefn);
            }
            return projectFieldDefinition;
        }


        /// <summary>
        /// The "as" cast puts a null entry in the list for any definition that is not an
        /// OpportunityFieldDefinition, so the count always matches the input.
        /// </summary>
        internal IList<OpportunityFieldDefinition> ConvertToOpportunityFieldDefinition(IList<ProjectFieldDefinition> listOfMatterFldDefn)
        {
            List<OpportunityFieldDefinition> opportunityFieldDefinition = new List<OpportunityFieldDefinition>();
            foreach (ProjectFieldDefinition fieldDefn in listOfMatterFldDefn)
            {
                opportunityFieldDefinition.Add(fieldDefn as OpportunityFieldDefinition);
            }
            return opportunityFieldDefinition;
        }

    }
}
