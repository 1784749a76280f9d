using System.Collections.Generic;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using Interface.Foundation.Common.PerformanceMeasure.Attribute;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using System;
using System.Collections;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    [PerformanceMeasured.None]
    public class MatterManager : Manager.AbstractProjectManager
    {
        /// <summary>
        /// Used only internally, use GetManager in a Connection.
        /// </summary>
        /// <param name="connection"></param>
        internal MatterManager(Connection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Retrieves a Matter based on its database Id
        /// </summary>
        /// <param name="matterId">The id of the Project to be retrieved</param>
        /// <returns>Matter returns the matter with the specified Id</returns>
        [PerformanceMeasured.None]
        public Matter GetMatter(DomainId matterId)
        {
            // Results are assigned inside the timed delegate and read after ExecuteAndAggregate
            // returns. The variable must be declared outside the delegate for the value to escape.
            Matter matterRetrieved = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.GetMatter(DomainId)",
            delegate
            {
                RawProject retrievedProject = CurrentConnection.Projects.GetProject(matterId);

                // GetProject can return a project from any module. One that is not a matter is
                // reported as an unknown id, the same as an id that does not exist, so callers
                // cannot tell the two cases apart.
                if (!IsValidModuleId(retrievedProject, InterActionConstants.ProjectModuleId.Matters))
                {
                    throw new DotNetAPIException(ErrorCode.InputIdNotFoundInDatabase,
                                                 ErrorCode.GetMeaning(ErrorCode.InputIdNotFoundInDatabase,
                                                                      "ProjectId",
                                                                      matterId));
                }

                // A builder is created for each call because it comes from the connection's
                // factory. It is not held by the manager.
                matterRetrieved = CreateMatterBuilder().BuildDomainObject<Matter>(retrievedProject);
            });

            return matterRetrieved;
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Finds the number of Matter's based upon the Search criteria specified.
        /// Note Matter's that are logically deleted are ignored from this search.
        /// Use this method instead of calling FindMatters to determine the size of the resultset first before 
        /// calling FindMatters.  There is no point in calling FindMatters if the expected 
        /// size of the result is large since it could greatly effect performance.
        /// </summary>
        /// <param name="criteria">Search criteria to find Matter's</param>
        /// <returns>the number of Matter's based upon the search criteria specified</returns>
        [PerformanceMeasured.None]
        public int FindMattersCount(MatterSearchCriteria criteria)
        {
            int returnVal = 0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.FindMattersCount(MatterSearchCriteria)",
            delegate
            {
                // Counting always uses a fresh standard-paging context. The caller gives no page
                // context, and the count covers every page.
                returnVal = CurrentConnection.Projects.FindProjectsCount(criteria.BuildProjectSearchCriteria(), InterActionConstants.ProjectModuleId.Matters, new PageContext(PagingMode.StandardPaging));
            });
            return returnVal;
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Finds Matter's based upon the Search criteria and limits the number of records based on the page context.
        /// </summary>
        /// <param name="searchCriteria">Search criteria used to find the Matter's</param>
        /// <param name="returnOptions">Controls which Matter's properties are returned.</param>
        /// <param name="pageContext">Controls which window/page of data is returned.</param>
        /// <returns>List of Matter's based upon the search criteria and page context specified.  Returns 
        /// an empty if no Matter's can be found.</returns>
        [PerformanceMeasured.None]
        public IList<Matter> FindMatters(MatterSearchCriteria searchCriteria, MatterReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Matter> mattersRetrieved = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.FindMatters(MatterSearchCriteria, MatterReturnOptions, PageContext)",
            delegate
            {
                // A null returnOptions falls back to the default MatterReturnOptions. The
                // parameter is reassigned inside the delegate, so the caller's reference is
                // untouched.
                if (returnOptions == null)
                {
                    returnOptions = new MatterReturnOptions();
                }

                // The module id restricts the server search to matters. A null searchCriteria
                // throws here, because BuildProjectSearchCriteria is called on it.
                IList<RawProject> retrievedProjects = CurrentConnection.Projects.FindProjects(searchCriteria.BuildProjectSearchCriteria(), returnOptions.BuildProjectReturnOptions(), InterActionConstants.ProjectModuleId.Matters, pageContext);
                mattersRetrieved = BuildMatterDomainObjects(retrievedProjects);
            });
            return mattersRetrieved;
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Finds Matter's based upon the Search criteria and limits the number of records based on the page context.
        /// </summary>
        /// <param name="searchCriteria">Search criteria used to find the Matter's</param>
        /// <param name="returnOptions">Controls which Matter's properties are returned.</param>
        /// <param name="pageContext">Controls which window/page of data is returned.</param>
        /// <returns>List of Matter's based upon the search criteria and page context specified.  Returns 
        /// an empty if no Matter's can be found.</returns>
        /// <remarks>Only Matters are returned, any other entity types will be ignored.</remarks>
        [PerformanceMeasured.None]
        public IList<Matter> FindMatters(ISearchExpression searchCriteria, MatterReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Matter> mattersRetrieved = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.FindMatters(ISearchExpression, MatterReturnOptions, PageContext)",
            delegate
            {
                if (returnOptions == null)
                {
                    returnOptions = new MatterReturnOptions();
                }

                // The expression is passed through unchanged. Only the module id argument limits
                // results to matters, so other entity types in the expression are ignored.
                IList<RawProject> retrievedProjects = CurrentConnection.Projects.FindProjects(searchCriteria, returnOptions.BuildProjectReturnOptions(), InterActionConstants.ProjectModuleId.Matters, pageContext);
                mattersRetrieved = BuildMatterDomainObjects(retrievedProjects);
            });
            return mattersRetrieved;
        }

        /// <summary>
        /// Each raw project is turned into a Matter with one shared builder. An empty input gives
        /// an empty list before PrepareDomainObjects runs. A null input throws.
        /// </summary>
        private IList<Matter> BuildMatterDomainObjects(IList<RawProject> projectsRetrieved)
        {
            MatterBuilder matterBuilder = CreateMatterBuilder();

            var matters = new List<Matter>();

            foreach (var project in projectsRetrieved)
            {
                matters.Add(matterBuilder.BuildDomainObject<Matter>(project));
            }

            return PrepareDomainObjects(matters);
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Finds Matters based upon the Search criteria and limits the number of records based on the page context.
        /// </summary>
        /// <param name="searchCriteria">Search criteria used to find the Matters</param>
        /// <param name="pageContext">Controls which window/page of data is returned.</param>
        /// <returns>List of Matters based upon the search criteria and page context specified.  Returns 
        /// an empty if no Matters can be found.  Note cursor behavior cannot be guaranteed 
        /// since there could have been records created/deleted between the retrieval of individual pages.  It 
        /// is recommended that clients be able to handle this situation.
        /// This method will return the fields defined by a default MatterReturnOptions object.
        /// If you wish to specify a different set of return fields, call the FindMatters with both criteria and options.
        /// </returns>
        [PerformanceMeasured.None]
        public IList<Matter> FindMatters(MatterSearchCriteria searchCriteria, PageContext pageContext)
        {
            IList<Matter> mattersRetrieved = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.FindMatters(MatterSearchCriteria, PageContext)",
            delegate
            {
                // Passing null options selects the default MatterReturnOptions in the overload
                // above. That overload is also timed, so this call is recorded under both names.
                mattersRetrieved = FindMatters(searchCriteria, null, pageContext);
            });
            return mattersRetrieved;
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Deletes the Matter from InterAction
        /// </summary>
        /// <param name="projectId">The database id of the project to be deleted</param>
        [PerformanceMeasured.None]
        public void DeleteMatter(DomainId projectId)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.DeleteMatter(DomainId)",
            delegate
            {
                CurrentConnection.Projects.DeleteProject(projectId);
            });
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Deletes the Matter from InterAction
        /// </summary>
        /// <param name="matter">The Matter object to delete.</param>
        [PerformanceMeasured.None]
        public void DeleteMatter(Matter matter)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.DeleteMatter(Matter)",
            delegate
            {
                // Only the Id is read. A null matter throws before any server call is made.
                CurrentConnection.Projects.DeleteProject(matter.Id);
            });
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Deletes the selected matters in the list of matters from InterAction
        /// </summary>
        /// <param name="matters">The list of matters to be deleted</param>
        [PerformanceMeasured.None]
        public void DeleteMatters(IList<Matter> matters)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.DeleteMatters(IList<Matter>)",
            delegate
            {
                // Every matter is rebuilt into a raw project before the single batched delete. A
                // failure while building any one of them means nothing is sent. An empty list
                // sends an empty batch.
                var projects = new List<RawProject>();
                foreach (Matter matter in matters)
                {
                    projects.Add(TranslateToProject(matter));
                }
                CurrentConnection.Projects.DeleteProjects(projects);
            });
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="criteria">search criteria to find project members</param>
        /// <param name="pageContext">Controls which window/page of data is returned.</param>
        /// <param name="contactReturnOptions">options to specify the properties of the project members that should be returned</param>
        /// <returns>project members which match the search criteria</returns>
        [PerformanceMeasured.None]
        public IList<ProjectMember> FindMatterMembers(ProjectMemberSearchCriteria criteria, ProjectMemberReturnOptions contactReturnOptions, PageContext pageContext)
        {
            IList<ProjectMember> projectMembers = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.FindMatterMembers(ProjectMemberSearchCriteria, ProjectMemberReturnOptions, PageContext)",
            delegate
            {
                    // The criteria, options and page context go to the server unchanged. Nothing
                    // here restricts the members to matters.
                    projectMembers = CurrentConnection.Projects.FindProjectMembers(criteria, contactReturnOptions, pageContext);
            });
            return projectMembers;
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Need to specify the ModuleId, at the least.
        /// </summary>
        /// <param name="criteria">search criteria to find project members</param>
        /// <returns>the number of project members which match the search criteria</returns>
        [PerformanceMeasured.None]
        public int FindMatterMembersCount(ProjectMemberSearchCriteria criteria)
        {
            int retVal = 0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.FindMatterMembersCount(ProjectMemberSearchCriteria)",
            delegate
            { 
            // The criteria is passed unchanged, so the caller must set the ModuleId. Nothing here
            // fills it in.
            retVal = CurrentConnection.Projects.FindProjectMembersCount(criteria); 
            });
            return retVal;
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="criteria">the criteria which is used to find the matter types.  The criteria should supply a value for ModuleId
        /// or leave it blank.  If the value is not supplied or left blank, it will be supplied as InterActionConstants.ProjectModuleId.Matters</param>
        /// <param name="returnOptions">the options within which the return properties will be returned in.</param>
        /// <returns>list of matter types</returns>
        /// <exception cref="ArgumentException">if the criteria's ModuleId is set and it's not equal to InterActionConstants.ProjectModuleId.Matters</exception>
        [PerformanceMeasured.None]
        public IList<ProjectType> FindMatterTypes(ProjectTypeSearchCriteria criteria, ProjectTypeReturnOptions returnOptions)
        {
            IList<ProjectType> projectTypes = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.FindMatterTypes(ProjectTypeSearchCriteria, ProjectTypeReturnOptions)",
            delegate
            {
                // A ModuleId other than Matters is rejected rather than silently overwritten. A
                // null ModuleId, or one already equal to Matters, passes the check.
                if (criteria.ModuleId != null && !criteria.ModuleId.Equals(InterActionConstants.ProjectModuleId.Matters))
                {
                    throw new ArgumentException("ProjectTypeSearchCriteria.ModuleId is set and should not be.  You should clear any object reference.");
                }
                else
                {
                    // This writes into the caller's criteria object, so after the call its
                    // ModuleId is always Matters.
                    criteria.ModuleId = ZalsaRen.InterAction.API.Common.InterActionConstants.ProjectModuleId.Matters;

                    projectTypes = CurrentConnection.Projects.FindProjectTypes(criteria, returnOptions);
                }
            });
            return projectTypes;
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="projectFieldDefinitionSearchCriteria">criteria used to find the matter field definitions</param>
        /// <returns>the matter field definitions which match the criteria</returns>
        [PerformanceMeasured.None]
        public IList<ProjectFieldDefinition> FindMatterFieldDefinitions(ProjectFieldDefinitionSearchCriteria projectFieldDefinitionSearchCriteria)
        {
            IList<ProjectFieldDefinition> retProjectFieldDefintions = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.FindMatterFieldDefinitions(ProjectFieldDefinitionSearchCriteria)",
            delegate
            {
                // A null criteria becomes an empty criteria object, so a call with no arguments
                // asks for all matter field definitions.
                if (projectFieldDefinitionSearchCriteria == null)
                {
                    projectFieldDefinitionSearchCriteria = new ProjectFieldDefinitionSearchCriteria();
                }

                // The type is set only when the caller left it null. A TypeId the caller set is
                // kept, so the query can name another type.
                if (projectFieldDefinitionSearchCriteria.TypeId == null)
                {
                    projectFieldDefinitionSearchCriteria.TypeId = InterActionConstants.ProjectModuleId.Matters;
                }

                IList<MatterFieldDefinition> listOfMatterFldDefns = null;
                ClientCacheProjectFieldDefinition<MatterFieldDefinition,
                                                  ProjectFieldDefinitionSearchCriteria>
                    projectFieldDefinitionCache = CacheFactory.GetMatterFieldDefinitionCache();
                // Simple queries are answered from the local field definition cache. A non-simple
                // query skips this whole block and always goes to the server below.
                if (projectFieldDefinitionSearchCriteria.IsSimpleQuery())
                {

                    // The cache is given the server method so it can fetch on its own. An empty or
                    // null result still falls through to the refill below rather than being
                    // returned as final.
                    listOfMatterFldDefns = projectFieldDefinitionCache.FindDomainObjects(projectFieldDefinitionSearchCriteria,
                                                            CurrentConnection,
                                                            new ServerMethod
                                                                <MatterFieldDefinition,
                                                                 ProjectFieldDefinitionSearchCriteria>(
                                                                FindMatterFieldDefinitionsServer));

                    // A non-empty cache hit returns at once. The return only leaves the delegate;
                    // the outer method then returns the captured result.
                    if (listOfMatterFldDefns != null && listOfMatterFldDefns.Count > 0)
                    {
                        retProjectFieldDefintions = ConvertToProjectFieldDefinition(listOfMatterFldDefns);
                        return;
                    }
                    // On a miss, every matter field definition is fetched, not just the requested
                    // ones. The cache is then filled for later simple queries, whatever the
                    // caller's criteria.
                    listOfMatterFldDefns = FindMatterFieldDefinitionsServer(new ProjectFieldDefinitionSearchCriteria()
                                                                                {
                                                                                    TypeId =
                                                                                        InterActionConstants.
                                                                                        ProjectModuleId.Matters
                                                                                });

                    // The cache must be filled before the second lookup, or that lookup would see
                    // the same empty cache and miss again.
                    projectFieldDefinitionCache.AddItemsToCache(listOfMatterFldDefns);

                    // This is the same lookup as the first one, now against the refilled cache.
                    // Only a non-empty result ends the method here.
                    listOfMatterFldDefns = projectFieldDefinitionCache.FindDomainObjects(projectFieldDefinitionSearchCriteria,
                                                            CurrentConnection,
                                                            new ServerMethod
                                                                <MatterFieldDefinition,
                                                                 ProjectFieldDefinitionSearchCriteria>(
                                                                FindMatterFieldDefinitionsServer));

                    if (listOfMatterFldDefns != null && listOfMatterFldDefns.Count > 0)
                    {
                        retProjectFieldDefintions = ConvertToProjectFieldDefinition(listOfMatterFldDefns);
                        return;
                    }

                    // Falling through means even the full refill gave no match for a simple query.
                    // The request is then sent to the server exactly as given.
                    listOfMatterFldDefns = null;

                }


                // This path serves non-simple queries and simple queries that found nothing in the
                // cache. Its results are also added to the cache, and the list is returned even
                // when empty.
                listOfMatterFldDefns = FindMatterFieldDefinitionsServer(projectFieldDefinitionSearchCriteria);

                projectFieldDefinitionCache.AddItemsToCache(listOfMatterFldDefns);

                retProjectFieldDefintions = ConvertToProjectFieldDefinition(listOfMatterFldDefns);



            });
            return retProjectFieldDefintions;
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="searchCriteria">criteria used to find the matter field definitions on the server</param>
        /// <returns>the matter field definitions returned by the server</returns>
        internal IList<MatterFieldDefinition> FindMatterFieldDefinitionsServer(ProjectFieldDefinitionSearchCriteria searchCriteria)
        {
            IList<ProjectFieldDefinition> retProjectFieldDefintions = null;
            // The server call always fixes the module to Matters, whatever TypeId the criteria
            // holds. This method is also the fetch delegate the cache uses.
            retProjectFieldDefintions =
                CurrentConnection.Projects.FindProjectFieldDefinitionsServer_Call(
                                                searchCriteria, InterActionConstants.ProjectModuleId.Matters);

            return ConvertToMatterFieldDefinition(retProjectFieldDefintions);


        }
        /// <summary>
        /// This lets other code push definitions into the shared matter field definition cache
        /// without a server round trip.
        /// </summary>
        internal void UpdateProjectFieldDefinitionCache(IList<ProjectFieldDefinition> projectFieldDefinitions)
        {
            ClientCacheProjectFieldDefinition<MatterFieldDefinition,
                                              ProjectFieldDefinitionSearchCriteria> projectFieldDefinitionCache =
                CacheFactory.GetMatterFieldDefinitionCache();

            // Items that are not MatterFieldDefinition become null entries, because the conversion
            // uses 'as'.
            projectFieldDefinitionCache.AddItemsToCache(ConvertToMatterFieldDefinition(projectFieldDefinitions));
        }

        /// <summary>
        /// Adds the project to InterAction with populated fields
        /// </summary>
        /// <param name="matterToAdd">The data object Matter to be added</param>
        /// <returns>The database Id of the added matter</returns>
        public DomainId AddMatter(Matter matterToAdd)
        {
            DomainId databaseId = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.AddMatter(Matter)",
            delegate
            {
                MatterBuilder matterBuilder = CreateMatterBuilder();
                RawProject project = matterBuilder.BuildProjectObject(matterToAdd);

                // The module id tells the server to store the project as a matter. The returned
                // DomainId is the new database id.
                databaseId = CurrentConnection.Projects.AddProject(project, InterActionConstants.ProjectModuleId.Matters);
            });
            return databaseId;
        }

        /// <summary>
        /// Adds the matters array to the InterAction.
        /// </summary>
        /// <param name="mattersToAdd">The list of matters to add</param>
        /// <returns>The database Ids of the successfully added list of matters to the InterAction</returns>
        public List<DomainId> AddMatters(IList<Matter> mattersToAdd)
        {
            List<DomainId> domainIds = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.AddMatters(IList<Matter>)",
                delegate
                {
                    MatterBuilder matterBuilder = CreateMatterBuilder();
                    IList<RawProject> projects = new List<RawProject>();
                    // All matters are built first and then added in one call. The returned ids
                    // come from the server for that batch. A build failure sends nothing.
                    foreach (Matter matterToAdd in mattersToAdd)
                    {
                        RawProject project = matterBuilder.BuildProjectObject(matterToAdd);
                        projects.Add(project);
                    }
                    domainIds =
                        CurrentConnection.Projects.AddProjects(projects, InterActionConstants.ProjectModuleId.Matters);
                });
            return domainIds;
        }

        private RawProject TranslateToProject(Matter matterToBeTranslated)
        {
            MatterBuilder matterBuilder = CreateMatterBuilder();
            return matterBuilder.BuildProjectObject(matterToBeTranslated);
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="searchCriteria">required to return the list of roles.  The moduleId is not required</param>
        /// <returns>the list of roles retrieved based on the search criteria sent.</returns>
        [PerformanceMeasured.None]
        public IList<ProjectRole> FindMatterRoles(ProjectRoleSearchCriteria searchCriteria)
        {
            IList<ProjectRole> projectRoles = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.FindMatterRoles(ProjectRoleSearchCriteria)",
            delegate
            {
                // The caller's ModuleId is always overwritten here without a check, unlike
                // FindMatterTypes. The passed criteria object is left set to Matters, and a null
                // criteria throws inside the timed delegate.
                searchCriteria.ModuleId = InterActionConstants.ProjectModuleId.Matters;

                projectRoles = CurrentConnection.Projects.FindProjectRoles(searchCriteria);
            });
            return projectRoles;
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="matter">the matter to add the member to</param>
        /// <param name="contactToAdd">the contact to add</param>
        /// <param name="responsibility">the responsibility of the contact to the matter</param>
        /// <param name="roles">any roles to be on the contact</param>
        public void AddContactToMatter(Matter matter, Contact contactToAdd, string responsibility, params ProjectRole[] roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.AddContactToMatter(Matter, Contact, string, params ProjectRole[])",
            delegate
            {
                // The public overload only unwraps the Id, so a null matter throws here.
                // Validation is not called first, unlike AddContactsToMatter.
                AddContactToMatter(matter.Id, contactToAdd, responsibility, roles);
            });
        }

        private void AddContactToMatter(DomainId projectId, Contact contactToAdd, string responsibility, params ProjectRole[] roles)
        {
            // A null params array is replaced by an empty list, so the server always receives a
            // list. Calling with no roles also gives an empty array.
            List<ProjectRole> listRoles = roles == null ? new List<ProjectRole>() : new List<ProjectRole>(roles);
            CurrentConnection.Projects.AddContactToProject(projectId, contactToAdd, responsibility, listRoles);
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="matter">Project to add the member to</param>
        /// <param name="contactsToAdd">contacts to add to the specified project</param>
        /// <param name="responsibilities">responsibilities for each contact.  Should be null or the same size as contacts to add.  If null, no responsibility will be set</param>
        /// <param name="roles">roles to be assigned for each contact.  Should be null or the same size as contacts to add.  If null, no roles will be assigned</param>
        public void AddContactsToMatter(Matter matter, IList<Contact> contactsToAdd, IList<string> responsibilities, IList<IList<ProjectRole>> roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.AddContactsToMatter(Matter, IList<Contact>, IList<string>, IList<IList<ProjectRole>>)",
            delegate
            {
                // The matter is validated before its Id is read. The responsibilities and roles
                // lists are passed on as given; their sizes are not checked here.
                ManagerArgumentValidator.ValidateArguments(matter);

                CurrentConnection.Projects.AddContactsToProject(matter.Id, contactsToAdd, responsibilities, roles);
            });
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="project">the matter</param>
        /// <param name="projectMemberToRemove">search for the project member and remove it</param>
        /// <param name="archive">true to archive the projectMember, false to physically delete the database record.</param>
        [PerformanceMeasured.None]
        public void RemoveContactFromMatter(Matter project, Contact projectMemberToRemove, bool archive)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.RemoveContactFromMatter(Matter, Contact, bool)",
            delegate
            {
                // Validation runs before project.Id is dereferenced. The archive flag chooses
                // between archiving the member and deleting its record.
                ManagerArgumentValidator.ValidateArguments(project);

                CurrentConnection.Projects.RemoveContactFromProject(project.Id, projectMemberToRemove, archive);
            });
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="project">the matter</param>
        /// <param name="projectMemberToRemove">search for the project member and remove it</param>
        [PerformanceMeasured.None]
        public void RemoveContactFromMatter(Matter project, Contact projectMemberToRemove)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.RemoveContactFromMatter(Matter, Contact)",
            delegate
            {
                ManagerArgumentValidator.ValidateArguments(project);

                // This overload leaves the archive choice to the connection's two-argument
                // RemoveContactFromProject.
                CurrentConnection.Projects.RemoveContactFromProject(project.Id, projectMemberToRemove);
            });
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Should call AddRoleToProjectMember or RemoveRoleFromProjectMember to change roles;
        /// update is for attributes of the project member other than roles.
        /// </summary>
        /// <param name="projectMemberToUpdate">the project member to update</param>
        [PerformanceMeasured.None]
        public void UpdateMatterMember(ProjectMember projectMemberToUpdate)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.UpdateMatterMember(ProjectMember)",
            delegate
            {
                // Role changes go through AddRoleToProjectMember and RemoveRoleFromProjectMember.
                // This update covers the member's other attributes.
                CurrentConnection.Projects.UpdateProjectMember(projectMemberToUpdate);
            });
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="projectMember">the project member to add the role to</param>
        /// <param name="roleToAdd">the role to add</param>
        [PerformanceMeasured.None]
        public void AddRoleToProjectMember(ProjectMember projectMember, ProjectRole roleToAdd)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.AddRoleToProjectMember(ProjectMember, ProjectRole)",
            delegate
            {
                CurrentConnection.Projects.AddRoleToProjectMember(projectMember, roleToAdd);
            });
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="projectMember">the project member to remove the role from</param>
        /// <param name="roleToRemove">the role to remove</param>
        [PerformanceMeasured.None]
        public void RemoveRoleFromProjectMember(ProjectMember projectMember, ProjectRole roleToRemove)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.RemoveRoleFromProjectMember(ProjectMember, ProjectRole)",
            delegate
            {
                CurrentConnection.Projects.RemoveRoleFromProjectMember(projectMember, roleToRemove);
            });
        }

        /// <summary>
        /// Every builder comes from the connection's BuilderFactory, so matters are built with that
        /// connection's settings.
        /// </summary>
        private MatterBuilder CreateMatterBuilder()
        {
            return CurrentConnection.BuilderFactory.GetMatterBuilder();
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// Updates the Matter whose non-null fields match the incoming Matter parameter
        /// </summary>
        /// <param name="matter">Update matter with Id, Fields, Notes and Action Lists.</param>
        [PerformanceMeasured.None]
        public void UpdateMatter(Matter matter)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.UpdateMatter(Matter)",
            delegate
            {
                MatterBuilder matterBuilder = CreateMatterBuilder();
                // The matter is rebuilt into a raw project, and the server updates the project
                // with that Id.
                RawProject projectToUpdate = matterBuilder.BuildProjectObject(matter);

                CurrentConnection.Projects.UpdateProject(projectToUpdate);
            });
        }

        /// <summary>
        /// Blocking method --> this operation can take a little time to execute.
        /// </summary>
        /// <param name="matters">Matters to be updated.</param>
        [PerformanceMeasured.None]
        public void UpdateMatters(IList<Matter> matters)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "MatterManager.UpdateMatters(IList<Matter>)",
            delegate
            {
                MatterBuilder matterBuilder = CreateMatterBuilder();
                IList<RawProject> projects = new List<RawProject>();
                // Same batching as AddMatters. Every matter is built before the single
                // UpdateProjects call, so a bad item stops the whole batch before it is sent.
                foreach (Matter matter in matters)
                {
                    RawProject project = matterBuilder.BuildProjectObject(matter);
                    projects.Add(project);
                }
                CurrentConnection.Projects.UpdateProjects(projects);
            });
        }

        /// <summary>
        /// Upcasting with 'as' never fails, so the output has the same count and order as the
        /// input. A null list throws.
        /// </summary>
        internal IList<ProjectFieldDefinition> ConvertToProjectFieldDefinition(IList<MatterFieldDefinition> listOfMatterFldDefn)
        {
            List<ProjectFieldDefinition> retList = new List<ProjectFieldDefinition>();
            foreach (MatterFieldDefinition matterFldDefn in listOfMatterFldDefn)
            {
                retList.Add(matterFldDefn as ProjectFieldDefinition);
            }
            return retList;

        }

        /// <summary>
        /// Downcasting with 'as' yields null for any element that is not a MatterFieldDefinition.
        /// Count and order are kept, and a null list throws.
        /// </summary>
        internal IList<MatterFieldDefinition> ConvertToMatterFieldDefinition(IList<ProjectFieldDefinition> listOfMatterFldDefn)
        {
            List<MatterFieldDefinition> retList = new List<MatterFieldDefinition>();
            foreach (ProjectFieldDefinition projectFldDefn in listOfMatterFldDefn)
            {
                retList.Add(projectFldDefn as MatterFieldDefinition);
            }
            return retList;
        }


    }
}
