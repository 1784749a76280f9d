/*
 * Implements each project operation as a thin adapter. The route, query or body arguments are
 * packed into a per-operation parameters object and passed, with the operation name, to
 * ExecuteRequestAndToken inherited from BaseService, typed by the implementation class, the
 * parameters type and the response type. GetLicensedModules and
 * FindMyProjectForecastSearchCriteria take no input and use ExecuteTokenOnly instead. GetProject,
 * GetProjectConstant, GetProjectMember, GetProjectRole, GetProjectType, GetProjectSecurity and
 * GetMyProjectSecurity build an Id-filtered search and accept exactly one match, rewriting the
 * error code when zero or several come back. Several of these getters call the public Find methods
 * of this class, so a change to a Find method also reaches its getter. The class holds no fields
 * of its own.
 */
using ZalsaRen.InterAction.API.Transport;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;
using System.ServiceModel;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService;
using ZalsaRen.InterAction.API.Common;


namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// Implements the InterAction Project API service contract.
    /// </summary>
    /// <remarks>The service is decorated with the ServiceBehavior attribute to enable generation of a typed service client.</remarks>
    [ServiceBehavior(Name = "ProjectService", Namespace = "http://www.services.example/v1.0/API/WebServer")]
    public class ProjectService : BaseService, IProjectService
    {
        /// <summary>
        /// Both arguments are copied into the parameters object unchanged, so a null from the query
        /// string reaches the implementation class as null. GetProjectType also calls this method,
        /// passing an Id-only criteria.
        /// </summary>
        public FindProjectTypesResponse FindProjectTypes(ProjectTypeSearchCriteriaData projectTypeSearchCriteria,
                                                         ProjectTypeReturnOptionsData projectTypeReturnOptions)
        {
            var parameters = new FindProjectTypesImpl.Parameters
            {
                SearchCriteria = projectTypeSearchCriteria,
                ReturnOptions = projectTypeReturnOptions
            };

            // The string names the operation and matches the contract's Action. The three type
            // arguments select the implementation class, its parameters type and the response type
            // that comes back.
            var response = ExecuteRequestAndToken<FindProjectTypesImpl, FindProjectTypesImpl.Parameters, FindProjectTypesResponse>("FindProjectTypes", parameters);
            response.GetType().ToString();
            return response;
        }

        /// <summary>
        /// Serves the route directly and is also called by GetProjectRole. moduleId comes from the
        /// URI path and travels beside the criteria, not inside it.
        /// </summary>
        public FindProjectRolesResponse FindProjectRoles(string moduleId,
                                                         ProjectRoleSearchCriteriaData projectRoleSearchCriteria)
        {
            var parameters = new FindProjectRolesImpl.Parameters
            {
                ModuleId = moduleId,
                SearchCriteria = projectRoleSearchCriteria
            };

            var response = ExecuteRequestAndToken<FindProjectRolesImpl, FindProjectRolesImpl.Parameters, FindProjectRolesResponse>("FindProjectRoles", parameters);
            response.GetType().ToString();
            return response;
        }

        public FindProjectConstantsResponse FindProjectConstants(ProjectConstantSearchCriteriaData projectConstantSearchCriteria)
        {
            var parameters = new FindProjectConstantsImpl.Parameters
            {
                SearchCriteria = projectConstantSearchCriteria
            };

            var response = ExecuteRequestAndToken<FindProjectConstantsImpl, FindProjectConstantsImpl.Parameters, FindProjectConstantsResponse>("FindProjectConstants", parameters);
            response.GetType().ToString();
            return response;
        }

        /// <summary>
        /// The two path segments become a search criteria so that the lookup can reuse
        /// FindProjectConstantsImpl.Parameters, but the call runs GetProjectConstantImpl rather
        /// than the find implementation.
        /// </summary>
        public FindProjectConstantsResponse GetProjectConstant(string constantId, string projectTypeId)
        {
            var parameters = new FindProjectConstantsImpl.Parameters
            {
                SearchCriteria = new ProjectConstantSearchCriteriaData
                                {
                                    Id = constantId,
                                    ProjectTypeId = projectTypeId
                                }
            }; 
            
            var response = ExecuteRequestAndToken<GetProjectConstantImpl, FindProjectConstantsImpl.Parameters, FindProjectConstantsResponse>("GetProjectConstant", parameters);

            // The response is returned untouched when the list is null, when the call already
            // failed, or when exactly one constant matched. Only a successful call with zero or
            // several matches reaches the rewrite below.
            if ((response.ProjectConstants == null) || (response.ErrorCode != ErrorCode.NoError) || (response.ProjectConstants.Count == 1))
            {
                return response;
            }
            // The count chooses the code. For example, 2 matches give
            // MultipleRecordsMatchedNothingReturned and 0 matches give InputIdNotFoundInDatabase.
            // Every single-item getter in this class repeats this pattern.
            response.ErrorCode = response.ProjectConstants.Count > 1
            ? ZalsaRen.InterAction.API.Common.ErrorCode.MultipleRecordsMatchedNothingReturned
            : ZalsaRen.InterAction.API.Common.ErrorCode.InputIdNotFoundInDatabase;
            //We'll make sure that the constantId is added to the Error Details if we get to this point:
            return AddErrorDetails(response, "constantId", constantId);
        }

        /// <summary>
        /// The four query-bound arguments go into the parameters as they arrive; pageContext
        /// travels as PagingOptions.
        /// </summary>
        public FindProjectsResponse FindProjects(ProjectSearchCriteriaData projectSearchCriteria,
                                                 ProjectAdvancedSearchCriteriaData projectAdvancedSearchCriteria,
                                                 ProjectReturnOptionsData returnOptions,
                                                 PageContextData pageContext)
        {
            var parameters = new FindProjectsImpl.Parameters
            {
                SearchCriteria = projectSearchCriteria,
                AdvancedSearchCriteria = projectAdvancedSearchCriteria,
                ReturnOptions = returnOptions,
                PagingOptions = pageContext
            };

            var response = ExecuteRequestAndToken<FindProjectsImpl, FindProjectsImpl.Parameters, FindProjectsResponse>("FindProjects", parameters);
            response.GetType().ToString();
            return response;
        }

        /// <summary>
        /// Builds an Id-only search and turns on IncludeAllFields and IncludeProjectTypes, so the
        /// single project is requested with all fields. FindProjects, by contrast, uses whatever
        /// return options the caller sends.
        /// </summary>
        public FindProjectsResponse GetProject(string projectId)
        {
            var parameters = new FindProjectsImpl.Parameters
            {
                SearchCriteria = new ProjectSearchCriteriaData
                {                   
                    Id = projectId
                },
                ReturnOptions = new ProjectReturnOptionsData
                {
                    IncludeAllFields = true,
                    IncludeProjectTypes = true
                }
            };

            // Runs GetProjectImpl with the FindProjects parameter type, so the criteria have the
            // same shape as in the search operation.
            var response = ExecuteRequestAndToken<GetProjectImpl, FindProjectsImpl.Parameters, FindProjectsResponse>("GetProject", parameters);

            // Same one-match rule as GetProjectConstant: a null list, an existing error or exactly
            // one project is returned as it is.
            if ((response.Projects == null) || (response.ErrorCode != ErrorCode.NoError) || (response.Projects.Count == 1))
            {    
                return response;
            }
            // Zero projects map to InputIdNotFoundInDatabase and two or more to
            // MultipleRecordsMatchedNothingReturned, and projectId is recorded in the error
            // details.
            response.ErrorCode = response.Projects.Count > 1
            ? ZalsaRen.InterAction.API.Common.ErrorCode.MultipleRecordsMatchedNothingReturned
            : ZalsaRen.InterAction.API.Common.ErrorCode.InputIdNotFoundInDatabase;
            //We'll make sure that the projectId is added to the Error Details if we get to this point:
            return AddErrorDetails(response, "projectId", projectId);
        }

        /// <summary>
        /// projectId comes from the URI path and takes the place of any ProjectId that the caller's
        /// criteria carried.
        /// </summary>
        public FindProjectMembersResponse FindProjectMembers(string projectId, ProjectMemberSearchCriteriaData projectMemberSearchCriteria,
                                                             ProjectMemberReturnOptionsData returnOptions, PageContextData pageContext)
        {
            var parameters = new FindProjectMembersImpl.Parameters
            {
                SearchCriteria = projectMemberSearchCriteria,
                ReturnOptions = returnOptions,
                PagingOptions = pageContext
            };

            // A request with no criteria still needs an object to hold the path's projectId, so an
            // empty one is created here.
            if (parameters.SearchCriteria == null)
            {
                parameters.SearchCriteria = new ProjectMemberSearchCriteriaData();
            }
            // Assigned after the null check so that the route value always wins. GetProjectMember
            // depends on this even though it already sets the same id.
            parameters.SearchCriteria.ProjectId = projectId;

            var response = ExecuteRequestAndToken<FindProjectMembersImpl, FindProjectMembersImpl.Parameters, FindProjectMembersResponse>("FindProjectMembers", parameters);
            response.GetType().ToString();
            return response;
        }

        /// <summary>
        /// Calls the public FindProjectMembers with new, empty return options and page context, so
        /// their defaults are left to the implementation.
        /// </summary>
        public FindProjectMembersResponse GetProjectMember(string projectId, string firmContactId)
        {
            // The contact id is wrapped in a one-element list because the member search filters on
            // a list of contact ids.
            var contactIds = new List<string> {firmContactId};
            
            var response = FindProjectMembers(projectId,
                new ProjectMemberSearchCriteriaData
                {
                    ProjectId = projectId,
                    ContactIds = contactIds
                },
                new ProjectMemberReturnOptionsData(),
                new PageContextData());

            // A null list, an error, or exactly one member returns the response unchanged.
            if ((response.ProjectMembers == null) || (response.ErrorCode != ErrorCode.NoError) || (response.ProjectMembers.Count == 1))
            {
                return response;
            }

            // Zero matches give InputIdNotFoundInDatabase and two or more give
            // MultipleRecordsMatchedNothingReturned. The details record firmContactId, not
            // projectId.
            response.ErrorCode = response.ProjectMembers.Count > 1
            ? ZalsaRen.InterAction.API.Common.ErrorCode.MultipleRecordsMatchedNothingReturned
            : ZalsaRen.InterAction.API.Common.ErrorCode.InputIdNotFoundInDatabase;
            //We'll make sure that the firmContactId is added to the Error Details if we get to this point:
            return AddErrorDetails(response, "firmContactId", firmContactId);            
        }

        /// <summary>
        /// Finds the field definitions for Projects that conform to the specified search criteria.
        /// </summary>
        /// <param name="serverProjectFieldDefinitionSearchCritieria">Contains parameters that define the search criteria by which to filter the result</param>
        /// <returns>
        /// Response that contain:
        /// 1) A list of project field definitions that match the specified search criteria
        /// 2) Informational, warning and error messages
        /// </returns>
        public FindProjectFieldDefinitionsResponse FindProjectFieldDefinitions(ProjectFieldDefinitionSearchCriteriaData serverProjectFieldDefinitionSearchCritieria)
        {
            var parameters = new FindProjectFieldDefinitionsImpl.Parameters
            {
                SearchCriteria = serverProjectFieldDefinitionSearchCritieria
            };

            // Unlike the single-item getters, this response is returned with no check on how many
            // definitions matched.
            var response = ExecuteRequestAndToken<FindProjectFieldDefinitionsImpl, FindProjectFieldDefinitionsImpl.Parameters, FindProjectFieldDefinitionsResponse>("FindProjectFieldDefinitions", parameters);
            return response;
        }

        /// <summary>
        /// The project is passed on as received. Any client-supplied ProjectId travels inside the
        /// body rather than in the URI.
        /// </summary>
        public AddProjectResponse AddProject(ProjectData project)
        {
            var parameters = new AddProjectImpl.Parameters
            {
                Project = project
            };

            var response = ExecuteRequestAndToken<AddProjectImpl, AddProjectImpl.Parameters, AddProjectResponse>("AddProject", parameters);
            return response;
        }

        public UpdateProjectResponse UpdateProject(string projectId, ProjectData project)
        {
            // The path id and the body are carried in separate fields. Relating the two is left to
            // UpdateProjectImpl.
            var parameters = new UpdateProjectImpl.Parameters
                                 {
                                     Project = project,
                                     Id = projectId
                                 };

            var response = ExecuteRequestAndToken<UpdateProjectImpl, UpdateProjectImpl.Parameters, UpdateProjectResponse>("UpdateProject", parameters);
            return response;
        }

        public DeleteProjectResponse DeleteProject(string projectId)
        {
            // Only the path id is sent, and the response is returned without inspection.
            var parameters = new DeleteProjectImpl.Parameters
                                 {
                                     ProjectId = projectId
                                 };
            var response = ExecuteRequestAndToken<DeleteProjectImpl, DeleteProjectImpl.Parameters, DeleteProjectResponse>("DeleteProject", parameters);
            return response;
        }

        public AddContactToProjectResponse AddContactToProject(string projectId, string firmContactId, List<string> roleIds, string responsibility)
        {
            // The path ids and the optional responsibility are copied straight in. Role ids need
            // conversion, so they are handled separately below.
            var parameters = new AddContactToProjectImpl.Parameters
            {
                ProjectId = projectId,
                FirmContactId = firmContactId,
                Responsibility = responsibility
            };

            // A null or empty list leaves RoleIds at whatever the Parameters type starts with,
            // instead of assigning an empty converted list.
            if (roleIds != null && roleIds.Count > 0)
            {
                // Each string goes through DomainId.Parse before the request runs, so the
                // implementation receives typed ids. ConvertAll keeps the order: a list of two
                // strings yields two DomainId values in the same positions.
                parameters.RoleIds = roleIds.ConvertAll(strRoleId => DomainId.Parse(strRoleId));
            }

            var response = ExecuteRequestAndToken<AddContactToProjectImpl, AddContactToProjectImpl.Parameters, AddContactToProjectResponse>("AddContactToProject", parameters);
            return response;
        }

        public AddContactsToProjectResponse AddContactsToProject(string projectId, List<NewProjectMemberData> contacts)
        {
            // The contacts list is forwarded whole, so a null or empty list reaches the
            // implementation unchanged.
            var parameters = new AddContactsToProjectImpl.Parameters
            {
                ProjectId = projectId,
                Contacts = contacts
            };

            var response = ExecuteRequestAndToken<AddContactsToProjectImpl, AddContactsToProjectImpl.Parameters, AddContactsToProjectResponse>("AddContactsToProject", parameters);
            return response;
        }

        public RemoveContactFromProjectResponse RemoveContactFromProject(string projectId, string contactId, bool archive)
        {
            // This operation takes a nested Request type instead of Parameters. archive is bound
            // from the last URI segment.
            var request = new RemoveContactFromProjectImpl.Request
            {
                ProjectId = projectId,
                ContactId = contactId,
                Archive = archive
            };

            var response = ExecuteRequestAndToken<RemoveContactFromProjectImpl, RemoveContactFromProjectImpl.Request, RemoveContactFromProjectResponse>("RemoveContactFromProject", request);
            return response;
        }

        public UpdateProjectMemberResponse UpdateProjectMember(string projectId, string contactId, ProjectMemberData projectMember)
        {
            // The member data and both path ids are sent side by side, so the body does not have
            // to repeat the ids.
            var parameters = new UpdateProjectMemberImpl.Parameters
            {             
                ProjectMemberToUpdate = projectMember,
                ContactId = contactId,
                ProjectId = projectId
            };

            var response = ExecuteRequestAndToken<UpdateProjectMemberImpl, UpdateProjectMemberImpl.Parameters, UpdateProjectMemberResponse>("UpdateProjectMember", parameters);
            return response;
        }

        public FindProjectRelationshipsResponse FindProjectRelationships(ProjectRelationshipSearchCriteriaData searchCriteria, ProjectRelationshipReturnOptionsData returnOptions)
        {
            // Filled by assignment rather than an initializer; the resulting object is the same.
            var parameters = new FindProjectRelationshipsImpl.Parameters();
            parameters.SearchCriteria = searchCriteria;
            parameters.ReturnOptions = returnOptions;

            var response = ExecuteRequestAndToken<FindProjectRelationshipsImpl, FindProjectRelationshipsImpl.Parameters, FindProjectRelationshipsResponse>("FindProjectRelationships", parameters);
            return response;
        }

        public FindProjectRolesResponse GetProjectRole(string moduleId, string projectRoleId)
        {
            // The role is looked up through FindProjectRoles with an Id-only criteria, so module
            // handling stays in that method's path.
            var searchCriteria = new ProjectRoleSearchCriteriaData
            {
                Id = projectRoleId
            };            

            var response = FindProjectRoles(moduleId, searchCriteria);

            // Same single-match check as the other getters.
            if ((response.ProjectRoles == null) || (response.ErrorCode != ErrorCode.NoError) || (response.ProjectRoles.Count == 1))
            {
                return response;
            }
            // projectRoleId goes into the error details when zero or several roles match.
            response.ErrorCode = response.ProjectRoles.Count > 1
            ? ZalsaRen.InterAction.API.Common.ErrorCode.MultipleRecordsMatchedNothingReturned
            : ZalsaRen.InterAction.API.Common.ErrorCode.InputIdNotFoundInDatabase;
            //We'll make sure that the the projectRoleId is added to the Error Details if we get to this point:
            return AddErrorDetails(response, "projectRoleId", projectRoleId);                        
        }

        public FindProjectTypesResponse GetProjectType(string projectTypeId)
        {
            // An Id-only criteria is paired with new default return options, so whatever defaults
            // FindProjectTypesImpl applies also hold here.
            var searchCriteria = new ProjectTypeSearchCriteriaData
                {
                    Id = projectTypeId
                };
            var returnOptions = new ProjectTypeReturnOptionsData();

            var response = FindProjectTypes(searchCriteria, returnOptions);

            // Same single-match check as the other getters.
            if ((response.ProjectTypes == null) || (response.ErrorCode != ErrorCode.NoError) || (response.ProjectTypes.Count == 1))
            {
                return response;
            }
            // projectTypeId is recorded in the details when the count is zero or above one.
            response.ErrorCode = response.ProjectTypes.Count > 1
            ? ZalsaRen.InterAction.API.Common.ErrorCode.MultipleRecordsMatchedNothingReturned
            : ZalsaRen.InterAction.API.Common.ErrorCode.InputIdNotFoundInDatabase;
            //We'll make sure that the the projectTypeId is added to the Error Details if we get to this point:
            return AddErrorDetails(response, "projectTypeId", projectTypeId);                        
        }

        public FindProjectForecastResponse FindProjectForecast(ProjectForecastSearchCriteriaData criteria, ProjectForecastReturnOptionsData returnOptions)
        {
            // Both arguments are forwarded as they arrive, with no check on the result count.
            var parameters = new FindProjectForecastImpl.Parameters
            {
                ReturnOptions = returnOptions,
                SearchCriteria = criteria
            };

            var response = ExecuteRequestAndToken<FindProjectForecastImpl, FindProjectForecastImpl.Parameters, FindProjectForecastResponse>("FindProjectForecast", parameters);
            return response;
        }

        public AddProjectRelationshipResponse AddProjectRelationship(ProjectRelationshipData projectRelationship)
        {
            // The relationship object is forwarded unchanged; any client-supplied Id travels
            // inside it.
            var parameters = new AddProjectRelationshipImpl.Parameters
            {
                ProjectRelationship = projectRelationship
            };

            var response = ExecuteRequestAndToken<AddProjectRelationshipImpl, AddProjectRelationshipImpl.Parameters, AddProjectRelationshipResponse>("AddProjectRelationship", parameters);

            return response;
        }

        public DeleteProjectRelationshipResponse DeleteProjectRelationship(string projectId, string relatedProjectId, string projectRelationshipTypeId)
        {
            // The three path segments are rebuilt into a ProjectRelationshipData, with the type
            // reduced to its Id, so the delete works on the same data type that
            // AddProjectRelationship accepts.
            var parameters = new DeleteProjectRelationshipImpl.Parameters
            {
                ProjectRelationship = new ProjectRelationshipData
                {
                    ProjectId = projectId,
                    RelatedProjectId = relatedProjectId,
                    ProjectRelationshipType = new ProjectRelationshipTypeData
                    {
                        Id = projectRelationshipTypeId
                    }
                } 
            };
            var response = ExecuteRequestAndToken<DeleteProjectRelationshipImpl, DeleteProjectRelationshipImpl.Parameters, DeleteProjectRelationshipResponse>("DeleteProjectRelationship", parameters);

            return response;
        }

        /// <summary>
        /// Retrieves the nomenclatures for a project.
        /// </summary>
        /// <param name="moduleId">The Module Id</param>
        /// <param name="token">The API token returned from login that represents the system user.</param>
        /// <returns>
        /// Response that contains:
        /// 1) ProjectNomenclatureData structure containing project nomenclatures.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        public GetProjectNomenclatureResponse GetProjectNomenclature(string moduleId, string token)
        {
            // The token arrives as a URI segment and is handed to the implementation beside the
            // module id.
            var parameters = new GetProjectNomenclatureImpl.Parameters
            {
                ModuleId = moduleId,
                Token = token
            };

            var response = ExecuteRequestAndToken<GetProjectNomenclatureImpl, GetProjectNomenclatureImpl.Parameters, GetProjectNomenclatureResponse>("GetProjectNomenclature", parameters);

            // A missing nomenclature or a failed call returns the response directly.
            if ((response.Nomenclature == null) || (response.ErrorCode != ErrorCode.NoError))
            {
                return response;
            }
            // Otherwise the response passes through AddErrorDetails with no parameter name or
            // value.
            return AddErrorDetails(response);                        
        }

        /// <summary>
        /// Gets a list of modules the current licensee has licenses for.
        /// </summary>
        /// <returns>
        /// Response containing list of licensed modules on success, or error information on failure.
        /// </returns>
        public GetLicensedModulesResponse GetLicensedModules()
        {
            // No parameters object is built: ExecuteTokenOnly takes only the implementation and
            // response types plus the operation name.
            var response = ExecuteTokenOnly<GetLicensedModulesImpl, GetLicensedModulesResponse>("GetLicensedModules");

            return response;
        }

        public FindMyProjectForecastSearchCriteriaResponse FindMyProjectForecastSearchCriteria()
        {
            // Takes no arguments, so the operation name is the only input passed along.
            var response = ExecuteTokenOnly<FindMyProjectForecastSearchCriteriaImpl, FindMyProjectForecastSearchCriteriaResponse>("FindMyProjectForecastSearchCriteria");
            return response;
        }

        public SaveMyProjectForecastSearchCriteriaResponse SaveMyProjectForecastSearchCriteria(ProjectForecastSearchCriteriaData requestCriteria)
        {
            // The posted criteria are stored as ProjectForecastSearchCriteria; no user id is
            // passed in from the arguments.
            var parameters = new SaveMyProjectForecastSearchCriteriaImpl.Parameters
            {
                ProjectForecastSearchCriteria = requestCriteria
            };

            var response = ExecuteRequestAndToken<SaveMyProjectForecastSearchCriteriaImpl, SaveMyProjectForecastSearchCriteriaImpl.Parameters, SaveMyProjectForecastSearchCriteriaResponse>("SaveMyProjectForecastSearchCriteria", parameters);
            return response;
        }

        /// <summary>
        /// Finds security access rights for the given user and project.
        /// </summary>
        /// <param name="projectId">project Id</param>
        /// <returns>Response containing ProjectSecurity access rights</returns>
        public FindMyProjectSecurityResponse GetMyProjectSecurity(string projectId)
        {
            // The one project id is wrapped in a list and sent through FindMyProjectSecurity, so
            // the lookup follows the same path as the POST search.
            var searchCriteria = new ProjectSecuritySearchCriteriaData
                                 {
                                     ProjectIds = new List<string>() {projectId}
                                 };
            var response = FindMyProjectSecurity(searchCriteria);
            
            // A null list, an error, or exactly one access-rights entry returns as it is.
            if ((response.MyProjectAccessRights == null) || (response.ErrorCode != ErrorCode.NoError) || (response.MyProjectAccessRights.Count == 1))
            {
                return response;
            }

            // Zero entries give InputIdNotFoundInDatabase and several give
            // MultipleRecordsMatchedNothingReturned, and projectId is added to the details.
            response.ErrorCode = response.MyProjectAccessRights.Count > 1 ? ErrorCode.MultipleRecordsMatchedNothingReturned : ErrorCode.InputIdNotFoundInDatabase;

            return AddErrorDetails(response, "projectId", projectId);            
        }

        public FindMyProjectSecurityResponse FindMyProjectSecurity(ProjectSecuritySearchCriteriaData searchCriteria)
        {
            // The criteria are forwarded unchanged, and the result is returned without a count
            // check.
            var parameters = new FindMyProjectSecurityImpl.Parameters
                             {
                                 SearchCriteria = searchCriteria,
                             };

            return ExecuteRequestAndToken<FindMyProjectSecurityImpl,
                FindMyProjectSecurityImpl.Parameters, FindMyProjectSecurityResponse>(
                "FindMyProjectSecurity", parameters);
        }

        public FindProjectSecurityResponse FindProjectSecurity(string projectId)
        {
            // Takes a single project id, yet returns the implementation's response directly with
            // no single-match check.
            var parameters = new FindProjectSecurityImpl.Parameters
                             {
                                 ProjectId = projectId,
                             };

            return ExecuteRequestAndToken<FindProjectSecurityImpl,
                FindProjectSecurityImpl.Parameters, FindProjectSecurityResponse>(
                "FindProjectSecurity", parameters);
        }

        public FindProjectSecurityResponse GetProjectSecurity(string projectSecurityId)
        {
            // Looks up one entry by its id, then applies the same zero-or-many rejection as the
            // other getters.
            var parameters = new GetProjectSecurityImpl.Parameters
                             {
                                 Id = projectSecurityId,
                             };


            FindProjectSecurityResponse response = ExecuteRequestAndToken<GetProjectSecurityImpl,
                GetProjectSecurityImpl.Parameters, FindProjectSecurityResponse>(
                "GetProjectSecurity", parameters);
            // A null list, an error, or exactly one entry returns the response unchanged.
            if ((response.ProjectSecurityList == null) || (response.ErrorCode != ErrorCode.NoError) || (response.ProjectSecurityList.Count == 1))
            {
                return response;
            }

            // projectSecurityId is recorded in the details when zero or several entries come back.
            response.ErrorCode = response.ProjectSecurityList.Count > 1 ? ErrorCode.MultipleRecordsMatchedNothingReturned : ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "projectSecurityId", projectSecurityId);            
        }

        public AddProjectSecurityResponse AddProjectSecurity(ProjectSecurityData projectSecurity)
        {
            // The security data is forwarded unchanged, and the response comes straight back.
            var parameters = new AddProjectSecurityImpl.Parameters
                             {
                                 ProjectSecurity = projectSecurity,
                             };

            return ExecuteRequestAndToken<AddProjectSecurityImpl,
                AddProjectSecurityImpl.Parameters, AddProjectSecurityResponse>(
                "AddProjectSecurity", parameters);
        }

        public UpdateProjectSecurityResponse UpdateProjectSecurity(string projectSecurityId, ProjectSecurityData projectSecurity)
        {
            // The path id and the body go into separate fields of the parameters.
            var parameters = new UpdateProjectSecurityImpl.Parameters
                             {
                                 Id = projectSecurityId,
                                 ProjectSecurity = projectSecurity,
                             };

            return ExecuteRequestAndToken<UpdateProjectSecurityImpl,
                UpdateProjectSecurityImpl.Parameters, UpdateProjectSecurityResponse>(
                "UpdateProjectSecurity", parameters);
        }

        public DeleteProjectSecurityResponse DeleteProjectSecurity(string projectSecurityId)
        {
            // Only the path id is sent.
            var parameters = new DeleteProjectSecurityImpl.Parameters
                             {
                                 Id = projectSecurityId,
                             };

            return ExecuteRequestAndToken<DeleteProjectSecurityImpl,
                DeleteProjectSecurityImpl.Parameters, DeleteProjectSecurityResponse>(
                "DeleteProjectSecurity", parameters);
        }

        /// <summary>
        /// Finds project nomenclatures that conform to the specified search criteria.
        /// </summary>
        /// <param name="projectNomenclatureSearchCriteria">Contains parameters that define the search criteria.</param>
        /// <returns>
        /// Response that contain:
        /// 1) A list of project nomenclatures that match the specified search criteria.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        public FindProjectNomenclatureResponse FindProjectNomenclature(ProjectNomenclatureSearchCriteriaData projectNomenclatureSearchCriteria)
        {
            // The criteria object is forwarded unchanged, and the response is returned without
            // inspection.
            var parameters = new FindProjectNomenclatureImpl.Parameters
            {
                SearchCriteria = projectNomenclatureSearchCriteria
            };

            var response = ExecuteRequestAndToken<FindProjectNomenclatureImpl, FindProjectNomenclatureImpl.Parameters, FindProjectNomenclatureResponse>("FindProjectNomenclature", parameters);
            return response;
        }


    }
}
