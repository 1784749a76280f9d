#region Using Directives

using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

#endregion

namespace ZalsaRen.InterAction.API.WebServer
{
    [ServiceContract(Name = "IProjectService", Namespace = "http://www.crmvendor.example/v1.0/API/WebServer")]
    public interface IProjectService
    {
        /// <summary>
        ///     Returns a collection of filtered project-members based on supplied parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/Project/{projectId}/Contact/search", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/Project/{projectId}/Contact/search?query={projectMembersSearchCriteria}&returnOptions={projectMembersReturnOptions}&pageContext={pageContext}")]
        FindProjectMembersResponse FindProjectMembers(string projectId, ProjectMemberSearchCriteriaData projectMembersSearchCriteria, ProjectMemberReturnOptionsData projectMembersReturnOptions, PageContextData pageContext);

        /// <summary>
        ///     Returns a collection of filtered project-members based on supplied parameters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Project/{projectId}/Contact/{firmContactId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindProjectMembersResponse GetProjectMember(string projectId, string firmContactId);

        /// <summary>
        ///     Returns a collection of filtered project-types based on the supplied parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ProjectType/search", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/ProjectType/search?query={projectTypeSearchCriteria}&returnOptions={projectTypeReturnOptions}")]
        FindProjectTypesResponse FindProjectTypes(ProjectTypeSearchCriteriaData projectTypeSearchCriteria, ProjectTypeReturnOptionsData projectTypeReturnOptions);

        /// <summary>
        ///     Return a project-type given it unique id.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ProjectType/{projectTypeId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectTypesResponse GetProjectType(string projectTypeId);

        /// <summary>
        ///     Return a project-role given it unique id.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Module/{moduleId}/ProjectRole/{projectRoleId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindProjectRolesResponse GetProjectRole(string moduleId, string projectRoleId);

        /// <summary>
        ///     Returns a collection of filtered project-roles based on the supplied parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Module/{moduleId}/ProjectRole/search", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/Module/{moduleId}/ProjectRole/search?query={projectRoleSearchCriteria}")]
        FindProjectRolesResponse FindProjectRoles(string moduleId, ProjectRoleSearchCriteriaData projectRoleSearchCriteria);

        /// <summary>
        ///     Returns a collection of filtered project-field-definitions based on the supplied parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/ProjectFieldDefinition/search", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/ProjectFieldDefinition/search?query={projectFieldDefinitionSearchCriteria}")]
        FindProjectFieldDefinitionsResponse FindProjectFieldDefinitions(ProjectFieldDefinitionSearchCriteriaData projectFieldDefinitionSearchCriteria);

        /// <summary>
        ///     Returns a collection of filtered project-constants based on the supplied parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/ProjectConstant/search", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/Project/ProjectConstant/search?query={projectConstantSearchCriteria}")]
        FindProjectConstantsResponse FindProjectConstants(ProjectConstantSearchCriteriaData projectConstantSearchCriteria);

        /// <summary>
        ///     Returns a collection of filtered project-constants based on the supplied parameters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Project/{projectTypeId}/ProjectConstant/{constantId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindProjectConstantsResponse GetProjectConstant(string constantId, string projectTypeId);

        /// <summary>
        ///     Returns a collection of filtered projects based on the supplied parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/search", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/Project/search?query={projectSearchCriteria}&queryAdvanced={projectAdvancedSearchCriteria}&returnOptions={projectReturnOptions}&pageContext={pageContext}")]
        FindProjectsResponse FindProjects(ProjectSearchCriteriaData projectSearchCriteria, ProjectAdvancedSearchCriteriaData projectAdvancedSearchCriteria, ProjectReturnOptionsData projectReturnOptions, PageContextData pageContext);

        /// <summary>
        ///     Returns a project given its id.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/{projectId}", Method = "GET", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [IaWebInvoke(UriTemplate = "/Project/{projectId}")]
        FindProjectsResponse GetProject(string projectId);

        /// <summary>
        ///     Add a project.
        /// </summary>
        [WebInvoke(UriTemplate = "/Project", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        AddProjectResponse AddProject(ProjectData project);

        /// <summary>
        ///     Update a project.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/{projectId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateProjectResponse UpdateProject(string projectId, ProjectData project);

        /// <summary>
        /// Delete a project given its id.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/{projectId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteProjectResponse DeleteProject(string projectId);

        /// <summary>
        ///     Add a contact to the project.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/{projectId}/Contact", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactToProjectResponse AddContactToProject(string projectId, string firmContactId, List<string> roleIds, string responsibility);

        /// <summary>
        ///     Batch add contacts  to the project.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/{projectId}/Contact/addBatch", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactsToProjectResponse AddContactsToProject(string projectId, List<NewProjectMemberData> contacts);

        /// <summary>
        /// Remove a contact from a project.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/{projectId}/Contact/{contactId}?archive={archive}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RemoveContactFromProjectResponse RemoveContactFromProject(string projectId, string contactId, bool archive);

        /// <summary>
        ///     Update a contact for a project.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/{projectId}/Contact/{contactId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateProjectMemberResponse UpdateProjectMember(string projectId, string contactId, ProjectMemberData projectMember);

        /// <summary>
        ///     Returns a collection of filtered project-relationships based on the supplied parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/ProjectRelationship/search", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/ProjectRelationship/search?query={projectRelationshipSearchCriteria}&returnOptions={projectRelationshipReturnOptions}")]
        FindProjectRelationshipsResponse FindProjectRelationships(ProjectRelationshipSearchCriteriaData projectRelationshipSearchCriteria, ProjectRelationshipReturnOptionsData projectRelationshipReturnOptions);

        /// <summary>
        /// Returns a collection of filtered project members responsibilities, type and roles.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/ProjectForecast", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/ProjectForecast?query={projectForecastSearchCriteria}&returnOptions={projectForecastReturnOptions}")]
        FindProjectForecastResponse FindProjectForecast(ProjectForecastSearchCriteriaData projectForecastSearchCriteria, ProjectForecastReturnOptionsData projectForecastReturnOptions);

        /// <summary>
        /// Add a project relationship.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ProjectRelationship", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddProjectRelationshipResponse AddProjectRelationship(ProjectRelationshipData projectRelationship);

        /// <summary>
        /// Delete a project relationship.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ProjectRelationship?projectId={projectId}&relatedProjectId={relatedProjectId}&projectRelationshipTypeId={projectRelationshipTypeId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteProjectRelationshipResponse DeleteProjectRelationship(string projectId, string relatedProjectId, string projectRelationshipTypeId);

        /// <summary>
        ///     Get a Project Nomenclature by its token.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/Module/{moduleId}/nomenclature/{token}", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetProjectNomenclatureResponse GetProjectNomenclature(string moduleId, string token);

        /// <summary>
        ///     Returns a collection of Project Nomenclature based on the supplied parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/ProjectNomenclature/search", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(UriTemplate = "/ProjectNomenclature/search?query={projectNomenclatureSearchCriteria}")]
        FindProjectNomenclatureResponse FindProjectNomenclature(ProjectNomenclatureSearchCriteriaData projectNomenclatureSearchCriteria);

        /// <summary>
        ///     Gets modules hat are licensed with the firm.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/Module", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetLicensedModulesResponse GetLicensedModules();

        /// <summary>
        /// Find my Project forecast search criteria.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MyProjectForecastSearchCriteria", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMyProjectForecastSearchCriteriaResponse FindMyProjectForecastSearchCriteria();

        /// <summary>
        /// Saves my Project forecast search criteria.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "/SaveMyProjectForecastSearchCriteria", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        SaveMyProjectForecastSearchCriteriaResponse SaveMyProjectForecastSearchCriteria(ProjectForecastSearchCriteriaData request);

        /// <summary>
        ///     Returns a collection of project security for a user.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/Project/{projectId}/MySecurity", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindMyProjectSecurityResponse GetMyProjectSecurity(string projectId);

        /// <summary>
        /// Returns a collection of filtered project security records based on supplied parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Project/MySecurity", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [IaWebInvoke(UriTemplate = "/Project/MySecurity?query={projectSecuritySearchCriteria}")]
        FindMyProjectSecurityResponse FindMyProjectSecurity(ProjectSecuritySearchCriteriaData projectSecuritySearchCriteria);

        /// <summary>
        ///     Returns a collection of project security for a project.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/Project/{projectId}/Security", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindProjectSecurityResponse FindProjectSecurity(string projectId);

        /// <summary>
        ///     Returns an project security.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ProjectSecurity/{projectSecurityId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindProjectSecurityResponse GetProjectSecurity(string projectSecurityId);

        /// <summary>
        ///     Add a project security.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ProjectSecurity", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddProjectSecurityResponse AddProjectSecurity(ProjectSecurityData projectSecurity);

        /// <summary>
        ///     Update a project security.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ProjectSecurity/{projectSecurityId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateProjectSecurityResponse UpdateProjectSecurity(string projectSecurityId, ProjectSecurityData projectSecurity);

        /// <summary>
        /// Delete a project security given its id.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ProjectSecurity/{projectSecurityId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteProjectSecurityResponse DeleteProjectSecurity(string projectSecurityId);
    }
}
