using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common.PerformanceMeasure;

using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    public partial class EngagementManager : AbstractProjectManager
    {
        internal EngagementManager(Connection connection)
            : base(connection)
        {
        }

        #region GetEngagement

        /// <summary>
        /// Method to get an engagement that has the specified ID.
        /// </summary>
        /// <param name="engagementId">ID of engagement to get.</param>
        /// <returns>Engagement with the specified ID.</returns>
        /// <exception cref="DotNetAPIException">Thrown when the specified project is not an engagement.</exception>
        public Engagement GetEngagement(DomainId engagementId)
        {
            Engagement engagement = null;

            // PerformanceMeasure takes a void delegate, so the result is passed out through this
            // captured local and returned after the timed block finishes.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, 
                "EngagementManager.GetEngagement(DomainId)", 
                delegate
                {
                    RawProject project = base.CurrentConnection.Projects.GetProject(engagementId);

                    // Check whether this project belongs to the engagement module,
                    // since we never want to get additional data from an encounter, matter, etc.
                    if (!IsValidModuleId(project,InterActionConstants.ProjectModuleId.Engagements))
                    {
                        // A project that exists but belongs to another module gets the same
                        // not-found error as an unknown id, so callers cannot tell the two cases
                        // apart.
                        throw new DotNetAPIException(
                            ErrorCode.InputIdNotFoundInDatabase,
                            ErrorCode.GetMeaning(ErrorCode.InputIdNotFoundInDatabase, "ProjectId", engagementId));
                    }          

                    // A new builder is requested from the connection on each call and is not
                    // cached on the manager.
                    engagement = this.CreateEngagementBuilder().BuildDomainObject<Engagement>(project);
                });

            return engagement;
        }
        #endregion GetEngagement

        #region FindEngagements


        /// <summary>
        /// Method to find the count of all engagements that match the given search criteria.
        /// </summary>
        /// <param name="criteria">Criteria used to find engagements.</param>
        /// <returns>Count of engagements that match the given criteria.</returns>
        public int FindEngagementsCount(EngagementSearchCriteria criteria)
        {
            int returnVal=0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "EngagementManager.FindEngagementsCount(EngagementSearchCriteria)", delegate
                                                                                                                                     {
                                                                                                                                         // The search is always limited to the Engagements
                                                                                                                                         // module, whatever the criteria hold. A null
                                                                                                                                         // criteria fails when BuildProjectSearchCriteria is
                                                                                                                                         // called on it.
                                                                                                                                         returnVal = base.CurrentConnection.Projects.FindProjectsCount(criteria.BuildProjectSearchCriteria(), InterActionConstants.ProjectModuleId.Engagements,null);
                                                                                                                                     });
            return returnVal;
        }

        /// <summary>
        /// Method to find all engagements that match the given search criteria.
        /// </summary>
        /// <param name="searchCriteria">Criteria used to find engagements.</param>
        /// <param name="returnOptions">Return options object which specifies what parent and child elements to retrieve.</param>
        /// <param name="pageContext">Context used for pagination.</param>
        /// <returns>List of engagements that match the given criteria.</returns>
        public IList<Engagement> FindEngagements(EngagementSearchCriteria searchCriteria, EngagementReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Engagement> engagements = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.FindEngagements(EngagementSearchCriteria, EngagementReturnOptions, PageContext)",
                delegate
                {
                    // Null return options are replaced by defaults. This only reassigns the
                    // captured parameter, so the caller's variable is not changed.
                    if (returnOptions == null)
                    {
                        returnOptions = new EngagementReturnOptions();
                    }

                    // The search expression is converted here, so it must not be null. Results are
                    // limited to the Engagements module, and paging is left to pageContext.
                    IList<RawProject> projectsRetrieved = this.CurrentConnection.Projects.FindProjects(searchCriteria.BuildProjectSearchCriteria(), returnOptions.BuildProjectReturnOptions(), InterActionConstants.ProjectModuleId.Engagements, pageContext);

                    engagements = this.BuildEngagementDomainObjects(projectsRetrieved);
                });

            return engagements;
            
        }
        /// <summary>
        /// Method to find all engagements that match the given search expression.
        /// </summary>
        /// <param name="searchCriteria">Search expression used to find engagements.</param>
        /// <param name="returnOptions">Return options object which specifies what parent and child elements to retrieve.</param>
        /// <param name="pageContext">Context used for pagination.</param>
        /// <returns>List of engagements that match the given expression.</returns>
        public IList<Engagement> FindEngagements(ISearchExpression searchCriteria, EngagementReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Engagement> engagements = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.FindEngagements(ISearchExpression, EngagementReturnOptions, PageContext)",
                delegate
                {
                    if (returnOptions == null)
                    {
                        returnOptions = new EngagementReturnOptions();
                    }

                    // The expression is passed as is, with no conversion. Results are still
                    // limited to the Engagements module.
                    IList<RawProject> projectsRetrieved = this.CurrentConnection.Projects.FindProjects(searchCriteria, returnOptions.BuildProjectReturnOptions(), InterActionConstants.ProjectModuleId.Engagements, pageContext);

                    engagements = this.BuildEngagementDomainObjects(projectsRetrieved);
                });

            return engagements;

        }

        /// <summary>
        /// One builder converts the whole batch, and the input order is kept. An empty result gives
        /// an empty list, which still goes through PrepareDomainObjects. A null input throws when
        /// the loop starts.
        /// </summary>
        private IList<Engagement> BuildEngagementDomainObjects(IList<RawProject> projectsRetrieved)
        {

            EngagementBuilder engagementBuilder = CreateEngagementBuilder();

            IList<Engagement> engagements = new List<Engagement>();
            foreach (RawProject project in projectsRetrieved)
            {
                engagements.Add(engagementBuilder.BuildDomainObject<Engagement>(project));
            }

            return this.PrepareDomainObjects(engagements);
        }

        /// <summary>
        /// Method to find all engagements that match the given search criteria.
        /// </summary>
        /// <param name="searchCriteria">Criteria used to find engagements.</param>
        /// <param name="pageContext">Context used for pagination.</param>
        /// <returns>List of engagements that match the given criteria.</returns>
        public IList<Engagement> FindEngagements(EngagementSearchCriteria searchCriteria, PageContext pageContext)
        {
            IList<Engagement> engagements = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.FindEngagements(EngagementSearchCriteria, PageContext)",
                delegate
                {
                    // The nested call is timed too, so this call counts under both its own name
                    // and the three-argument overload's name.
                    engagements = this.FindEngagements(searchCriteria, (EngagementReturnOptions)null, pageContext);
                });

            return engagements;
        }

        #endregion FindEngagements

        #region DeleteEngagement
        /// <summary>
        /// Method to delete an Engagement.
        /// </summary>
        /// <param name="projectId">The unique identifier of the engagement to be deleted</param>
        public void DeleteEngagement(DomainId projectId)
        {
            // Unlike GetEngagement, this does not check the project's module here; the id goes
            // straight to the project layer.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.DeleteEngagement(DomainId)",
                delegate { base.CurrentConnection.Projects.DeleteProject(projectId); });
        }
        /// <summary>
        /// Method to Delete an Engagement
        /// </summary>
        /// <param name="engagement">Engagement to delete</param>
        public void DeleteEngagement(Engagement engagement)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.DeleteEngagement(Engagement)",
                delegate { base.CurrentConnection.Projects.DeleteProject(engagement.Id); });

        }

        /// <summary>
        /// Method to delete a number of Engagements
        /// </summary>
        /// <param name="engagements">List of engagements to delete</param>
        public void DeleteEngagements(IList<Engagement> engagements)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.DeleteEngagements(IList<Engagement>)",
                delegate
                {
                    // Each engagement is fully built into a RawProject before anything is sent. If
                    // one build throws, no deletion request is made.
                    List<RawProject> projectList = new List<RawProject>();

                    foreach (Engagement engagement in engagements)
                    {
                        // TranslateToProject asks for a new builder for every item in the list.
                        projectList.Add(TranslateToProject(engagement));
                    }

                    base.CurrentConnection.Projects.DeleteProjects(projectList);
                });

        }
        #endregion DeleteEngagement

        #region FindEngagementMembers

        /// <summary>
        /// Find Engagement Members
        /// </summary>
        /// <param name="criteria">The project member search criteria</param>
        /// <param name="contactReturnOptions">The return options</param>
        /// <param name="pageContext">The page context</param>
        /// <returns>List of Project Members</returns>
        public IList<ProjectMember> FindEngagementMembers(ProjectMemberSearchCriteria criteria, ProjectMemberReturnOptions contactReturnOptions, PageContext pageContext)
        {
            IList<ProjectMember> projectMembers = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                    "EngagementManager.FindEngagementMembers(ProjectMemberSearchCriteria, ProjectMemberReturnOptions, PageContext)",
                    delegate
			        {
                        // The criteria and options go to the project layer unchanged. Nothing here
                        // restricts the search to engagements.
                        projectMembers = CurrentConnection.Projects.FindProjectMembers(criteria, contactReturnOptions, pageContext);
			        });
            return projectMembers;
        }
        /// <summary>
        /// Method to find Project Member Count
        /// </summary>
        /// <param name="criteria">The project members search criteria</param>
        /// <returns>Count of project members</returns>
        public int FindEngagementMembersCount(ProjectMemberSearchCriteria criteria)
        {
            int returnVal=0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                    "EngagementManager.FindEngagementMembersCount(ProjectMemberSearchCriteria)",
                    delegate
			        {
                        // The criteria go through unchanged and no module is forced. The result
                        // stays 0 only if the call does not assign it.
                        returnVal = CurrentConnection.Projects.FindProjectMembersCount(criteria);
			        });
            return returnVal;
        }
        #endregion FindEngagementMembers

        #region FindEngagementTypes
        /// <summary>
        /// Method to find Engagement Types
        /// </summary>
        /// <param name="criteria">Project Type Search Criteria; its Module Id is set to the Engagement module.</param>
        /// <param name="returnOptions">Return Options</param>
        /// <returns>Project Type objects</returns>
        /// <exception cref="System.ArgumentException">Thrown when the Module Id is set to a non Engagement module</exception>
        public IList<ProjectType> FindEngagementTypes(ProjectTypeSearchCriteria criteria, ProjectTypeReturnOptions returnOptions)
        {
            IList<ProjectType> projectTypes = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "EngagementManager.FindEngagementTypes(ProjectTypeSearchCriteria, ProjectTypeReturnOptions)", delegate
                                                                                                                                                              {
                                                                                                                                                                  // A ModuleId that is null or already Engagements is
                                                                                                                                                                  // accepted. Any other module throws before the
                                                                                                                                                                  // server is called.
                                                                                                                                                                  if (criteria.ModuleId != null && !criteria.ModuleId.Equals(InterActionConstants.ProjectModuleId.Engagements))
                                                                                                                                                                  {
                                                                                                                                                                      throw new System.ArgumentException("ProjectTypeSearchCriteria.ModuleId is set and should not be.  You should clear any object reference.");

                                                                                                                                                                  }
                                                                                                                                                                  // This sets ModuleId on the caller's criteria
                                                                                                                                                                  // object, so the caller sees the change after the
                                                                                                                                                                  // call returns.
                                                                                                                                                                  criteria.ModuleId = InterActionConstants.ProjectModuleId.Engagements;
                                                                                                                                                                  projectTypes = CurrentConnection.Projects.FindProjectTypes(criteria, returnOptions);
                                                                                                                                                              });
            return projectTypes;
        }
        #endregion FindEngagementTypes

        #region FindEngagementFieldDefinition

        /// <summary>
        /// Method to find Engagement Field definitions.
        /// </summary>
        /// <param name="projectFieldDefinitionSearchCriteria">The Project Field definition search criteria</param>
        /// <returns>List of Project and Child Project Field Definitions</returns>
        public IList<ProjectFieldDefinition> FindEngagementFieldDefinitions(ProjectFieldDefinitionSearchCriteria projectFieldDefinitionSearchCriteria)
        {
            IList<ProjectFieldDefinition> retProjectFieldDefinitions = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "EngagementManager.FindEngagementFieldDefinitions(ProjectFieldDefinitionSearchCriteria)", delegate
                                                                                                                                                              {
                                                                                                                                                                  // A null criteria is replaced by a new one, which
                                                                                                                                                                  // means every engagement field definition is
                                                                                                                                                                  // requested.
                                                                                                                                                                  if (projectFieldDefinitionSearchCriteria == null)
                                                                                                                                                                  {
                                                                                                                                                                      projectFieldDefinitionSearchCriteria = new ProjectFieldDefinitionSearchCriteria();
                                                                                                                                                                  }
                                                                                                                                                                  // A missing TypeId defaults to the Engagements
                                                                                                                                                                  // module id. This also changes a criteria object
                                                                                                                                                                  // passed in by the caller.
                                                                                                                                                                  if (projectFieldDefinitionSearchCriteria.TypeId == null)
                                                                                                                                                                  {
                                                                                                                                                                      projectFieldDefinitionSearchCriteria.TypeId = InterActionConstants.ProjectModuleId.Engagements;
                                                                                                                                                                  }

                                                                                                                                                                  // We can only perform a simple query on unfiltered results or results that only filter on type.
                                                                                                                                                                  // Hence we either return the entire cache (performance as good as server) or words that have specified the fieldname or fieldaccess. All less important queries will go the server route which pays
                                                                                                                                                                  // a tiny perf penalty.
                                                                                                                                                                  IList<EngagementFieldDefinition> foundEngagementFieldDefinitions = null;
                                                                                                                                                                  // The cache comes from CacheFactory rather than this
                                                                                                                                                                  // instance, so it can be shared beyond this manager.
                                                                                                                                                                  ClientCacheProjectFieldDefinition<EngagementFieldDefinition, ProjectFieldDefinitionSearchCriteria> engagementFieldDefinitionCache = CacheFactory.GetEngagementsFieldDefinitionCache();
                                                                                                                                                                  if (projectFieldDefinitionSearchCriteria.IsSimpleQuery())
                                                                                                                                                                  {
                                                                                                                                                                      // FindEngagementFieldDefinitionsServer is passed as
                                                                                                                                                                      // a fallback, so the cache can call the server
                                                                                                                                                                      // itself if it needs to.
                                                                                                                                                                      foundEngagementFieldDefinitions = engagementFieldDefinitionCache.FindDomainObjects(projectFieldDefinitionSearchCriteria, base.CurrentConnection, FindEngagementFieldDefinitionsServer);
                                                                                                                                                                      // A null or empty cache result is treated as a miss,
                                                                                                                                                                      // not as "no definitions", so the next step reloads
                                                                                                                                                                      // from the server.
                                                                                                                                                                      if (foundEngagementFieldDefinitions != null && foundEngagementFieldDefinitions.Count > 0)
                                                                                                                                                                      {
                                                                                                                                                                          retProjectFieldDefinitions = ConvertToProjectFieldDefinition(foundEngagementFieldDefinitions);
                                                                                                                                                                      }
                                                                                                                                                                      else
                                                                                                                                                                      {
                                                                                                                                                                          // On a miss, every engagement definition is loaded
                                                                                                                                                                          // with TypeId-only criteria. The cache is filled and
                                                                                                                                                                          // the original query is tried again against it.
                                                                                                                                                                          foundEngagementFieldDefinitions = this.FindEngagementFieldDefinitionsServer(new ProjectFieldDefinitionSearchCriteria()
                                                                                                                                                                          {
                                                                                                                                                                              TypeId = InterActionConstants.ProjectModuleId.Engagements
                                                                                                                                                                          });
                                                                                                                                                                          engagementFieldDefinitionCache.AddItemsToCache(foundEngagementFieldDefinitions);
                                                                                                                                                                          foundEngagementFieldDefinitions = engagementFieldDefinitionCache.FindDomainObjects(projectFieldDefinitionSearchCriteria, base.CurrentConnection, FindEngagementFieldDefinitionsServer);
                                                                                                                                                                          if (foundEngagementFieldDefinitions != null && foundEngagementFieldDefinitions.Count > 0)
                                                                                                                                                                          {
                                                                                                                                                                              retProjectFieldDefinitions = ConvertToProjectFieldDefinition(foundEngagementFieldDefinitions);
                                                                                                                                                                          }
                                                                                                                                                                          else
                                                                                                                                                                          {
                                                                                                                                                                              // Setting this to null sends the query down the
                                                                                                                                                                              // direct server route below, even though the cache
                                                                                                                                                                              // was just refilled.
                                                                                                                                                                              foundEngagementFieldDefinitions = null;
                                                                                                                                                                          }
                                                                                                                                                                      }
                                                                                                                                                                  }
                                                                                                                                                                  // Reached for queries that are not simple and for
                                                                                                                                                                  // simple queries whose cache lookup still came back
                                                                                                                                                                  // empty. Either way, the server is asked with the
                                                                                                                                                                  // caller's own criteria.
                                                                                                                                                                  if (null == foundEngagementFieldDefinitions)
                                                                                                                                                                  {
                                                                                                                                                                      foundEngagementFieldDefinitions = this.FindEngagementFieldDefinitionsServer(projectFieldDefinitionSearchCriteria);
                                                                                                                                                                      // Server results are added to the cache even when
                                                                                                                                                                      // the query was filtered, so the cache can hold a
                                                                                                                                                                      // partial set.
                                                                                                                                                                      engagementFieldDefinitionCache.AddItemsToCache(foundEngagementFieldDefinitions);
                                                                                                                                                                      // The list returned here may be empty. It is never
                                                                                                                                                                      // null, unlike the simple-query path, which leaves
                                                                                                                                                                      // the return value null only if an exception skips
                                                                                                                                                                      // it.
                                                                                                                                                                      retProjectFieldDefinitions = ConvertToProjectFieldDefinition(foundEngagementFieldDefinitions);
                                                                                                                                                                  }
                                                                                                                                                              });
            return retProjectFieldDefinitions;
        }

        internal IList<EngagementFieldDefinition> FindEngagementFieldDefinitionsServer(ProjectFieldDefinitionSearchCriteria searchCriteria)
        {
            // Always scoped to the Engagements module. Items that are not
            // EngagementFieldDefinition come back as null entries after conversion.
            IList<ProjectFieldDefinition> projectFieldDefs = CurrentConnection.Projects.FindProjectFieldDefinitionsServer_Call(searchCriteria, InterActionConstants.ProjectModuleId.Engagements);
            return ConvertToEngagementFieldDefinitions(projectFieldDefs);
        }
        /// <summary>
        /// Lets other code push already-fetched definitions into the shared engagement cache. Null
        /// entries from the conversion go in as they are.
        /// </summary>
        internal void UpdateProjectFieldDefinitionCache(IList<ProjectFieldDefinition> projectFieldDefinitions)
        {
            ClientCacheProjectFieldDefinition<EngagementFieldDefinition, ProjectFieldDefinitionSearchCriteria> engagementFieldDefinitionCache = CacheFactory.GetEngagementsFieldDefinitionCache();
            engagementFieldDefinitionCache.AddItemsToCache(ConvertToEngagementFieldDefinitions(projectFieldDefinitions));
        }
        #endregion FindEngagementFieldDefinition

        #region AddEngagement(s)
        /// <summary>
        /// Method to Add an engagement to the database
        /// </summary>
        /// <param name="projectToAdd">The Project to add to the database</param>
        /// <returns>The unique id of the engagement</returns>
        public DomainId AddEngagement(Engagement projectToAdd)
        {
            DomainId id = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.AddEngagement(Engagement)",
                delegate {
                            EngagementBuilder engagementBuilder = this.CreateEngagementBuilder();
                            // The builder turns the domain object into the raw form that the
                            // project layer expects.
                            RawProject project = engagementBuilder.BuildProjectObject(projectToAdd);
                            // The add is always filed under the Engagements module, whatever the
                            // object holds.
                            id = CurrentConnection.Projects.AddProject(project,InterActionConstants.ProjectModuleId.Engagements);
                });

            return id;
        }

        /// <summary>
        /// Method to Add multiple engagements to the datatbase
        /// </summary>
        /// <param name="EngagementsToAdd">List of engagements to add to the database</param>
        /// <returns>List of DomainIds for the projects added</returns>
        public List<DomainId> AddEngagements(IList<Engagement> EngagementsToAdd)
        {
            List<DomainId> domainIds = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.AddEngagements(IList<Engagement>)",
                delegate
                {
                    EngagementBuilder engagementBuilder = this.CreateEngagementBuilder();

                    IList<RawProject> listOfEngagementsToAdd = new List<RawProject>();

                    // One builder converts every item before the single batch call. If one
                    // conversion fails, nothing is added.
                    foreach (Engagement project in EngagementsToAdd)
                    {
                        RawProject projectToAdd = engagementBuilder.BuildProjectObject(project);
                        listOfEngagementsToAdd.Add(projectToAdd);
                    }

                    // The whole list goes to the project layer in one call, under the Engagements
                    // module.
                    domainIds = CurrentConnection.Projects.AddProjects(listOfEngagementsToAdd, InterActionConstants.ProjectModuleId.Engagements);
                }
            );

            return domainIds;
        }

        private RawProject TranslateToProject(Engagement projectToAdd)
        {
            // A new builder is fetched on every call, so batch callers pay that cost once per
            // item.
            EngagementBuilder engagementBuilder = this.CreateEngagementBuilder();

            RawProject projectToReturn = engagementBuilder.BuildProjectObject(projectToAdd);

            return projectToReturn;
        }

        #endregion AddEngagement(s)

        #region FindEngagementRoles
        /// <summary>
        /// Method to find Engagement roles.
        /// </summary>
        /// <param name="searchCriteria">The Project Role search criteria.</param>
        /// <returns>The list of Engagement Roles</returns>
        public IList<ProjectRole> FindEngagementRoles(ProjectRoleSearchCriteria searchCriteria)
        {
            IList<ProjectRole> projectRoles = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "EngagementManager.FindEngagementRoles(ProjectRoleSearchCriteria)", delegate
                                                                                                                                           {
                                                                                                                                               // ModuleId is overwritten without any check, unlike
                                                                                                                                               // FindEngagementTypes. It mutates the caller's
                                                                                                                                               // criteria, and a null criteria throws here.
                                                                                                                                               searchCriteria.ModuleId = InterActionConstants.ProjectModuleId.Engagements;
                                                                                                                                               projectRoles = CurrentConnection.Projects.FindProjectRoles(searchCriteria);
                                                                                                                                           });
            return projectRoles;
        }
        #endregion FindEngagementRoles

        #region EngagementMembers(s)
        /// <summary>
        /// Method to AddContactToEngagement to an Engagement database
        /// </summary>
        /// <param name="project">The engagement to add the contact to</param>
        /// <param name="contactToAdd">The contact to add</param>
        /// <param name="responsibility">the responsibility for the contact</param>
        /// <param name="roles">one or more Roles that can be used in this project for the role assigned to the ProjectMember.</param>
        public void AddContactToEngagement(Engagement project, Contact contactToAdd, string responsibility, params ProjectRole[] roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.AddContactToEngagement(Engagement, Contact, string, params ProjectRole[])",
                delegate
                {
                    // Validates the engagement before project.Id is read, so a bad argument is
                    // reported by the validator rather than as a null dereference.
                    ManagerArgumentValidator.ValidateArguments(project);
                    AddContactToEngagement(project.Id, contactToAdd, responsibility, roles);
                });
        }
        /// <summary>
        /// Method to AddContactToEngagement to an Engagement database
        /// </summary>
        /// <param name="projectId">The unique identifier of the engagement</param>
        /// <param name="contactToAdd">The contact to add</param>
        /// <param name="responsibility">the responsibility for the contact</param>
        /// <param name="roles">one or more Roles that can be used in this project for the role assigned to the ProjectMember.</param>
        private void AddContactToEngagement(DomainId projectId, Contact contactToAdd, string responsibility, params ProjectRole[] roles)
        {
            // An explicit null roles array becomes an empty list. Otherwise the roles are copied
            // into a new list, so later changes to the caller's array are not seen.
            List<ProjectRole> wsRoles = roles == null ? new List<ProjectRole>() : new List<ProjectRole>(roles);

            CurrentConnection.Projects.AddContactToProject(projectId, contactToAdd, responsibility, wsRoles);
        }

        /// <summary>
        /// Add Contacts to Engagement
        /// </summary>
        /// <param name="engagement">Engagement to add contacts to.</param>
        /// <param name="contactsToAdd">List of Contacts to add</param>
        /// <param name="responsibilities">List of Responsibilities, one of each Contact.</param>
        /// <param name="roles">Roles to assign to Contacts.  First collection item will be used for first Contact, etc..</param>
        public void AddContactsToEngagement(Engagement engagement, IList<Contact> contactsToAdd, IList<string> responsibilities, IList<IList<ProjectRole>> roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.AddContactsToEngagement(Engagement, IList<Contact>, IList<string>, IList<IList<ProjectRole>>)",
                delegate
                {
                    // Validates the engagement before its Id is read.
                    ManagerArgumentValidator.ValidateArguments(engagement);

                    // The contacts, responsibilities and role lists are matched by position. Their
                    // lengths are not checked here.
                    CurrentConnection.Projects.AddContactsToProject(engagement.Id, contactsToAdd, responsibilities, roles);
                });
        }

        /// <summary>
        /// Method to remove contacts from an Engagement database
        /// </summary>
        /// <param name="engagement">the engagement to get the contact from</param>
        /// <param name="projectMemberToRemove">the contact we want to remove</param>
        public void RemoveContactFromEngagement(Engagement engagement, Contact projectMemberToRemove)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.RemoveContactFromEngagement(Engagement, Contact)",
                delegate
                {
                    // Validates the engagement before its Id is read. The contact is passed
                    // through unchecked.
                    ManagerArgumentValidator.ValidateArguments(engagement);

                    CurrentConnection.Projects.RemoveContactFromProject(engagement.Id,projectMemberToRemove);
                });
        }
        /// <summary>
        /// Method to remove contacts from an Engagement database
        /// </summary>
        /// <param name="engagement">the engagement to get the contact from</param>
        /// <param name="projectMemberToRemove">the contact we want to remove</param>
        /// <param name="archive">Whether to archive or delete the project member</param>
        public void RemoveContactFromEngagement(Engagement engagement, Contact projectMemberToRemove, bool archive)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.RemoveContactFromEngagement(Engagement, Contact, bool)",
                delegate
                {
                    // Same validation as the two-argument overload. The archive flag is passed
                    // straight to the project layer.
                    ManagerArgumentValidator.ValidateArguments(engagement);

                    CurrentConnection.Projects.RemoveContactFromProject(engagement.Id, projectMemberToRemove, archive);
                });
        }
        /// <summary>
        /// Method to update a member in the Engagement Database
        /// </summary>
        /// <param name="projectMemberToUpdate">project member to update (with relevant updates)</param>
        public void UpdateEngagementMember(ProjectMember projectMemberToUpdate)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.UpdateEngagementMember(ProjectMember)",
                delegate
                {
                    // The member is passed through unchanged, with no engagement-specific check.
                    CurrentConnection.Projects.UpdateProjectMember(projectMemberToUpdate);
                });
        }
        /// <summary>
        /// Method to add a team member role to an engagement in the database
        /// </summary>
        /// <param name="projectMember">project member to add role to</param>
        /// <param name="roleToAdd">The role to add to the project member</param>
        public void AddRoleToProjectMember(ProjectMember projectMember, ProjectRole roleToAdd)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.AddRoleToProjectMember(ProjectMember, ProjectRole)",
                delegate
                {
                    // The member and role are passed through with no module check.
                    CurrentConnection.Projects.AddRoleToProjectMember(projectMember, roleToAdd);
                });
        }
        /// <summary>
        /// Method to remove a team member role to an engagement in the database. The Project Member must have two
        /// roles in order for one to be removed.  The Project Member cannot have 0 roles.
        /// </summary>
        /// <param name="projectMember">project member to add role to</param>
        /// <param name="roleToRemove">The role to remove from the project member</param>
        public void RemoveRoleFromProjectMember(ProjectMember projectMember, ProjectRole roleToRemove)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.RemoveRoleFromProjectMember(ProjectMember, ProjectRole)",
                delegate
                {
                    CurrentConnection.Projects.RemoveRoleFromProjectMember(projectMember, roleToRemove);
                });
        }

        #endregion EngagementMembers(s)

        #region CreateEngagementBuilder
        // Added helper method to create the engagement builder.
        private EngagementBuilder CreateEngagementBuilder()
        {
            // Every builder comes from the connection's factory, so it follows that connection's
            // configuration.
            return CurrentConnection.BuilderFactory.GetEngagementBuilder();
        }
        #endregion CreateEngagementBuilder

        #region Update Engagement(s)
        /// <summary>
        /// Method to update an engagement
        /// </summary>
        /// <param name="engagement">Engagement to update</param>
        public void UpdateEngagement(Engagement engagement)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.UpdateEngagement(Engagement)",
                delegate
                {
                    EngagementBuilder engagementBuilder = this.CreateEngagementBuilder();

                    // The whole engagement is rebuilt into raw form and sent, not only the fields
                    // that changed.
                    RawProject wsEngagement = engagementBuilder.BuildProjectObject(engagement);

                    CurrentConnection.Projects.UpdateProject(wsEngagement);
                });
        }
        /// <summary>
        /// Method to update Engagements
        /// </summary>
        /// <param name="engagements">List of engagements to update</param>
        public void UpdateEngagements(IList<Engagement> engagements)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager,
                "EngagementManager.UpdateEngagements(IList<Engagement>)",
                delegate
                {
                    // One builder converts the whole batch before the single update call. If one
                    // conversion fails, nothing is updated.
                    EngagementBuilder engagementBuilder = this.CreateEngagementBuilder();

                    IList<RawProject> listOfEngagementsToUpdate = new List<RawProject>();

                    foreach(Engagement project in engagements)
                    {
                        RawProject engagementToUpdate = engagementBuilder.BuildProjectObject(project);
                        listOfEngagementsToUpdate.Add(engagementToUpdate);
                    }

                    CurrentConnection.Projects.UpdateProjects(listOfEngagementsToUpdate);
                });
        }
        #endregion Update Engagement(s)
    }
}
