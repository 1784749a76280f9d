using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// Contract for the project web service: every operation is exposed over both SOAP and REST
    /// with JSON bodies, and each carries its own request inspector and error handler attributes.
    /// The Action and Name values must stay fixed, because clients and the attribute pairs are
    /// keyed to them. ReplyAction "*" lets any reply action pass, so every operation can return its
    /// own response type through one contract.
    /// </summary>
    [ServiceContract(Name = "ProjectService", Namespace = "http://www.services.example/v1.0/API/WebServer")]
    public interface IProjectService
    {
        /// <summary>
        /// Finds project types that conform to the specified search criteria and return options.
        /// </summary>
        /// <param name="projectTypeSearchCriteria">Contains parameters that define the search criteria by which to filter the results.</param>
        /// <param name="projectTypeReturnOptions">Contains parameters that define what data will be included/excluded from the results.</param>
        /// <returns>
        /// Response that contain:
        /// 1) A list of project types that match the specified search criteria.
        /// 2) Return option defaults used by the service.
        /// 3) Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures </a>
        /// </Remarks>
        [OperationContract(Action = "FindProjectTypes", Name = "FindProjectTypes", ReplyAction = "*")]
        [FindProjectTypesRequestInspectorAttribute]
        [FindProjectTypesErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projecttypes",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectTypesResponse FindProjectTypes(ProjectTypeSearchCriteriaData projectTypeSearchCriteria,
                                                ProjectTypeReturnOptionsData projectTypeReturnOptions);

        /// <summary>
        /// Finds project roles for the specified module ID that conform to the specified search criteria and return options.
        /// </summary>
        /// <param name="moduleId">The ID of a module that has its own public and internal project role definitions (the only one currently defined is "Firm").</param>
        /// <param name="projectRoleSearchCriteria">Contains parameters that define the search criteria by which to filter the results.</param>
        /// <returns>
        /// Response that contain:
        /// 1) A list of project role definitions that match the specified search criteria.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// <para>For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.</para>
        /// <para>Note that project roles will only be returned for public modules or for Modules that are licensed to the user (if the Public RIDERs are on).</para>
        /// </Remarks>
        [OperationContract(Action = "FindProjectRoles", Name = "FindProjectRoles", ReplyAction = "*")]
        [FindProjectRolesRequestInspectorAttribute]
        [FindProjectRolesErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/{moduleId}/projectroles",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectRolesResponse FindProjectRoles(string moduleId,
                                                  ProjectRoleSearchCriteriaData projectRoleSearchCriteria);

        /// <summary>
        /// Finds project constant definitions that conform to the specified search criteria.
        /// </summary>
        /// <param name="projectConstantSearchCriteria">Contains parameters that define the search criteria by which to filter the results.</param>
        /// <returns>
        /// Response that contain:
        /// 1) A list of project constant definitions that match the specified search criteria.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "FindProjectConstants", Name = "FindProjectConstants", ReplyAction = "*")]
        [FindProjectConstantsRequestInspectorAttribute]
        [FindProjectConstantsErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projectconstants",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectConstantsResponse FindProjectConstants(ProjectConstantSearchCriteriaData projectConstantSearchCriteria);


        /// <summary>
        /// Gets the project constant that conforms to the specified id.
        /// </summary>
        /// <param name="constantId">Specifies the id of the project constant to retrieve.</param>
        /// <param name="projectTypeId">Specifies the id of the project to retrieve the constant for.</param>
        /// <returns>
        /// Response that contain:
        /// 1) The found project constant.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "GetProjectConstant", Name = "GetProjectConstant", ReplyAction = "*")]
        [GetProjectConstantRequestInspectorAttribute]
        [GetProjectConstantErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projectconstants/{constantId}/{projectTypeId}",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectConstantsResponse GetProjectConstant(string constantId, string projectTypeId);

        /// <summary>
        /// Finds projects that conform to the specified search criteria, advanced search criteria, dynamic filters, and return options.
        /// </summary>
        /// <param name="projectSearchCriteria">Contains parameters that define the search criteria by which to filter the results.</param>
        /// <param name="projectAdvancedSearchCriteria">Contains parameters that define the advanced search criteria by which to filter the results.</param>
        /// <param name="returnOptions">Contains parameters that define what data will be included/excluded from the results.</param>
        /// <param name="pageContext">Contains parameters that indicate which page of records to retrieve and how many records should be in a page.</param>
        /// <returns>
        /// Response that contain:
        /// 1) A list of projects that match the specified search criteria.
        /// 2) Return option defaults used by the service.
        /// 3) A PageContext containing paging information applicable to the returned PageData.
        /// 4) Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// 
        /// <para>Notes: The list of returned projects are sorted by title.</para>
        /// </Remarks>        
        [OperationContract(Action = "FindProjects", Name = "FindProjects", ReplyAction = "*")]
        [FindProjectsRequestInspector]
        [FindProjectsErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectsResponse FindProjects(ProjectSearchCriteriaData projectSearchCriteria,
                                          ProjectAdvancedSearchCriteriaData projectAdvancedSearchCriteria,
                                          ProjectReturnOptionsData returnOptions,
                                          PageContextData pageContext);

        /// <summary>
        /// Gets the project that conforms to the specified ID.
        /// </summary>
        /// <param name="projectId">The ID of the project to retrieve</param>
        /// <returns>
        /// Response that contain:
        /// 1) The project that matches the specified input.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        [OperationContract(Action = "GetProject", Name = "GetProject", ReplyAction = "*")]
        [GetProjectRequestInspector]
        [GetProjectErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectsResponse GetProject(string projectId);

        /// <summary>
        /// Finds project members that conform to the specified search criteria.
        /// </summary>
        /// <param name="projectId">The ID of the project to find project members for</param>
        /// <param name="projectMemberSearchCriteria">Contains parameters that define the search criteria by which to filter the result</param>
        /// <param name="returnOptions">Contains parameters that define what data will be included/excluded from the results</param>
        /// <param name="pageContext">Contains parameters that indicate which page of projects to retrieve and how many projects should be in a page</param>
        /// <returns>
        /// Response that contain:
        /// 1) A list of project members that match the specified search criteria.
        /// 2) Return option defaults used by the service.
        /// 3) A PageContext containing paging information applicable to the returned PageData.
        /// 4) Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a>
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// 
        /// Notes: If no project title is provided in the projectMemberSearchCriteria, then the list of returned project members is sorted by project title. 
        /// Otherwise, the title is used to filter project members by project title.
        /// </Remarks>
        [OperationContract(Action = "FindProjectMembers", Name = "FindProjectMembers", ReplyAction = "*")]
        [FindProjectMembersRequestInspector]
        [FindProjectMembersErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}/projectmembers",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectMembersResponse FindProjectMembers(string projectId, ProjectMemberSearchCriteriaData projectMemberSearchCriteria,
                                                      ProjectMemberReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Gets the project member that conforms to the specified ID.
        /// </summary>
        /// <param name="projectId">The ID of the project to find project members for.</param>
        /// <param name="firmContactId">The ID of the firm contact to retrieve.</param>
        /// <returns>
        /// Response that contain:
        /// 1) The project member that matches the specified input.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        [OperationContract(Action = "GetProjectMember", Name = "GetProjectMember", ReplyAction = "*")]
        [GetProjectMemberRequestInspector]
        [GetProjectMemberErrorHandler]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}/projectmembers/{firmContactId}",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectMembersResponse GetProjectMember(string projectId, string firmContactId);

        /// <summary>
        /// Finds the field definitions for Projects that conform to the specified search criteria.
        /// </summary>
        /// <param name="serverProjectFieldDefinitionSearchCritieria">Contains parameters that define the search criteria by which to filter the result</param>
        /// <returns>
        /// Response that contain:
        /// 1) A list of project field definitions that match the specified search criteria
        /// 2) Informational, warning and error messages
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "FindProjectFieldDefinitions", Name = "FindProjectFieldDefinitions", ReplyAction = "*")]
        [FindProjectFieldDefinitionsRequestInspectorAttribute]
        [FindProjectFieldDefinitionsErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projectfielddefinitions",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectFieldDefinitionsResponse FindProjectFieldDefinitions(ProjectFieldDefinitionSearchCriteriaData serverProjectFieldDefinitionSearchCritieria);

        /// <summary>
        /// Adds a project
        /// </summary>
        /// <param name="project">The project to be added. Use <see cref="ProjectData"/> structure to define the project.</param>
        /// <returns>
        /// Response that contain the ID of the newly added project and Informational, warning, and error messages.
        /// </returns>
        /// <example>
        /// The following sample code demonstrates a call to the AddProject service, note that the login service must be called prior to this:
        /// <code>
        /// const string DefaultProjectTitle = "Project Title";
        /// const string DefaultProjectTypeId = "Case";
        /// 
        /// DomainId defaultProjectId;
        /// DomainId.TryParse(ProjectId, out defaultProjectId);
        /// 
        /// var projectToCreate = new ProjectData
        /// {
        ///     Title = DefaultProjectTitle,
        ///     ProjectId = defaultProjectId,
        ///     ProjectType = new ProjectTypeData {Id = DefaultProjectTypeId}
        /// };
        /// var addProjectResponse = _project.AddProject(projectToCreate);
        /// if (addProjectResponse.ErrorCode == 0)
        ///     Console.WriteLine("Project ID: {0}", addProjectResponse.ProjectId);
        /// else
        ///     throw new ApplicationException(String.Format("Error : {0}", addProjectResponse.Messages[0].Description));
        /// </code>
        /// </example>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a>
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// 
        /// <para>To set client provided ID on the project being added, set the value of the <see cref="ProjectData.ProjectId"/> property.</para>
        /// <para>It's up to the client to insure that Ids are unique. Attempts to create a project with a duplicate ID will fail.</para>
        /// 
        /// <para>For information about Title, see <see cref="ProjectData.Title"/>.</para>
        /// <para>For information about Project Type, see <see cref="ProjectData.ProjectType"/>.</para>
        /// </Remarks>
        /// <ServiceRole>Developer</ServiceRole>
        [OperationContract(Action = "AddProject", Name = "AddProject", ReplyAction = "*")]
        [AddProjectRequestInspectorAttribute]
        [AddProjectErrorHandlerAttribute]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects",
                    RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddProjectResponse AddProject(ProjectData project);

        /// <summary>
        /// Updates a project.
        /// </summary>
        /// <param name="projectId">The id of the project to update. A value of null will throw an exception of type <see Href=
        /// "http://msdn.microsoft.com/en-us/library/system.argumentexception%28VS.80%29.aspx" >System.ArgumentException</see>.</param>
        /// <param name="project">The updated project.</param>
        /// <returns>
        /// Response that contain the ID of the update project and Informational, warning, and error messages.
        /// </returns>
        /// <example>
        /// The following sample code demonstrates a call to the UpdateProject service, note that the login service and AddProject must be called prior to this:
        /// <code>
        /// const string ProjectTitle = UpdatedProjectTitle;
        /// const string TopicNotesTitle = UpdatedTopicNotesTitle;
        /// const string FolderTitle = UpdatedFolderTitle;
        /// 
        /// try
        /// {
        ///     var projectToUpdate = ProjectAdded.Project;
        ///     projectToUpdate.Title = ProjectTitle;
        ///     projectToUpdate.Folders[0].Title = FolderTitle;
        ///     projectToUpdate.Topics[0].Title = TopicNotesTitle; 
        ///     var updateProjectResponse = _project.UpdateProject(ProjectAdded.ProjectId.ToString(), projectToUpdate);
        ///     if (updateProjectResponse.ErrorCode == 0)
        ///         Console.WriteLine("Project ID: {0}", updateProjectResponse.ProjectId);
        ///     else
        ///         throw new ApplicationException(String.Format("Error : {0}", updateProjectResponse.Messages[0].Description));
        /// }
        /// catch (Exception e)
        /// {
        ///     throw new ApplicationException(e.Message);
        /// }
        /// </code>
        /// </example>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a>
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// 
        /// <para>For information about project ID retrieval, please see <see cref="ProjectData.ProjectId"/>.</para>
        /// 
        /// <para>For information about the data to be returned, see <see cref="ProjectData"/>.</para>
        /// <para>For information about Primary organization unit, see <see cref="ProjectData.Folders"/> and <see cref="ProjectData.ProjectType"/>
        /// .</para>
        /// <para>For information about Primary, Folders and Additional categorization, see <see cref="ProjectData.Additional"/>.</para>
        /// <para>For information about Project Members, see <see cref="ProjectMemberData"/>.</para>
        /// <para>For information about Additional Details, see <see cref="ProjectData.Details"/>.</para>
        /// </Remarks>
        [OperationContract(Action = "UpdateProject", Name = "UpdateProject", ReplyAction = "*")]
        [UpdateProjectRequestInspectorAttribute]
        [UpdateProjectErrorHandlerAttribute]
        [WebInvoke(Method = "PUT", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}",
                    RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateProjectResponse UpdateProject(string projectId, ProjectData project);

        /// <summary>
        /// Deletes a project.
        /// </summary>
        /// <param name="projectId">The id of the project to delete.</param>
        /// <returns>
        /// Response that contain the ID of the deleted project and Informational, warning, and error messages.
        /// </returns>
        /// <example>
        /// The following sample code demonstrates a call to the DeleteProject service, note that the login service and AddProject must be called prior to this:
        /// <code>
        /// try
        /// {
        ///     var deleteProjectResponse = _project.DeleteProject(ProjectAdded.ProjectId.ToString());
        ///     if (deleteProjectResponse.ErrorCode == 0)
        ///       Console.WriteLine("Project ID deleted: {0}", deleteProjectResponse.ProjectId);
        ///     else
        ///       throw new ApplicationException(String.Format("Error : {0}", deleteProjectResponse.Messages[0].Description));
        /// }
        /// catch (Exception e)
        /// {
        ///     throw new ApplicationException(e.Message);
        /// }
        /// </code>
        /// </example>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a>
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// 
        /// <para>For information about project ID retrieval, please see <see cref="ProjectData.ProjectId"/>.</para>
        /// 
        /// <para>Note: When a project is deleted, any project members are deleted as well.</para>
        /// </Remarks>
        [OperationContract(Action = "DeleteProject", Name = "DeleteProject", ReplyAction = "*")]
        [DeleteProjectRequestInspectorAttribute]
        [DeleteProjectErrorHandlerAttribute]
        [WebInvoke(Method = "DELETE", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteProjectResponse DeleteProject(string projectId);

        /// <summary>
        /// Adds a new project member association to a project
        /// </summary>
        /// <param name="projectId">The ID of the project that the new contact is to be added to.</param>
        /// <param name="firmContactId">The ID of the firm contact that is to be added to the project</param>
        /// <param name="roleIds">An optional list of IDs of project roles to associate with the project member</param>
        /// <param name="responsibility">The optional responsibility of the project member</param>
        /// <returns>
        /// Response that contain a collection of project members, the total count and Informational, warning, and error messages.
        /// </returns>
        /// <example>
        /// The following sample code demonstrates a call to the AddProjectMember service, note that the login service and AddProject must be called prior to this:
        /// <code>
        /// var addProjectMemberResponse = _project.AddContactToProject(ProjectAdded.ProjectId.ToString(), ContactId.ToString(), roleIds, ResponsibilityText);
        /// if (addProjectMemberResponse.Response.ErrorCode == 0)
        /// {
        ///     Console.WriteLine("Project member added to Project ID: {0}", addProjectMemberResponse.ProjectId);
        /// }
        /// else
        /// {
        ///     throw new ApplicationException(String.Format("Error : {0}", addProjectMemberResponse.Messages[0].Description));
        /// }
        /// </code>
        /// </example>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a>
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "AddContactToProject", Name = "AddContactToProject", ReplyAction = "*")]
        [AddContactToProjectRequestInspectorAttribute]
        [AddContactToProjectErrorHandlerAttribute]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}/projectmembers/{firmContactId}",
                    RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactToProjectResponse AddContactToProject(string projectId, string firmContactId, List<string> roleIds, string responsibility);

        /// <summary>
        /// Adds new project member associations to a project
        /// </summary>
        /// <param name="projectId">The ID of the project that the new contact is to be added to.</param>
        /// <param name="contacts">A list of project members to add to the given project</param>
        /// <returns>
        /// Response that contain a collection of project members, the total count and Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a>
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "AddContactsToProject", Name = "AddContactsToProject", ReplyAction = "*")]
        [AddContactsToProjectRequestInspectorAttribute]
        [AddContactsToProjectErrorHandlerAttribute]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}/projectmembers",
                    RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactsToProjectResponse AddContactsToProject(string projectId, List<NewProjectMemberData> contacts);

        /// <summary>
        /// Removes a contact association from a project.
        /// </summary>
        /// <param name="projectId">The ID of the project.</param>
        /// <param name="contactId">The ID of the contact to remove.</param>
        /// <param name="archive">If true, the contact is archived. 
        /// If false, the contact is checked for relationships with any objects before removal. Archived contacts are unaffected.
        /// </param>
        /// <returns>
        /// Response that contain the <i>Project ID</i> and <i>Contact ID</i> and Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a>
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "RemoveContactFromProject", Name = "RemoveContactFromProject", ReplyAction = "*")]
        [RemoveContactFromProjectRequestInspector]
        [RemoveContactFromProjectErrorHandler]
        [WebInvoke(Method = "DELETE", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}/projectmembers/{contactId}/{archive}",
                   RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RemoveContactFromProjectResponse RemoveContactFromProject(string projectId, string contactId, bool archive);

        /// <summary>
        /// Updates a project member that conform to the specified search criteria.
        /// </summary>
        /// <param name="projectId">The id of the project to update.</param>
        /// <param name="contactId">The id of the contact to update.</param>
        /// <param name="projectMember">The project member object data.</param>
        /// <returns>
        /// Response that contain a collection of project members, the total count, and Informational, warning, and error messages.
        /// </returns>
        /// <example>
        /// The following sample code demonstrates a call to the UpdateProjectMember service, note that the login service and AddContactToProject must be called prior to this:
        /// <code>
        /// const string ResponsibilityText = "Lead Counsel";
        /// var ProjectMemberToUpdate = (FirmContactData)            
        ///         _spp.GetObject(new FirmContactData().DomainObjectClassId, ContactId).First();
        /// var responsibilities = ProjectMemberToUpdate.Responsibilities;
        /// var updatedResponsibilities = responsibilities + ' ' + ResponsibilityText;
        ///    
        /// var projectMemberToUpdate = new ProjectMemberData
        /// {
        ///     Responsibility = updatedResponsibilities            };
        /// const string projectIdParameter = "projectId";
        /// const string firmContactIdParameter = "firmContactId";
        ///
        /// var updateProjectMemberResponse = _project.UpdateProjectMember(ProjectId, ContactId, projectMemberToUpdate);
        /// if (updateProjectMemberResponse.ErrorCode == 0)
        ///         Console.WriteLine("Project member updated is located in Project ID: {0}", updateProjectMemberResponse.ProjectId);
        /// else
        ///         throw new ApplicationException(String.Format("Error : {0}", updateProjectMemberResponse.Messages[0].Description));
        /// }
        /// </code>
        /// </example>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "UpdateProjectMember", Name = "UpdateProjectMember", ReplyAction = "*")]
        [UpdateProjectMemberRequestInspectorAttribute]
        [UpdateProjectMemberErrorHandlerAttribute]
        [WebInvoke(Method = "PUT", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}/projectmembers/{contactId}",
                    RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateProjectMemberResponse UpdateProjectMember(string projectId, string contactId, ProjectMemberData projectMember);

        /// <summary>
        /// Finds project relationships that conform to the specified search criteria.
        /// </summary>
        /// <param name="searchCriteria">
        /// Contains parameters that define the search criteria by which to filter the result.
        /// </param>
        /// <param name="returnOptions">
        /// Contains parameters that define what data will be included/excluded from the result.
        /// </param>
        /// <returns>
        /// Response that contain a collection of project relationships that match the specified search criteria and Informational, warning, and error messages
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "FindProjectRelationships", Name = "FindProjectRelationships", ReplyAction = "*")]
        [FindProjectRelationshipsRequestInspector]
        [FindProjectRelationshipsErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/projectrelationships",
        RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectRelationshipsResponse FindProjectRelationships(ProjectRelationshipSearchCriteriaData searchCriteria, ProjectRelationshipReturnOptionsData returnOptions);

        /// <summary>
        /// Gets the project role that conforms to the specified ID.
        /// </summary>
        /// <param name="moduleId">The ID of a module that has its own public project role definitions.</param>
        /// <param name="projectRoleId">The ID of the project role to retrieve.</param>
        /// <returns>
        /// Response that contain:
        /// 1) The project role that matches the specified input.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        [OperationContract(Action = "GetProjectRole", Name = "GetProjectRole", ReplyAction = "*")]
        [GetProjectRoleRequestInspectorAttribute]
        [GetProjectRoleErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/{moduleId}/projectroles/{projectRoleId}",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectRolesResponse GetProjectRole(string moduleId, string projectRoleId);

        /// <summary>
        /// Gets the project type that conforms to the specified ID.
        /// </summary>
        /// <param name="projectTypeId">The ID of the project type to retrieve.</param>
        /// <returns>
        /// Response that contain:
        /// 1) The project type that matches the specified input.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        [OperationContract(Action = "GetProjectType", Name = "GetProjectType", ReplyAction = "*")]
        [GetProjectTypeRequestInspectorAttribute]
        [GetProjectTypeErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projecttypes/{projectTypeId}",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectTypesResponse GetProjectType(string projectTypeId);

        /// <summary>
        /// Finds project forecasts that conform to the specified search criteria.
        /// </summary>
        /// <param name="criteria">Contains parameters that define the search criteria.</param>
        /// <param name="returnOptions">Contains parameters that define the data returned</param>
        /// <returns>
        /// Response that contain project forecasts .
        /// </returns>
        /// <remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </remarks>
        [OperationContract(Action = "FindProjectForecast", Name = "FindProjectForecast", ReplyAction = "*")]
        [FindProjectForecastRequestInspector]
        [FindProjectForecastErrorHandlerAttribute]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/forecast",
                   RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectForecastResponse FindProjectForecast(ProjectForecastSearchCriteriaData criteria, ProjectForecastReturnOptionsData returnOptions);


        /// <summary>
        /// Adds a relationship between two projects of specified relationship type.
        /// </summary>
        /// <param name="projectRelationship">The relationship to be added. Use <see cref="ProjectRelationshipData"/> structure to define the relationship between projects.</param>
        /// <returns>
        /// Response containing the project relationship and Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a>
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// 
        /// <para>To set client provided ID on the project relationship being added, set the value of the <see cref="ProjectRelationshipData.Id"/> property.</para>
        /// <para>It's up to the client to insure that Ids are unique. Attempts to create a project relationship with a duplicate ID will fail.</para>
        /// </Remarks>
        ///<example> This sample shows how to get a list of the Project Relationship Types, litigating ProjectTypes, to be in this case passed to the service to add new Project Relationships (litigating Relationshps).
        ///<code>
        /// List<DomainId> licensedProjectRelationshipTypesList = _project.GetLicensedProjectRelationshipTypes();
        /// DomainId projectId;
        /// DomainId.TryParse(ProjectId, out projectId);
        /// DomainId relatedProjectId;
        /// DomainId.TryParse(RelatedProjectId, out relatedProjectId);
        /// ProjectRelationshipData RelationshipToCreate = new ProjectRelationshipData
        /// {
        /// Project = new ProjectData { ProjectId = projectId },
        /// RelatedProject = new ProjectData { ProjectId = relatedProjectId },
        /// ProjectRelationshipType = new ProjectRelationshipTypeData { Id = licensedProjectRelationshipTypesList[0].ToString() }
        /// };
        /// var addProjectRelationshipResponse = _project.AddProjectRelationship(RelationshipToCreate);
        /// if (addedProjectRelationship.ErrorCode == 0)
        ///     Console.WriteLine("Added Project Relationship: {0}", addedProjectRelationship.ProjectRelationship.ProjectRelationshipType.Id);
        /// else
        ///     throw new ApplicationException(String.Format("Error : {0}", addedProjectRelationship.Messages[0].Description));
        ///</code>
        /// </example>
        /// <example>
        /// This sample shows how to get Parsed <c>relatedProjectId</c> and related ProjectTypeId.
        /// <code>
        /// DomainId relatedProjectId;
        /// DomainId.TryParse(RelatedProjectId, out relatedProjectId);
        /// 
        /// ProjectType relatedProjectTypeId = new ProjectType();
        /// relatedProjectTypeId = _project.GetProject(relatedProjectId).ProjectType;
        /// </code>
        /// </example>
        [OperationContract(Action = "AddProjectRelationship", Name = "AddProjectRelationship", ReplyAction = "*")]
        [AddProjectRelationshipRequestInspectorAttribute]
        [AddProjectRelationshipErrorHandlerAttribute]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/projectrelationships",
                    RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddProjectRelationshipResponse AddProjectRelationship(ProjectRelationshipData projectRelationship);

        /// <summary>
        /// Deletes the specified project relationship for the specified projects.
        /// </summary>
        /// <param name="projectId">The ID of the project to delete the relationship for.</param>
        /// <param name="relatedProjectId">The ID of the related project to delete the relationship for.</param>
        /// <param name="projectRelationshipTypeId">The ID of the relationship type to delete.</param>
        /// <returns>
        ///Response that contain Informational, warning, and error messages.
        /// </returns>
        [OperationContract(Action = "DeleteProjectRelationship", Name = "DeleteProjectRelationship", ReplyAction = "*")]
        [DeleteProjectRelationshipRequestInspectorAttribute]
        [DeleteProjectRelationshipErrorHandlerAttribute]
        [WebInvoke(Method = "DELETE", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/projectrelationships/{projectId}/{relatedProjectId}/{projectRelationshipTypeId}",
                    RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteProjectRelationshipResponse DeleteProjectRelationship(string projectId, string relatedProjectId, string projectRelationshipTypeId);

        /// <summary>
        /// Retrieves the nomenclatures for a project.
        /// </summary>
        /// <param name="moduleId">The Id of the module that has defined its own nomenclatures</param>
        /// <param name="token">The API token returned from login that represents the system user.</param>
        /// <returns>
        /// Response that contain project nomenclatures and Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "GetProjectNomenclature", Name = "GetProjectNomenclature", ReplyAction = "*")]
        [GetProjectNomenclatureRequestInspectorAttribute]
        [GetProjectNomenclatureErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/{moduleId}/projectnomenclature/{token}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetProjectNomenclatureResponse GetProjectNomenclature(string moduleId, string token);

        /// <summary>
        /// Returns a list of module ids for the modules that the customer is licensed to have related projects for. 
        /// </summary>
        /// <returns>
        ///Response that contain a list of module ids and Informational, warning, and error messages.
        /// </returns>
        [OperationContract(Action = "GetLicensedModules", Name = "GetLicensedModules", ReplyAction = "*")]
        [GetLicensedModulesRequestInspectorAttribute]
        [GetLicensedModulesErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/licensedmodule",
                            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetLicensedModulesResponse GetLicensedModules();

        /// <summary>
        /// Finds project forecast search criteria saved for current logged in user.
        /// </summary>
        /// <returns>
        ///Response that contain the ProjectForecastSearchCriteria and Informational, warning, and error messages.
        /// </returns>
        [OperationContract(Action = "FindMyProjectForecastSearchCriteria", Name = "FindMyProjectForecastSearchCriteria", ReplyAction = "*")]
        [FindMyProjectForecastSearchCriteriaRequestInspectorAttribute]
        [FindMyProjectForecastSearchCriteriaErrorHandlerAttribute]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/forecast/user/criteria",
                                    RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMyProjectForecastSearchCriteriaResponse FindMyProjectForecastSearchCriteria();

        /// <summary>
        /// Saves project forecast search criteria.
        /// </summary>
        /// <returns>
        ///Response that contain Informational, warning, and error messages.
        /// </returns>
        [OperationContract(Action = "SaveMyProjectForecastSearchCriteria", Name = "SaveMyProjectForecastSearchCriteria", ReplyAction = "*")]
        [SaveMyProjectForecastSearchCriteriaRequestInspectorAttribute]
        [SaveMyProjectForecastSearchCriteriaErrorHandlerAttribute]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/forecast/user/criteria",
                  RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SaveMyProjectForecastSearchCriteriaResponse SaveMyProjectForecastSearchCriteria(ProjectForecastSearchCriteriaData requestCriteria);

        /// <summary>
        /// Gets the project access rights for the users for the project that conforms to the specified ID.
        /// </summary>
        /// <param name="projectId">The ID of the project to retrieve the security rights for.</param>
        /// <returns>
        /// Response that contains:
        /// 1) ProjectAccessRights data object containing the access rights.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// Du to access rights a logged-in user may only see his/her own access rights or ones he/she may edit.
        /// </Remarks>
        [OperationContract(Action = "GetMyProjectSecurity", Name = "GetMyProjectSecurity", ReplyAction = "*")]
        [GetMyProjectSecurityErrorHandler]
        [GetMyProjectSecurityRequestInspector]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}/mysecurity",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMyProjectSecurityResponse GetMyProjectSecurity(string projectId);

        /// <summary>
        /// Finds project access rights that conforms to the specified criteria.
        /// </summary>
        /// <param name="searchCriteria">
        /// Contains parameters that define the search criteria by which to filter the result.
        /// </param>
        /// <returns>
        /// Response that contains:
        /// 1) A list the access rights with help from a ProjectAccessRights data object containing the access rights.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// Du to access rights a logged-in user may only see his/her own access rights or ones he/she may edit.
        /// </Remarks>
        [OperationContract(Action = "FindMyProjectSecurity", Name = "FindMyProjectSecurity", ReplyAction = "*")]
        [FindMyProjectSecurityErrorHandler]
        [FindMyProjectSecurityRequestInspector]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/sercurity",
                   RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMyProjectSecurityResponse FindMyProjectSecurity(ProjectSecuritySearchCriteriaData searchCriteria);

        /// <summary>
        /// Finds project access rights for a project analogous to FindMyProjectSecurity but without 
        /// data security applications.
        /// </summary>
        /// <param name="projectId">The ID of the project to retrieve the security rights for.</param>
        /// <returns>
        /// Response that contain:
        /// 1) ProjectAccessRights data object containing the access rights.
        /// 2) Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// Not data security applications here.
        /// </Remarks>
        [OperationContract(Action = "FindProjectSecurity", Name = "FindProjectSecurity", ReplyAction = "*")]
        [GetProjectSecurityErrorHandler]
        [GetProjectSecurityRequestInspector]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/{projectId}/allsecurity",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectSecurityResponse FindProjectSecurity(string projectId);

        /// <summary>
        /// Gets a project permission object for the specified URI.
        /// </summary>
        /// <param name="projectSecurityId">Uri for the security access rights object.</param>
        /// <returns>
        /// Response that contain the object for the requested security rights URI.
        /// </returns>
        /// <Remarks>
        /// This method is not data security protected.
        /// </Remarks>
        [OperationContract(Action = "GetProjectSecurity", Name = "GetProjectSecurity", ReplyAction = "*")]
        [GetProjectSecurityErrorHandler]
        [GetProjectSecurityRequestInspector]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/projectsecurity/{projectSecurityId}",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectSecurityResponse GetProjectSecurity(string projectSecurityId);

        /// <summary>
        /// Add a project permission entry.
        /// </summary>
        /// <param name="projectSecurity">The data object with values for the permissions object.</param>
        /// <returns>
        /// Response that contains the URI for the newly created project access rights and Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// This method is not data security protected. It may be used to add any type of permission object without restrictions.
        /// </Remarks>
        [OperationContract(Action = "AddProjectSecurity", Name = "AddProjectSecurity", ReplyAction = "*")]
        [AddProjectSecurityErrorHandler]
        [AddProjectSecurityRequestInspector]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/projectsecurity",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddProjectSecurityResponse AddProjectSecurity(ProjectSecurityData projectSecurity);

        /// <summary>
        /// Update a project permission entry.
        /// </summary>
        /// <param name="projectSecurityId">UUID for the access rights entry.</param>
        /// <param name="projectSecurity">The data object with values for the permissions object.</param>
        /// <returns>
        /// Response that contains Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// This method is not data security protected. It may be used to update any type of permission object regardless of type.
        /// </Remarks>
        [OperationContract(Action = "UpdateProjectSecurity", Name = "UpdateProjectSecurity", ReplyAction = "*")]
        [UpdateProjectSecurityErrorHandler]
        [UpdateProjectSecurityRequestInspector]
        [WebInvoke(Method = "PUT", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/projectsecurity/{projectSecurityId}",
                   RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateProjectSecurityResponse UpdateProjectSecurity(string projectSecurityId, ProjectSecurityData projectSecurity);

        /// <summary>
        /// Removes a project permission object.
        /// </summary>
        /// <param name="projectSecurityId">Uri for the security access rights object.</param>
        /// <returns>
        /// Response that contains Informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// This method is not data security protected. It may be used to remove a permission object of any type.
        /// </Remarks>
        [OperationContract(Action = "DeleteProjectSecurity", Name = "DeleteProjectSecurity", ReplyAction = "*")]
        [DeleteProjectSecurityErrorHandler]
        [DeleteProjectSecurityRequestInspector]
        [WebInvoke(Method = "DELETE", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/projects/projectsecurity/{projectSecurityId}",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteProjectSecurityResponse DeleteProjectSecurity(string projectSecurityId);

        /// <summary>
        /// Finds project nomenclatures that conform to the specified search criteria.
        /// </summary>
        /// <param name="projectNomenclatureSearchCriteria">Contains parameters that define the search criteria.</param>
        /// <returns>
        /// Response that contains a collection of project nomenclatures and informational, warning, and error messages.
        /// </returns>
        /// <Remarks>
        /// For an overview of services, see <a href="~/Help/Overview.html">InterAction API Services Overview </a> 
        /// For an overview of data structures and enumerations, see <a href="~/Help/DataStructures.html">InterAction API Data Structures</a>.
        /// </Remarks>
        [OperationContract(Action = "FindProjectNomenclature", Name = "FindProjectNomenclature", ReplyAction = "*")]
        [FindProjectNomenclatureRequestInspector]
        [FindProjectNomenclatureErrorHandler]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/project/nomenclature?Module={Module}",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectNomenclatureResponse FindProjectNomenclature(ProjectNomenclatureSearchCriteriaData projectNomenclatureSearchCriteria);

    }
}
