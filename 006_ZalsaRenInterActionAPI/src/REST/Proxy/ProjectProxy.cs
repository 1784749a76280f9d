using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer;

// ReSharper disable once CheckNamespace

namespace ZalsaRen.InterAction.API.REST.Proxy
{
	/// <summary>
	/// Project RESTally REST Service Proxy.
	/// </summary>
	public class ProjectProxy : ProxyBase<IProjectService>
	{
        #region Constants

        /// <summary>
        /// Relative to the base uri; it is combined with ApiRestBaseUri (or the default base when
        /// that is unset) to locate the service.
        /// </summary>
        private const string ServicePath = "ProjectService.svc";

        #endregion

        #region Constructors
        /// <summary>
        /// Uses the default base uri from the proxy base, since ApiRestBaseUri is left unset.
        /// </summary>
        public ProjectProxy()
        {
            // This proxy reports an empty version (0.0), unlike the other proxies which send the
            // calling assembly's version.
            ClientApiAssemblyVersion = new Version();

            // Initialize
            Initialize(new ProxySettings { RelativeServiceUriPath = ServicePath });
        }

        /// <summary>
        /// The uri overrides the default base uri; the service path is still appended to it.
        /// </summary>
        public ProjectProxy(string uri)
        {
            // An empty version again, so both constructors of this proxy report 0.0 as the client
            // version.
            ClientApiAssemblyVersion = new Version();

            // Initialize
            Initialize(new ProxySettings { ApiRestBaseUri = uri, RelativeServiceUriPath = ServicePath });
        }
        #endregion


        #region Public Methods

		/// <summary>
		/// Gets all matching ProjectMembers for the specified ProjectId.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="searchCriteria">
		/// A FirmProjectMemberSearchCriteria structure containing the ProjectId to search on, and optionally additional
		/// search parameters.
		/// </param>
		/// <param name="returnOptions">FirmContact return options.</param>
		/// <param name="pageContext">The breakdown of records into multiple, separate pages.</param>
		public FindProjectMembersResponse FindProjectMembers(
            IConnection connection,
			ProjectMemberSearchCriteriaData searchCriteria,
			ProjectMemberReturnOptionsData returnOptions,
			PageContextData pageContext)
		{
            // The project id is sent separately from the criteria, so searchCriteria must not be
            // null; a null throws inside the lambda when InvokeRestService runs it.
            return InvokeRestService(
				connection,
                new ServiceCaller<FindProjectMembersResponse>(() =>
                    m_RESTService.FindProjectMembers(searchCriteria.ProjectId, searchCriteria, returnOptions, pageContext)));
		}
        
        /// <summary>
        /// Returns all Project Constants
        /// A Project Constant is a system defined value that determines the number of days to be added to a project's sequence date to calculate the date value.
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="projectConstantSearchCriteria">Criteria to use to filter the results of the constants</param>
        /// <returns></returns>
        public FindProjectConstantsResponse FindProjectConstants(IConnection connection, ProjectConstantSearchCriteriaData projectConstantSearchCriteria)
        {
            // Every call below follows the same pattern: the lambda is handed to InvokeRestService
            // together with the connection, and the base class makes the call.
            return InvokeRestService(
                            connection,
                            new ServiceCaller<FindProjectConstantsResponse>(() =>
                                m_RESTService.FindProjectConstants(projectConstantSearchCriteria)));
        }

        /// <summary>
        /// Retrieves the information (project constant's id, project constant's name, project type's id, project type's name, constant value) 
        /// about the project constant with the specified id.
        /// </summary>
        /// <param name="connection">CustomConnection</param>
        /// <param name="constantId">The constant id.</param>
        /// <param name="projectTypeId"></param>
        /// <returns></returns>
        public FindProjectConstantsResponse GetProjectConstant(IConnection connection, string constantId, string projectTypeId)
        {
            // Returns the find-style response, so a single constant comes back in the same shape
            // as a search result.
            return InvokeRestService(
                        connection,
                        new ServiceCaller<FindProjectConstantsResponse>(() =>
                            m_RESTService.GetProjectConstant(constantId, projectTypeId)));
        }

		/// <summary>
		/// Gets matching projects.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="searchCriteria">The criteria to use for the search.</param>
		/// <param name="returnOptions">
		/// Options related to the type of data that should be returned about projects.  For
		/// example, only Id, or the ProjectName and the calculated BillingBalance, etc.
		/// </param>
		/// <param name="pageContext">
		/// The maximum number of projects to return, and start row number for paging support.
		/// </param>
        /// <param name="moduleId"></param>
		public FindProjectsResponse FindProjects(
            IConnection connection,
			ProjectSearchCriteriaData searchCriteria,
			ProjectReturnOptionsData returnOptions,
			PageContextData pageContext, string moduleId)
		{
            // This mutates the caller's criteria object, so any ModuleId already set on it is
            // overwritten, and the change stays visible to the caller after the call returns.
            searchCriteria.ModuleId = moduleId;
            // The basic criteria go in the first slot and the advanced slot is null; the service
            // uses whichever one is non-null.
            return InvokeRestService(
                    connection,
                    new ServiceCaller<FindProjectsResponse>(() =>
                        m_RESTService.FindProjects(searchCriteria, null, returnOptions, pageContext)));
		}

        /// <summary>
        /// Gets matching matters using the parameters of the advanced search
        /// </summary>
        /// <param name="connection">IConnection</param>
        /// <param name="searchCriteria">
        /// Advanced project searcth criteria containing search applied to project types.
        /// All parameters are optional.
        /// </param>
        /// <param name="returnOptions"></param>
        /// <param name="pageContext"></param>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        public FindProjectsResponse FindProjects(IConnection connection, ProjectAdvancedSearchCriteriaData searchCriteria, ProjectReturnOptionsData returnOptions, PageContextData pageContext, string moduleId)
        {
            // Creates the options when they are absent so that ModuleId can be set without a null
            // reference.
            if (searchCriteria.ServerProjectSearchOptions == null)
            {
                searchCriteria.ServerProjectSearchOptions = new ProjectAdvancedSearchOptionsData();
            }
            // Like the basic overload, this overwrites any module id on the caller's object and
            // leaves the change in place afterwards.
            searchCriteria.ServerProjectSearchOptions.ModuleId = moduleId;

			// The basic slot is null and the advanced criteria go second, the mirror of the other
			// overload.
			return InvokeRestService(
					connection,
					new ServiceCaller<FindProjectsResponse>(() =>
                        m_RESTService.FindProjects(null, searchCriteria, returnOptions, pageContext)));
        }

		/// <summary>
		/// Gets project types that match the supplied search criteria.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectTypeSearchCriteria">The criteria to use for the search.</param>
		/// <param name="projectTypeReturnOptions">The criteria to use to specify projectType return data.</param>
		public FindProjectTypesResponse FindProjectTypes(
            IConnection connection,
			ProjectTypeSearchCriteriaData projectTypeSearchCriteria,
			ProjectTypeReturnOptionsData projectTypeReturnOptions)
		{
			return InvokeRestService(
                    connection,
                    new ServiceCaller<FindProjectTypesResponse>(() =>
                        m_RESTService.FindProjectTypes(projectTypeSearchCriteria, projectTypeReturnOptions)));
		}

		/// <summary>
		/// Gets project role types that are specified in the project role type search criteria structure.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="moduleId">The module ID of the project role types.</param>
		/// <param name="projectRoleSearchCriteria">The criteria to use for the search.</param>
		public FindProjectRolesResponse FindProjectRoles(
            IConnection connection,
			string moduleId,
			ProjectRoleSearchCriteriaData projectRoleSearchCriteria)
		{
			return InvokeRestService(
                    connection,
                    new ServiceCaller<FindProjectRolesResponse>(() =>
							m_RESTService.FindProjectRoles(moduleId, projectRoleSearchCriteria)));
		}

		/// <summary>
		/// Gets project field definitions that match the supplied search criteria.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="serverProjectFieldDefinitionSearchCriteria">The criteria to use for the search.</param>
		public FindProjectFieldDefinitionsResponse FindProjectFieldDefinitions(
            IConnection connection,
			ProjectFieldDefinitionSearchCriteriaData serverProjectFieldDefinitionSearchCriteria)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<FindProjectFieldDefinitionsResponse>(() =>
							m_RESTService.FindProjectFieldDefinitions(serverProjectFieldDefinitionSearchCriteria)));
		}

		/// <summary>
		/// Creates a new Project.
		/// 
		/// NOTE: This should only be used when adding a project via the user interface.
		/// If programmatically adding a new project, call ProjectApi webservice method: AddNewProject.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectTransport">The new project's transport structure.</param>
		public AddProjectResponse AddProject(
            IConnection connection,
			ProjectData projectTransport)
		{
			return InvokeRestService(
					connection,
                    new ServiceCaller<AddProjectResponse>(() =>
							m_RESTService.AddProject(projectTransport)));
		}

		/// <summary>
		/// Updates a Project
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="project">The project transport structure containing modified project data.</param>
		public UpdateProjectResponse UpdateProject(
            IConnection connection,
			ProjectData project)
		{
			// The id is taken from the project itself, so project must not be null and its Id must
			// identify an existing project.
			return InvokeRestService(
					connection,
                    new ServiceCaller<UpdateProjectResponse>(() =>
							m_RESTService.UpdateProject(project.Id, project)));
		}

		/// <summary>
		/// Deletes the Project specified by the Id.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectId">The id of the project being deleted.</param>
		public DeleteProjectResponse DeleteProject(
            IConnection connection,
			string projectId)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<DeleteProjectResponse>(() =>
							 m_RESTService.DeleteProject(projectId)));
		}

		/// <summary>
		/// Given a project ID, and the contact doing the adding, adds a new
		/// ProjectMember (Contact) to the Project.
		/// 
		/// NOTE: This method should be called when adding a new ProjectMember
		/// via the UI.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectId">The Id of the project to which the contact is being added.</param>
		/// <param name="firmContactId">The Id of the contact being added to the project.</param>
		/// <param name="roleIds">The assigned ProjectRole to this contact for this project.</param>
		/// <param name="projectResponsibility">Description of areas the member is responsible for.</param>
		public AddContactToProjectResponse AddContactToProject(
            IConnection connection,
			string projectId,
			string firmContactId,
			string[] roleIds,
			string projectResponsibility)
		{
			// roleIds must not be null, because ToList throws on null. An empty array sends an
			// empty role list.
			return InvokeRestService(
					connection,
                    new ServiceCaller<AddContactToProjectResponse>(() =>
							m_RESTService.AddContactToProject(projectId, firmContactId, roleIds.ToList(), projectResponsibility)));
		}

		/// <summary>
		/// Batch adds Contacts to a Project.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectId">The project ID to which the contacts are to be added.</param>
		/// <param name="contacts">The List of OriginalTextProjectContacts specified with
		/// respective roles to add as ProjectMembers.  </param>
		public AddContactsToProjectResponse AddContactsToProject(
            IConnection connection,
			string projectId,
			List<NewProjectMemberData> contacts)
		{
            // The list is passed through as is; no empty or duplicate check is done here.
            return InvokeRestService(
					connection,
                    new ServiceCaller<AddContactsToProjectResponse>(() =>
							m_RESTService.AddContactsToProject(projectId, contacts)));
		}

		/// <summary>
		/// Given a project ID, and the contact doing the deleting, removes the a
		/// ProjectMember (Contact) from the Project.
		/// 
		/// NOTE: This method should be called when deleting the ProjectMember via the
		/// user interface.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectId">The Id of the project from which the contact is being removed.</param>
		/// <param name="firmContactId">The Id of the contact being removed from the project.</param>
        /// <param name="archive">if set to <c>true</c> [archive].</param>
		public RemoveContactFromProjectResponse RemoveContactFromProject(
            IConnection connection,
			string projectId,
			string firmContactId,
            bool archive)
		{
			// archive is forwarded unchanged and chooses between archiving and removing.
			return InvokeRestService(
					connection,
                    new ServiceCaller<RemoveContactFromProjectResponse>(() => 
							m_RESTService.RemoveContactFromProject(projectId, firmContactId, archive)));
		}

		/// <summary>
		/// Given a project ID, and the contact doing the updating, updates the
        /// specified ProjectMember (Contact) of the Project.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectMemberToUpdate">The project member to update.</param> 
        public UpdateProjectMemberResponse UpdateProjectMember(
            IConnection connection,
            ProjectMemberData projectMemberToUpdate)
        {
            // The project and contact ids are read from the member, so both ProjectId and Contact
            // must be set; a null Contact throws before the request is sent.
            return InvokeRestService(
					connection,
                    new ServiceCaller<UpdateProjectMemberResponse>(() =>
                            m_RESTService.UpdateProjectMember(projectMemberToUpdate.ProjectId, projectMemberToUpdate.Contact.Id, projectMemberToUpdate)));
		}

		/// <summary>
		/// Gets project relationships that meet the criteria specified in the project relationship search criteria structure.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectRelationshipSearchCriteria">The criteria to use for the search.</param>
		/// <param name="returnOptions">A structure containing additional return options.</param>
		public FindProjectRelationshipsResponse FindProjectRelationships(
            IConnection connection,
			ProjectRelationshipSearchCriteriaData projectRelationshipSearchCriteria,
			ProjectRelationshipReturnOptionsData returnOptions)
		{
			return InvokeRestService(
					connection,
                    new ServiceCaller<FindProjectRelationshipsResponse>(() =>
                        m_RESTService.FindProjectRelationships(projectRelationshipSearchCriteria, returnOptions)));
		}

		/// <summary>
		/// Adds a project relationship for the specified project relationship transport element.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectRelationshipTransport">The project relationship transport element.</param>
		public AddProjectRelationshipResponse AddProjectRelationship(
            IConnection connection,
            ProjectRelationshipData projectRelationshipTransport)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<AddProjectRelationshipResponse>(() => 
					m_RESTService.AddProjectRelationship(projectRelationshipTransport)));
		}

		/// <summary>
		/// Deletes a project relationship identified by the specified project ID, related project ID, and project relationship type ID.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectId">The ID of the selected project.</param>
		/// <param name="relatedProjectId">The ID of the related project.</param>
		/// <param name="projectRelationshipTypeId">The ID of the project relationship type.</param>
		public DeleteProjectRelationshipResponse DeleteProjectRelationship(
            IConnection connection,
			string projectId,
			string relatedProjectId,
			string projectRelationshipTypeId)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<DeleteProjectRelationshipResponse>(() =>
							m_RESTService.DeleteProjectRelationship(projectId, relatedProjectId, projectRelationshipTypeId)));
		}

		/// <summary>
		/// Gets project nomenclature for the specified nomenclature service and token.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
        /// <param name="moduleId">The moduleId used to request nomenclature for token.</param>
		/// <param name="token">The token used to fetch project nomenclature.</param>
		public GetProjectNomenclatureResponse GetProjectNomenclature(
            IConnection connection,
            string moduleId,
			string token)
		{
            return InvokeRestService(
                connection,
				new ServiceCaller<GetProjectNomenclatureResponse>(() =>
                    m_RESTService.GetProjectNomenclature(moduleId, token)));
		}

		/// <summary>
		/// Gets project forecasts that meet the criteria specified in the project forecast search criteria structure.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="forecastSearchCriteria">The criteria to use for the search.</param>
		/// <param name="returnOptions">A structure containing additional return options.</param>
		public FindProjectForecastResponse FindProjectForecast(
            IConnection connection,
			ProjectForecastSearchCriteriaData forecastSearchCriteria,
			ProjectForecastReturnOptionsData returnOptions)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<FindProjectForecastResponse>(() =>
                        m_RESTService.FindProjectForecast(forecastSearchCriteria, returnOptions)));
		}

		/// <summary>
		/// Saves a project forecast as my search criteria.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="forecastSearchCriteria">The project forecast to be saved.</param>
		public SaveMyProjectForecastSearchCriteriaResponse SaveMyProjectForecastSearchCriteria(
			IConnection connection,
			ProjectForecastSearchCriteriaData forecastSearchCriteria)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<SaveMyProjectForecastSearchCriteriaResponse>(() =>
						m_RESTService.SaveMyProjectForecastSearchCriteria(forecastSearchCriteria)));
		}

		/// <summary>
		/// Finds my project forecast search criteria.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <returns>A transport object containing my saved project forecast search criteria.</returns>
		public FindMyProjectForecastSearchCriteriaResponse FindMyProjectForecastSearchCriteria(
			IConnection connection)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<FindMyProjectForecastSearchCriteriaResponse>(() =>
                        m_RESTService.FindMyProjectForecastSearchCriteria()));
		}

        /// <summary>
        /// Gets the project security for the login user
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="projectId">Project Id</param>
        /// <returns>
        /// Returns project security information for the defined project
        /// </returns>
        public FindMyProjectSecurityResponse GetMyProjectSecurity(IConnection connection, string projectId)
        {
            return InvokeRestService(
                    connection,
                    new ServiceCaller<FindMyProjectSecurityResponse>(() =>
                        m_RESTService.GetMyProjectSecurity(projectId)));
        }

		/// <summary>
		/// Gets the specified project.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectId">The ID of the project to get.</param>
		public FindProjectsResponse GetProject(
            IConnection connection,
			string projectId)
		{
			// A single project comes back as a FindProjectsResponse, so callers read it from the
			// result list.
			return InvokeRestService(
					connection,
					new ServiceCaller<FindProjectsResponse>(() =>
						m_RESTService.GetProject(projectId)));
		}

		/// <summary>
		/// Gets the specified project member.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectId">The ID of the project of which the contact is a member.</param>
		/// <param name="firmContactId">The ID of the FirmContact.</param>
		public FindProjectMembersResponse GetProjectMember(
            IConnection connection,
			string projectId,
			string firmContactId)
		{
			return InvokeRestService(
					connection,
                    new ServiceCaller<FindProjectMembersResponse>(() =>
						m_RESTService.GetProjectMember(projectId, firmContactId)));
		}

		/// <summary>
		/// Gets the project role type specified by the moduleId and projectRoleTypeId.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="moduleId">ID of the module of which the specified project role type is a member.</param>
		/// <param name="projectRoleTypeId">ID of the project role type.</param>
		public FindProjectRolesResponse GetProjectRoleType(
            IConnection connection,
			string moduleId,
			string projectRoleTypeId)
		{
			// The method is named for role types but calls the service's GetProjectRole.
			return InvokeRestService(
					connection,
                    new ServiceCaller<FindProjectRolesResponse>(() =>
							m_RESTService.GetProjectRole(moduleId, projectRoleTypeId)));
		}

		/// <summary>
		/// Gets the project type specified by the project type Id.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectTypeId">ID of the project type.</param>
		public FindProjectTypesResponse GetProjectType(
            IConnection connection,
			string projectTypeId)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<FindProjectTypesResponse>(() =>
                        m_RESTService.GetProjectType(projectTypeId)));
		}

		/// <summary>
        /// Returns security information for the requested projects.
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="searchCriteria">Search criteria to use to filter the results of the projects</param>
        /// <returns>
        /// Returns project security information for the defined project or projects if criteria allows it.
        /// </returns>
		public FindMyProjectSecurityResponse FindMyProjectSecurity(
            IConnection connection,
            ProjectSecuritySearchCriteriaData searchCriteria)
		{
			return InvokeRestService(
                    connection,
                    new ServiceCaller<FindMyProjectSecurityResponse>(() =>
                        m_RESTService.FindMyProjectSecurity(searchCriteria)));
		}

        /// <summary>
        /// Gets the licensed modules.
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <returns>Transport response object containing the licensed modules.</returns>
	    public GetLicensedModulesResponse GetLicensedModules(
	        IConnection connection)
	    {
	        return InvokeRestService(
                    connection,
                    new ServiceCaller<GetLicensedModulesResponse>(() =>
                        m_RESTService.GetLicensedModules()));
	    }

		#endregion
		
		#region Project Security Methods

		/// <summary>
		/// Gets the project security for the specified project.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectId">ID of the selected project.</param>
		public FindProjectSecurityResponse FindProjectSecurity(
            IConnection connection,
			string projectId)
		{
			return InvokeRestService(
					connection,
                    new ServiceCaller<FindProjectSecurityResponse>(() =>
                        m_RESTService.FindProjectSecurity(projectId)));
		}

		/// <summary>
		/// Gets the project security with the specific projectSecurityId.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectSecurityId">ID of the project security.</param>
		public FindProjectSecurityResponse GetProjectSecurity(
            IConnection connection,
			string projectSecurityId)
		{
			return InvokeRestService(
					connection,
                    new ServiceCaller<FindProjectSecurityResponse>(() => 
							m_RESTService.GetProjectSecurity(projectSecurityId)));
		}

		/// <summary>
		/// Adds the project security for the specified project and project member (user or group).
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectSecurity">Transport element containing information about project security.</param>
		public AddProjectSecurityResponse AddProjectSecurity(
            IConnection connection,
            ProjectSecurityData projectSecurity)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<AddProjectSecurityResponse>(() => 
					        m_RESTService.AddProjectSecurity(projectSecurity)));
		}

		/// <summary>
		/// Updates the project security which the specific projectSecurityId.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectSecurityId">The ID of the project security.</param>
		/// <param name="projectSecurity">The transport element containing project security information.</param>
		public UpdateProjectSecurityResponse UpdateProjectSecurity(
            IConnection connection,
			string projectSecurityId,
            ProjectSecurityData projectSecurity)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<UpdateProjectSecurityResponse>(() => 
							m_RESTService.UpdateProjectSecurity(projectSecurityId, projectSecurity)));
		}

		/// <summary>
		/// Deletes the project security with the specific projectSecurityId.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
		/// <param name="projectSecurityId">The Id of the project security that needs to be deleted.</param>
		public DeleteProjectSecurityResponse DeleteProjectSecurity(
            IConnection connection,
			string projectSecurityId)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<DeleteProjectSecurityResponse>(() =>
						m_RESTService.DeleteProjectSecurity(projectSecurityId)));
		}
		#endregion

		#region Rarely Used Routines

		/// <summary>
		/// A utility routine which gets nomenclature values and retruns the values
		/// by a property called ProjectNomenclatureType.Token.
		/// </summary>
		/// <param name="connection">The connection information required in order to make this request.</param>
        /// <param name="searchCriteria">Project Nomenclature search criteria, containing a token and module id. If token is null all nomenclature tokens are returned.</param>
		public FindProjectNomenclatureResponse FindProjectNomenclature(
            IConnection connection,
            ProjectNomenclatureSearchCriteriaData searchCriteria)
		{
			return InvokeRestService(
					connection,
					new ServiceCaller<FindProjectNomenclatureResponse>(() =>
                        m_RESTService.FindProjectNomenclature(searchCriteria)));
		}
		#endregion
	}
}
