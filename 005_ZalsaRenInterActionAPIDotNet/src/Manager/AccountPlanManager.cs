using System;
using System.Collections.Generic;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects.AccountPlans;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Account-plan view of the project service: every lookup and write is pinned to the strategic
    /// account management module, and field definitions go through a client cache.
    /// </summary>
    public class AccountPlanManager : AbstractProjectManager
    {
        internal AccountPlanManager(Connection connection)
            : base(connection) { }

        #region Get

        /// <summary>
        /// Returns back a hydrated Account Plan specified by the ID parameter.
        /// </summary>
        /// <param name="accountPlanId">the ID of the AccountPlan.</param>
        /// <returns>the hydrated AccountPlan.</returns>
        public AccountPlan GetAccountPlan(DomainId accountPlanId)
        {
            AccountPlan accountPlan = null;

            // Every public method runs its body inside ExecuteAndAggregate under a name that
            // spells out its signature; results are captured into locals because the lambda
            // returns nothing.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.GetAccountPlan(DomainId)", () =>
            {
                var accountPlanRetrieved = this.CurrentConnection.Projects.GetProject(accountPlanId);

                // GetProject can return a project from any module; one that is not an account plan
                // is reported as an id not found, so other project kinds are never built as
                // account plans.
                if (!this.IsValidModuleId(accountPlanRetrieved, InterActionConstants.ProjectModuleId.StrategicAccountManagement))
                {
                    throw new DotNetAPIException(ErrorCode.InputIdNotFoundInDatabase, ErrorCode.GetMeaning(ErrorCode.InputIdNotFoundInDatabase, "ProjectId", accountPlanId));
                }

                var builder = this.CurrentConnection.BuilderFactory.GetAccountPlanBuilder();
                accountPlan = builder.BuildDomainObject<AccountPlan>(accountPlanRetrieved);
            });

            return accountPlan;
        }

        #endregion

        #region Find


        /// <summary>
        /// Returns back a count of AccountPlans based on the search criteria.
        /// </summary>
        /// <param name="criteria">the search criteria.</param>
        /// <returns>the count of Account Plans based on the criteria.</returns>
        public Int32 FindAccountPlansCount(AccountPlanSearchCriteria criteria)
        {
            int returnVal = 0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.FindAccountPlansCount(AccountPlanSearchCriteria)", () =>
            {
                // The module filter is added here so the count covers account plans only; the
                // third argument is passed as null.
                returnVal = this.CurrentConnection.Projects.FindProjectsCount(criteria.BuildProjectSearchCriteria(), InterActionConstants.ProjectModuleId.StrategicAccountManagement, null);
            });
            return returnVal;
        }

        /// <summary>
        /// Returns back a list of AccountPlans based on the search and return criteria, that falls within the page context.
        /// </summary>
        /// <param name="searchCriteria">the search criteria.</param>
        /// <param name="returnOptions">Account Plan return options.</param>
        /// <param name="pageContext">Use null for empty page context.  It represents paging as well as sorting information.</param>
        /// <returns>a list of AccountPlans.</returns>
        public IList<AccountPlan> FindAccountPlans(AccountPlanSearchCriteria searchCriteria, AccountPlanReturnOptions returnOptions, PageContext pageContext)
        {
            IList<AccountPlan> accountPlans = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.FindAccountPlans(AccountPlanSearchCriteria, AccountPlanReturnOptions, PageContext)", () =>
            {
                // A null return-options argument falls back to a default instance, so callers can
                // pass null to get the default fields.
                if (returnOptions == null)
                {
                    returnOptions = new AccountPlanReturnOptions();
                }

                IList<RawProject> projectsRetrieved = this.CurrentConnection.Projects.FindProjects(searchCriteria.BuildProjectSearchCriteria(),
                                                                                                        returnOptions.BuildProjectReturnOptions(),
                                                                                                        InterActionConstants.ProjectModuleId.StrategicAccountManagement,
                                                                                                        pageContext);

                // Each raw project becomes an AccountPlan domain object; an empty server result
                // gives an empty list rather than null.
                accountPlans = this.BuildAccountPlanDomainObjects(projectsRetrieved);
            });

            return accountPlans;
        }


        /// <summary>
        /// Returns back a list of AccountPlans based on the search and return criteria, that falls within the page context.
        /// </summary>
        /// <param name="searchCriteria">the search criteria.</param>
        /// <param name="returnOptions">Account Plan return options.</param>
        /// <param name="pageContext">Use null for empty page context.  It represents paging as well as sorting information.</param>
        /// <returns>a list of AccountPlans.</returns>
        public IList<AccountPlan> FindAccountPlans(ISearchExpression searchCriteria, AccountPlanReturnOptions returnOptions, PageContext pageContext)
        {
            IList<AccountPlan> accountPlans = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.FindAccountPlans(ISearchExpression, AccountPlanReturnOptions, PageContext)", () =>
            {
                if (returnOptions == null)
                {
                    returnOptions = new AccountPlanReturnOptions();
                }

                IList<RawProject> projectsRetrieved = this.CurrentConnection.Projects.FindProjects(searchCriteria,
                                                                                                        returnOptions.BuildProjectReturnOptions(),
                                                                                                        InterActionConstants.ProjectModuleId.StrategicAccountManagement,
                                                                                                        pageContext);

                accountPlans = this.BuildAccountPlanDomainObjects(projectsRetrieved);
            });

            return accountPlans;
        }

        /// <summary>
        /// Returns back a list of AccountPlans based on the search criteria, that falls within the page context.
        /// </summary>
        /// <param name="searchCriteria">the search criteria.</param>
        /// <param name="pageContext">Use null for empty page context.  It represents paging as well as sorting information.</param>
        /// <returns>a list of AccountPlans.</returns>
        public IList<AccountPlan> FindAccountPlans(AccountPlanSearchCriteria searchCriteria, PageContext pageContext)
        {
            IList<AccountPlan> accountPlans = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.FindAccountPlans(AccountPlanSearchCriteria, PageContext)", () =>
            {
                // The cast selects the AccountPlanSearchCriteria overload; a bare null would be
                // ambiguous between the two FindAccountPlans overloads taking return options.
                accountPlans = this.FindAccountPlans(searchCriteria, (AccountPlanReturnOptions)null, pageContext);
            });

            return accountPlans;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes an existing AccountPlan.  This method only takes the ID.
        /// </summary>
        /// <param name="projectId">the ID of the account plan to delete.</param>
        public void DeleteAccountPlan(DomainId projectId)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.DeleteAccountPlan(DomainId)", () =>
            {
                // The id is passed straight to the server with no check here that it belongs to an
                // account plan, unlike GetAccountPlan.
                this.CurrentConnection.Projects.DeleteProject(projectId);
            });
        }

        /// <summary>
        /// Deletes an existing AccountPlan.  This method takes the Account Plan object, which could be hydrated
        /// or not hydrated.
        /// </summary>
        /// <param name="accountPlan">all the necessary information to delete the account plan (does not need to be an hydrated version).</param>
        public void DeleteAccountPlan(AccountPlan accountPlan)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.DeleteAccountPlan(AccountPlan)", () =>
            {
                // Only the Id is read, so the plan need not be fully loaded.
                this.CurrentConnection.Projects.DeleteProject(accountPlan.Id);
            });
        }

        /// <summary>
        /// Deletes Account Plans.  Takes a list of Account Plan objects.  The Account Plan objects could be hydrated
        /// or just have ID only.
        /// </summary>
        /// <param name="accountPlans">the list of Account Plan objects.</param>
        public void DeleteAccountPlans(IList<AccountPlan> accountPlans)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.DeleteAccountPlans(IList<AccountPlan>)", () =>
            {
                // Every plan is translated and prepared before one batch delete call, so a failed
                // translation means nothing in the list is sent.
                List<RawProject> projects = new List<RawProject>();
                foreach (AccountPlan accountPlan in accountPlans)
                {
                    projects.Add(this.TranslateToProject(accountPlan));
                }

                this.CurrentConnection.Projects.DeleteProjects(projects);
            });
        }

        #endregion

        #region Project Members

        /// <summary>
        /// Returns back a list of ProjectMember objects (Account Plan Contacts), based on the search and return criteria,
        /// and falls within the page context.
        /// </summary>
        /// <param name="criteria">Project Member Search Criteria.</param>
        /// <param name="projMemberReturnOptions">Project Member return options.</param>
        /// <param name="pageContext">Use null for empty page context.  It represents paging as well as sorting information.</param>
        /// <returns>a list of Account Plan Contacts.</returns>
        public IList<ProjectMember> FindAccountPlanMembers(ProjectMemberSearchCriteria criteria, ProjectMemberReturnOptions projMemberReturnOptions, PageContext pageContext)
        {
            IList<ProjectMember> projectMembers = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.FindAccountPlanMembers(ProjectMemberSearchCriteria, ProjectMemberReturnOptions, PageContext)", () =>
            {
                projectMembers = this.CurrentConnection.Projects.FindProjectMembers(criteria, projMemberReturnOptions, pageContext);
            });

            return projectMembers;
        }

        /// <summary>
        /// Returns back the number of ProjectMember objects (Account Plan Contacts), based on the search criteria.
        /// </summary>
        /// <param name="criteria">Project Member Search Criteria.</param>
        /// <returns>the number of Account Plan Contacts.</returns>
        public Int32 FindAccountPlanMembersCount(ProjectMemberSearchCriteria criteria)
        {
            int returnVal = 0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.FindAccountPlanMembersCount(ProjectMemberSearchCriteria)", () =>
            {
                returnVal = this.CurrentConnection.Projects.FindProjectMembersCount(criteria);
            });

            return returnVal;
        }
        #endregion

        #region ProjectTypes

        /// <summary>
        /// Returns back a list of AccountPlan Types, based on the search and return criteria.
        /// </summary>
        /// <param name="criteria">Project Type Search Criteria.</param>
        /// <param name="returnOptions">Project Type return options.</param>
        /// <returns>a list of Account Plan Types.</returns>
        public IList<ProjectType> FindAccountPlanTypes(ProjectTypeSearchCriteria criteria, ProjectTypeReturnOptions returnOptions)
        {
            IList<ProjectType> projectTypes = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.FindAccountPlanTypes(ProjectTypeSearchCriteria, ProjectTypeReturnOptions)", () =>
            {
                // A module id that is already the account-plan module is accepted; any other
                // module id is rejected, not silently overwritten, so the caller learns of the
                // conflict.
                if (criteria.ModuleId != null && !criteria.ModuleId.Equals(InterActionConstants.ProjectModuleId.StrategicAccountManagement))
                {
                    throw new System.ArgumentException("ProjectTypeSearchCriteria.ModuleId is set and should not be.  You should clear any object reference.");
                }

                // This writes to the caller's criteria object, so after the call it carries the
                // account-plan module id.
                criteria.ModuleId = InterActionConstants.ProjectModuleId.StrategicAccountManagement;
                projectTypes = this.CurrentConnection.Projects.FindProjectTypes(criteria, returnOptions);
            });

            return projectTypes;
        }

        #endregion

        #region Project Field Definitions

        /// <summary>
        /// This method returns an IList of <code>ProjectFieldDefinition</code> from server or read cache file.
        /// </summary>
        /// <param name="projectFieldDefinitionSearchCriteria">the search criteria.  Caching supports partial caching.</param>
        /// <returns>an collection of ProjectFieldDefinition.</returns>
        public IList<ProjectFieldDefinition> FindAccountPlanFieldDefinitions(ProjectFieldDefinitionSearchCriteria projectFieldDefinitionSearchCriteria)
        {
            IList<ProjectFieldDefinition> projFieldDefinitions = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.FindAccountPlanFieldDefinitions(ProjectFieldDefinitionSearchCriteria)", () =>
            {
                // A null criteria object is replaced with a default one, so a call with null still
                // returns the account-plan field definitions.
                if (projectFieldDefinitionSearchCriteria == null)
                {
                    projectFieldDefinitionSearchCriteria = new ProjectFieldDefinitionSearchCriteria();
                }

                // A criteria object without a type is scoped to the account-plan module so that
                // the cache and server see the same filter; a type the caller set is kept as is.
                if (projectFieldDefinitionSearchCriteria.TypeId == null)
                {
                    projectFieldDefinitionSearchCriteria.TypeId = InterActionConstants.ProjectModuleId.StrategicAccountManagement;
                }

                ClientCacheProjectFieldDefinition<AccountPlanFieldDefinition, ProjectFieldDefinitionSearchCriteria> cache = this.CacheFactory.GetAccountPlanFieldDefinitionCache();

                IList<AccountPlanFieldDefinition> returnVal;
                // A simple query is answered from the cache, which holds every account-plan field
                // definition once filled; a specific query skips the cache lookup and goes
                // straight to the server below.
                if (projectFieldDefinitionSearchCriteria.IsSimpleQuery())  //If we aren't trying searching for something specific, load everything at once.
                {
                    // The cache is given the connection and the server lookup so it can fill
                    // itself; an empty or null result here means it held nothing usable, which
                    // leads to the full reload below.
                    returnVal = cache.FindDomainObjects(projectFieldDefinitionSearchCriteria, this.CurrentConnection, this.FindAccountPlanFieldDefinitionsServer);
                        
                    if (returnVal != null && returnVal.Count > 0)
                    {
                        projFieldDefinitions = this.ConvertToProjectFieldDefinition(returnVal);
                        return;
                    }
                    else
                    {
                        // On a cache miss the whole set for the module is fetched, not just the
                        // caller's criteria, so the cache ends up complete and later simple
                        // queries are served locally.
                        returnVal = FindAccountPlanFieldDefinitionsServer(new ProjectFieldDefinitionSearchCriteria { TypeId = InterActionConstants.ProjectModuleId.StrategicAccountManagement });
                        cache.AddItemsToCache(returnVal);
                        // The caller's own criteria are applied again, this time to the refreshed
                        // cache, so the filtering matches what a cache hit would have returned.
                        returnVal = cache.FindDomainObjects(projectFieldDefinitionSearchCriteria, this.CurrentConnection, this.FindAccountPlanFieldDefinitionsServer);
                        if (returnVal != null && returnVal.Count > 0)
                        {
                            projFieldDefinitions = this.ConvertToProjectFieldDefinition(returnVal);
                            return;
                        }

                        // If even the refreshed cache yields nothing, control falls through to a
                        // direct server query with the caller's criteria, whose result is also
                        // added to the cache.
                        returnVal = null; //Cache manager does not return a null list when searching for cached items that do not exist.  Set the returnVal back to null.
                    }
                }

                // Reached for every non-simple query and for a simple query that the cache could
                // not answer; the result is cached and returned even when empty.
                returnVal = this.FindAccountPlanFieldDefinitionsServer(projectFieldDefinitionSearchCriteria);
                cache.AddItemsToCache(returnVal);
                projFieldDefinitions = this.ConvertToProjectFieldDefinition(returnVal);
            });

            return projFieldDefinitions;
        }

        /// <summary>
        /// Always goes to the server, bypassing the cache; the cache is handed this method as its
        /// way to fetch missing items.
        /// </summary>
        internal IList<AccountPlanFieldDefinition> FindAccountPlanFieldDefinitionsServer(ProjectFieldDefinitionSearchCriteria searchCriteria)
        {
            IList<ProjectFieldDefinition> projFieldDefinitions = this.CurrentConnection.Projects.FindProjectFieldDefinitionsServer_Call(searchCriteria,
                                                                                           InterActionConstants.ProjectModuleId.StrategicAccountManagement);

            return this.ConvertToAccountPlanFieldDefinition(projFieldDefinitions);
        }

        /// <summary>
        /// Adds the given definitions to the field-definition cache after converting them; entries
        /// that are not account-plan definitions reach the cache as null.
        /// </summary>
        internal void UpdateProjectFieldDefinitionCache(IList<ProjectFieldDefinition> projectFieldDefinitions)
        {
            ClientCacheProjectFieldDefinition<AccountPlanFieldDefinition, ProjectFieldDefinitionSearchCriteria> cache = this.CacheFactory.GetAccountPlanFieldDefinitionCache();
            cache.AddItemsToCache(this.ConvertToAccountPlanFieldDefinition(projectFieldDefinitions));
        }

        #endregion

        #region Add

        /// <summary>
        /// Adds an AccountPlan to the database through the server.
        /// </summary>
        /// <param name="accountPlanToAdd">Account Plan to add.</param>
        /// <returns>created account plan DomainID</returns>
        public DomainId AddAccountPlan(AccountPlan accountPlanToAdd)
        {
            DomainId accountplanId = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.AddAccountPlan(AccountPlan)", () =>
            {
                var builder = this.CurrentConnection.BuilderFactory.GetAccountPlanBuilder();

                var accountPlanToUpsert = builder.BuildProjectObject(accountPlanToAdd);
                // Client is copied onto the raw project after it is built, so the value sent is
                // the one set on the domain object.
                accountPlanToUpsert.Client = accountPlanToAdd.Client;

                // Once the server returns the new id it is written back and the object is marked
                // loaded, so the caller's instance can be used as an existing plan.
                accountplanId = this.CurrentConnection.Projects.AddProject(accountPlanToUpsert, InterActionConstants.ProjectModuleId.StrategicAccountManagement);
                accountPlanToAdd.Id = accountplanId;
                accountPlanToAdd.MarkLoaded();
            });

            return accountplanId;
        }

        /// <summary>
        /// Adds a list of AccountPlans to the database.  Account Plans are added in a batch by the server.
        /// </summary>
        /// <param name="accountPlansToAdd">a list of Account Plans to add.</param>
        /// <returns>a list of domain ids.</returns>
        public List<DomainId> AddAccountPlans(IList<AccountPlan> accountPlansToAdd)
        {
            // Unlike AddAccountPlan, the batch form writes no ids back onto the given plans;
            // callers must take them from the returned list, which the server produces.
            List<DomainId> listOfProjectIds = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.AddAccountPlans(IList<AccountPlan>)", () =>
            {
                var builder = this.CurrentConnection.BuilderFactory.GetAccountPlanBuilder();
                IList<RawProject> projects = new List<RawProject>();
                foreach (AccountPlan accountPlanToAdd in accountPlansToAdd)
                {
                    var project = builder.BuildProjectObject(accountPlanToAdd);
                    projects.Add(project);
                }

                listOfProjectIds = this.CurrentConnection.Projects.AddProjects(projects, InterActionConstants.ProjectModuleId.StrategicAccountManagement);
            });

            return listOfProjectIds;
        }

        #endregion

        #region AddProject

        /// <summary>
        /// Searches for all system project roles.  Roles is required when inviting or promoting
        /// a contact to a project.
        /// </summary>
        /// <param name="searchCriteria">the search criteria.</param>
        /// <returns>a collection of Project Roles.</returns>
        public IList<ProjectRole> FindAccountPlanRoles(ProjectRoleSearchCriteria searchCriteria)
        {
            IList<ProjectRole> projectRoles = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.FindAccountPlanRoles(ProjectRoleSearchCriteria)", () =>
            {
                // Any module id the caller set is overwritten without a check, unlike
                // FindAccountPlanTypes; the caller's criteria object is changed in place.
                searchCriteria.ModuleId = InterActionConstants.ProjectModuleId.StrategicAccountManagement;
                projectRoles = this.CurrentConnection.Projects.FindProjectRoles(searchCriteria);
            });

            return projectRoles;
        }

        /// <summary>
        /// Every raw project is built with one builder and the whole list goes through
        /// PrepareDomainObjects before it is returned.
        /// </summary>
        private IList<AccountPlan> BuildAccountPlanDomainObjects(IList<RawProject> projectsRetrieved)
        {
            AccountPlanBuilder builder = this.CurrentConnection.BuilderFactory.GetAccountPlanBuilder();
            IList<AccountPlan> accountPlans = new List<AccountPlan>();
            foreach (RawProject projectRetrieved in projectsRetrieved)
            {
                accountPlans.Add(builder.BuildDomainObject<AccountPlan>(projectRetrieved));
            }

            return this.PrepareDomainObjects(accountPlans);
        }

        /// <summary>
        /// Used by the batch delete: the raw project is built and then prepared the same way domain
        /// objects are before being sent.
        /// </summary>
        private RawProject TranslateToProject(AccountPlan projectToAdd)
        {
            var builder = this.CurrentConnection.BuilderFactory.GetAccountPlanBuilder();
            var rawProject = builder.BuildProjectObject(projectToAdd);

            this.PrepareDomainObject(rawProject);

            return rawProject;
        }

        #endregion

        #region Members (Project Members)

        /// <summary>
        /// Invite or promote existing non-Project Member contact to be Project Member
        /// </summary>
        /// <param name="accountPlan">AccountPlan to add the contact to.</param>
        /// <param name="contactToAdd">Contact to be added to the AccountPlan</param>
        /// <param name="responsibility">Responsibility of the contact in the AccountPlan</param>
        /// <param name="roles">Roles of the contact in the AccountPlan</param>
        public void AddContactToAccountPlan(AccountPlan accountPlan, Contact contactToAdd, string responsibility, params ProjectRole[] roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.AddContactToAccountPlan(AccountPlan, Contact, string, params ProjectRole[])", () =>
            {
                // The plan is checked before its Id is read, so a null plan is reported by the
                // validator instead of failing on the dereference.
                ManagerArgumentValidator.ValidateArguments(new object[] { accountPlan });
                this.AddContactToAccountPlan(accountPlan.Id, contactToAdd, responsibility, roles);
            });
        }

        /// <summary>
        /// Invites or promotes existing non-Project Menber contacts to be Project Members in a batch.
        /// </summary>        
        /// <param name="accountPlan">AccountPlan to add the contact to.</param>
        /// <param name="contactsToAdd">List of contacts to be added to the AccountPlan</param>
        /// <param name="responsibilities">List of responsibilities of the contacts in the AccountPlan</param>
        /// <param name="roles">roles to be assigned to each invited or promoted contact. The size and order of roles must match the size and order of contacts.</param>
        public void AddContactsToAccountPlan(AccountPlan accountPlan, IList<Contact> contactsToAdd, IList<string> responsibilities, IList<IList<ProjectRole>> roles)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.AddContactsToAccountPlan(AccountPlan, IList<Contact>, IList<string>, IList<IList<ProjectRole>>)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(new object[] { accountPlan });
                // The contact, responsibility and role lists are passed on unchanged; per the
                // summary, roles must line up by index with contactsToAdd.
                this.CurrentConnection.Projects.AddContactsToProject(accountPlan.Id, contactsToAdd, responsibilities, roles);
            });
        }

        /// <summary>
        /// Shared by the public overload after it has checked the plan; this one takes the id so
        /// the plan object is not needed further.
        /// </summary>
        private void AddContactToAccountPlan(DomainId projectId, Contact contactToAdd, string responsibility, params ProjectRole[] roles)
        {
            // A null params array becomes an empty list, so the server call always receives a role
            // list, possibly empty.
            List<ProjectRole> rolesToAdd = roles == null ? new List<ProjectRole>() : new List<ProjectRole>(roles);
            this.CurrentConnection.Projects.AddContactToProject(projectId, contactToAdd, responsibility, rolesToAdd);
        }

        /// <summary>
        /// Remove an existing Project Member from the Account Plan. 
        /// Doesn't archive the contact by default.
        /// </summary>
        /// <param name="accountPlan">AccountPlan to remove the contact from.</param>
        /// <param name="projectMemberToRemove">The Project Member to be removed</param>
        public void RemoveContactFromAccountPlan(AccountPlan accountPlan, Contact projectMemberToRemove)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.RemoveContactFromAccountPlan(AccountPlan, Contact)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(new object[] { accountPlan });
                // This overload passes no archive flag; per its summary the contact is not
                // archived.
                this.CurrentConnection.Projects.RemoveContactFromProject(accountPlan.Id, projectMemberToRemove);
            });
        }

        /// <summary>
        /// Remove an existing Project Member from the Account Plan.
        /// </summary>
        /// <param name="accountPlan">AccountPlan to remove the contact from.</param>
        /// <param name="projectMemberToRemove">The Project Member to be removed</param>
        /// <param name="archive">Whether to also archive the contact</param>
        public void RemoveContactFromAccountPlan(AccountPlan accountPlan, Contact projectMemberToRemove, bool archive)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.RemoveContactFromAccountPlan(AccountPlan, Contact, bool)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(new object[] { accountPlan });
                this.CurrentConnection.Projects.RemoveContactFromProject(accountPlan.Id, projectMemberToRemove, archive);
            });
        }

        /// <summary>
        /// Updates the responsibilities of the specified account plan member.    
        /// </summary>
        /// <param name="projectMemberToUpdate">AccountPlan members to be updated</param>
        public void UpdateAccountPlanMember(ProjectMember projectMemberToUpdate)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.UpdateAccountPlanMember(ProjectMember)", () =>
            {
                this.CurrentConnection.Projects.UpdateProjectMember(projectMemberToUpdate);
            });
        }

        /// <summary>
        /// Adds the given project role to the specified project member (Account Plan member).
        /// </summary>
        /// <param name="projectMember">the Account Plan member</param>
        /// <param name="roleToAdd">the project role to associate with a project member</param>
        public void AddRoleToProjectMember(ProjectMember projectMember, ProjectRole roleToAdd)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.AddRoleToProjectMember(ProjectMember, ProjectRole)", () =>
            {
                this.CurrentConnection.Projects.AddRoleToProjectMember(projectMember, roleToAdd);
            });
        }

        /// <summary>
        /// Removes the project role from the given project member (Account Plan member).
        /// </summary>
        /// <param name="projectMember">the Account Plan member</param>
        /// <param name="roleToRemove">the project role to disassociate from a project member</param>
        public void RemoveRoleFromProjectMember(ProjectMember projectMember, ProjectRole roleToRemove)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.RemoveRoleFromProjectMember(ProjectMember, ProjectRole)", () =>
            {
                this.CurrentConnection.Projects.RemoveRoleFromProjectMember(projectMember, roleToRemove);
            });
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates an existing AccountPlan.
        /// </summary>
        /// <param name="accountPlan">the account plan to update</param>
        public void UpdateAccountPlan(AccountPlan accountPlan)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.UpdateAccountPlan(AccountPlan)", () =>
            {
                var builder = this.CurrentConnection.BuilderFactory.GetAccountPlanBuilder();
                // The plan is rebuilt as a raw project and sent whole; the builder decides which
                // fields go into the update.
                var rawProject = builder.BuildProjectObject(accountPlan);

                this.CurrentConnection.Projects.UpdateProject(rawProject);
            });
        }

        /// <summary>
        ///Updates a list of existing AccountPlans. 
        /// </summary>
        /// <param name="accountPlans"> List of account plan's to update</param>
        public void UpdateAccountPlans(IList<AccountPlan> accountPlans)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "AccountPlanManager.UpdateAccountPlans(IList<AccountPlan>)", () =>
            {
                var builder = this.CurrentConnection.BuilderFactory.GetAccountPlanBuilder();
                IList<RawProject> projects = new List<RawProject>();
                // All plans are built first and then sent in one UpdateProjects call, so a build
                // failure means none are sent.
                foreach (AccountPlan accountPlan in accountPlans)
                {
                    var project = builder.BuildProjectObject(accountPlan);
                    projects.Add(project);
                }

                this.CurrentConnection.Projects.UpdateProjects(projects);
            });
        }
        #endregion

        /// <summary>
        /// Each item is upcast with as, which never fails for an AccountPlanFieldDefinition, so the
        /// result has the same count and order as the input.
        /// </summary>
        internal IList<ProjectFieldDefinition> ConvertToProjectFieldDefinition(IList<AccountPlanFieldDefinition> accountPlanFieldDefintions)
        {
            List<ProjectFieldDefinition> projectFieldDefintions = new List<ProjectFieldDefinition>();
            foreach (AccountPlanFieldDefinition fieldDef in accountPlanFieldDefintions)
            {
                projectFieldDefintions.Add(fieldDef as ProjectFieldDefinition);
            }

            return projectFieldDefintions;
        }

        /// <summary>
        /// Downcast with as: an item that is not an AccountPlanFieldDefinition becomes null in the
        /// result rather than throwing, and the count and order are kept.
        /// </summary>
        internal IList<AccountPlanFieldDefinition> ConvertToAccountPlanFieldDefinition(IList<ProjectFieldDefinition> projectFieldDefinitions)
        {
            List<AccountPlanFieldDefinition> accountPlanFieldDefintions = new List<AccountPlanFieldDefinition>();
            foreach (ProjectFieldDefinition fieldDef in projectFieldDefinitions)
            {
                accountPlanFieldDefintions.Add(fieldDef as AccountPlanFieldDefinition);
            }

            return accountPlanFieldDefintions;
        }
    }
}
