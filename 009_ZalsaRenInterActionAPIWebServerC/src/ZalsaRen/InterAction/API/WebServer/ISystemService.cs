using System.ServiceModel;
using System.ServiceModel.Web;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// Defines the system service provided by IA Server.
    /// </summary>
    [ServiceContract(Name = "ISystemService", Namespace = "http://www.crmservice.example/v1.0/API/WebServer")]
    public interface ISystemService
    {
        #region Refresh

        /// <summary>
        /// Refreshes the log configuration values.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest, Method = "POST")]
        RefreshLogConfigValuesResponse RefreshLogConfigValues();

        /// <summary>
        /// Refreshes the server cache and takes no parameters, so the wrapped JSON request body
        /// carries no members. It is exposed as POST at /IAServer/RefreshCache. Unlike
        /// RefreshLogConfigValues above, which has no UriTemplate and so is reached at a path named
        /// after the method, this route is fixed by its template. Renaming the method leaves the
        /// route unchanged, but editing the template changes what clients must call.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/IAServer/RefreshCache", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        RefreshServerCacheResponse RefreshServerCache();

        #endregion

        #region System

        #region Application Default

        /// <summary>
        /// Finds the list of Application Defaults based on the search criteria.
        /// </summary>
        /// <param name="applicationDefaultSearchCriteria">The application default search criteria.</param>
        /// <returns></returns>
        /// <response code="200">Request successful</response>
        /// <response code="401">Invalid Session Token</response>
        /// <response code="403">User account does not have the permissions to use this method</response>
        /// <response code="405">Invalid Request ID</response>
        /// <response code="406">Invalid input</response>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/IAServer/ApplicationDefault/search?query={applicationDefaultSearchCriteria}")]
        [WebInvoke(Method = "POST", UriTemplate = "/IAServer/ApplicationDefault/search", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindApplicationDefaultsResponse FindApplicationDefaults(ApplicationDefaultSearchCriteriaData applicationDefaultSearchCriteria);

        /// <summary>
        /// Looks up Application Default by Identifier.
        /// </summary>
        /// <param name="applicationDefaultId">The application default unique identifier.</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/IAServer/ApplicationDefault/{applicationDefaultId}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        FindApplicationDefaultsResponse GetApplicationDefault(string applicationDefaultId);

        #endregion

        #region User

        /// <summary>
        /// Finds the list of User Defaults based on the search criteria.
        /// </summary>
        /// <param name="userDefaultSearchCriteria">The user default search criteria.</param>
        /// <returns></returns>
        /// <response code="200">Request successful</response>
        /// <response code="401">Invalid Session Token</response>
        /// <response code="403">User account does not have the permissions to use this method</response>
        /// <response code="405">Invalid Request ID</response>
        /// <response code="406">Invalid input</response>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/User/Default/search?query={userDefaultSearchCriteria}")]
        [WebInvoke(Method = "POST", UriTemplate = "/User/Default/search", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindUserDefaultsResponse FindUserDefaults(UserDefaultSearchCriteriaData userDefaultSearchCriteria);

        /// <summary>
        /// Gets the user default.
        /// </summary>
        /// <param name="userId">The user unique identifier.</param>
        /// <param name="defaultId">The default unique identifier.</param>
        /// <returns></returns>
        /// <response code="200">Request successful</response>
        /// <response code="401">Invalid Session Token</response>
        /// <response code="403">User account does not have the permissions to use this method</response>
        /// <response code="405">Invalid Request ID</response>
        /// <response code="406">Invalid input</response>
        [OperationContract]
        [WebGet(UriTemplate = "/User/{userId}/Default/{defaultId}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        FindUserDefaultsResponse GetUserDefault(string userId, string defaultId);

        /// <summary>
        /// Finds the users locale.
        /// </summary>
        /// <param name="userId">The user unique identifier.</param>
        /// <returns></returns>
        /// <response code="200">Request successful</response>
        /// <response code="401">Invalid Session Token</response>
        /// <response code="403">User account does not have the permissions to use this method</response>
        /// <response code="405">Invalid Request ID</response>
        /// <response code="406">Invalid input</response>
        [OperationContract]
        [WebGet(UriTemplate = "/User/{userId}/Locale", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetUserLocaleResponse GetUserLocale(string userId);

        /// <summary>
        /// Finds the specific user.
        /// </summary>
        /// <param name="userId">The user unique identifier.</param>
        /// <returns></returns>
        /// <response code="200">Request successful</response>
        /// <response code="401">Invalid Session Token</response>
        /// <response code="403">User account does not have the permissions to use this method</response>
        /// <response code="405">Invalid Request ID</response>
        /// <response code="406">Invalid input</response>
        [OperationContract]
        [WebGet(UriTemplate = "/User/{userId}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        FindUsersResponse GetUser(string userId);

        /// <summary>
        /// Finds the list of Users based on the search criteria.
        /// </summary>
        /// <param name="userSearchCriteria">The user search criteria.</param>
        /// <param name="userAdvancedSearchCriteria">The advanced search criteria.</param>
        /// <param name="userReturnOptions">The return options.</param>
        /// <param name="pageContext">The page context.</param>
        /// <returns></returns>
        /// <response code="200">Request successful</response>
        /// <response code="401">Invalid Session Token</response>
        /// <response code="403">User account does not have the permissions to use this method</response>
        /// <response code="405">Invalid Request ID</response>
        /// <response code="406">Invalid input</response>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/User/search?query={userSearchCriteria}&queryAdvanced={userAdvancedSearchCriteria}&returnOptions={userReturnOptions}&pageContext={pageContext}")]
        [WebInvoke(Method = "POST", UriTemplate = "/User/search", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindUsersResponse FindUsers(UserSearchCriteriaData userSearchCriteria, UserAdvancedSearchCriteriaData userAdvancedSearchCriteria, UserReturnOptionsData userReturnOptions, PageContextData pageContext);

        #endregion

        #region Group

        /// <summary>
        /// Finds the list of Groups based on the search criteria.
        /// </summary>
        /// <param name="groupSearchCriteria">The group search criteria.</param>
        /// <returns></returns>
        /// <response code="200">Request successful</response>
        /// <response code="401">Invalid Session Token</response>
        /// <response code="403">User account does not have the permissions to use this method</response>
        /// <response code="405">Invalid Request ID</response>
        /// <response code="406">Invalid input</response>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/Group/search?query={groupSearchCriteria}")]
        [WebInvoke(Method = "POST", UriTemplate = "/Group/search", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindGroupsResponse FindGroups(GroupSearchCriteriaData groupSearchCriteria);

        /// <summary>
        /// Gets the specific group.
        /// </summary>
        /// <param name="groupId">The group unique identifier.</param>
        /// <returns></returns>
        /// <response code="200">Request successful</response>
        /// <response code="401">Invalid Session Token</response>
        /// <response code="403">User account does not have the permissions to use this method</response>
        /// <response code="405">Invalid Request ID</response>
        /// <response code="406">Invalid input</response>
        [OperationContract]
        [WebGet(UriTemplate = "/Group/{groupId}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        FindGroupsResponse GetGroup(string groupId);

        #endregion

        #endregion

        #region Log

        /// <summary>
        /// Archive all log entries within a specified time span to a file.
        /// All log entries within the time span specified will be saved as an Archive file in CSV format.
        /// The final name of the CSV file will be prefixed with the given prefix string and appended by sequencial numbers.
        /// </summary>
        /// <param name="startDateTime"></param>
        /// <param name="endDateTime"></param>
        /// <param name="filePath"></param>
        /// <param name="filePrefix"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/IAServer/Log/ArchiveDatabase", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ArchiveDatabaseLogResponse ArchiveDatabaseLog(string startDateTime, string endDateTime, string filePath, string filePrefix);

        /// <summary>
        /// Purge all log entries before a given date time from Log Database
        /// All log entries in Database before the given date time in 'purgeBeforeDateTime' string
        /// will be purged from the Database
        /// </summary>
        /// <param name="purgeBeforeDateTime"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/IAServer/Log/PurgeDatabase", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        PurgeDatabaseLogResponse PurgeDatabaseLog(string purgeBeforeDateTime);

        /// <summary>
        /// Delete log file older than the specified date.
        /// </summary>
        /// <param name="deleteBeforeDateTime"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/IAServer/Log/DeleteFile", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteLogFilesResponse DeleteLogFiles(string deleteBeforeDateTime);

        #endregion

        #region StartupOperation

        /// <summary>
        /// Finds the version-specific startup operations.
        /// </summary>
        /// <param name="vssoSearchCriteria">The vsso search criteria.</param>
        /// <returns></returns>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/VersionSpecificStartupOperation/search?query={vssoSearchCriteria}")]
        [WebInvoke(Method = "POST", UriTemplate = "/VersionSpecificStartupOperation/search", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindVersionSpecificStartupOperationsResponse FindVersionSpecificStartupOperations(VersionSpecificStartupOperationSearchCriteriaData vssoSearchCriteria);

        /// <summary>
        /// Post a client message to be logged
        /// </summary>
        /// <param name="logEntry"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/IAServer/Log/Message", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        LogResponse Log(LogEntryData logEntry);
        #endregion
    }
}
