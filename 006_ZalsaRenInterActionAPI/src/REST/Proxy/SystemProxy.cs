/*
 * Turns the system service operations (log and cache refresh, application and user defaults,
 * users, groups, database log archive and purge, log file deletion, startup operations and
 * logging) into client calls over the service file named by ServicePath. Each constructor records
 * the version of the assembly that called it, then initializes the base with settings naming that
 * service file. Every operation wraps one call on m_RESTService in a lambda and hands it to
 * InvokeRestService together with the caller's connection. The typed response from that call is
 * returned unchanged.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.REST.Proxy.RestConsumer;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer;
using System.Reflection;

namespace ZalsaRen.InterAction.API.REST.Proxy
{
    public class SystemProxy : ProxyBase<ISystemService>
    {
        /// <summary>
        /// Passed as RelativeServiceUriPath by both constructors, so every instance targets this
        /// one service file.
        /// </summary>
        private const string ServicePath = "SystemService.svc";

        /// <summary>
        /// ApiRestBaseUri is left unset here, so the base address is whatever ProxySettings or
        /// Initialize supply when none is given.
        /// </summary>
        public SystemProxy()
        {
            // GetCallingAssembly returns the assembly whose code invoked this constructor, so the
            // recorded version belongs to the caller's assembly; it is set before Initialize runs.
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            Initialize(new ProxySettings() { RelativeServiceUriPath = ServicePath });
        }

        /// <summary>
        /// Same steps as the parameterless constructor, but the base address comes from uri.
        /// </summary>
        public SystemProxy(string uri)
        {
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            Initialize(new ProxySettings() { ApiRestBaseUri = uri, RelativeServiceUriPath = ServicePath });
        }

        public RefreshLogConfigValuesResponse RefreshLogConfigValues()
        {
            // The connection passed is null, so this call carries no caller connection, unlike
            // every other operation in this class.
            return InvokeRestService(null, () =>m_RESTService.RefreshLogConfigValues());
        }

        public RefreshServerCacheResponse RefreshServerCache(IConnection connection)
        {
            return InvokeRestService(connection, () => m_RESTService.RefreshServerCache());
        }

        public FindApplicationDefaultsResponse FindApplicationDefaults(IConnection connection, ApplicationDefaultSearchCriteriaData searchCriteriaData)
        {
            return InvokeRestService(connection, () => m_RESTService.FindApplicationDefaults(searchCriteriaData));
        }

        public FindUserDefaultsResponse FindUserDefaults(IConnection connection, UserDefaultSearchCriteriaData searchCriteria)
        {
            return InvokeRestService(connection, () => m_RESTService.FindUserDefaults(searchCriteria));
        }

        public GetUserLocaleResponse GetUserLocale(IConnection connection, string userId)
        {
            return InvokeRestService(connection, () => m_RESTService.GetUserLocale(userId));
        }

        public FindUsersResponse FindUsers(IConnection connection, UserSearchCriteriaData searchCriteria, UserReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // The service operation takes both kinds of criteria; this overload fills the simple
            // slot and passes null for the advanced one.
            return InvokeRestService(connection, () => m_RESTService.FindUsers(searchCriteria, null, returnOptions, pageContext));
        }

        public FindUsersResponse FindUsers(IConnection connection, UserAdvancedSearchCriteriaData searchAdvancedCriteria, UserReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // The mirror of the overload above: the simple criteria slot gets null and the
            // advanced criteria are sent instead.
            return InvokeRestService(connection, () => m_RESTService.FindUsers(null, searchAdvancedCriteria, returnOptions, pageContext));
        }

        public FindGroupsResponse FindGroups(IConnection connection, GroupSearchCriteriaData criteria)
        {
            return InvokeRestService(connection, () => m_RESTService.FindGroups(criteria));
        }

        public ArchiveDatabaseLogResponse ArchiveDatabaseLog(IConnection connection, string startDateTime, string endDateTime, string filePath, string filePrefix)
        {
            // The date-time bounds, file path and prefix are forwarded as plain strings; nothing
            // here parses or checks them, so any format rules are applied by the service.
            return InvokeRestService(connection, () => m_RESTService.ArchiveDatabaseLog(startDateTime, endDateTime, filePath, filePrefix));
        }

        public PurgeDatabaseLogResponse PurgeDatabaseLog(IConnection connection, string purgeBeforeDateTime)
        {
            return InvokeRestService(connection, () => m_RESTService.PurgeDatabaseLog(purgeBeforeDateTime));
        }

        public DeleteLogFilesResponse DeleteLogFiles(IConnection connection, string deleteBeforeDateTime)
        {
            return InvokeRestService(connection, () => m_RESTService.DeleteLogFiles(deleteBeforeDateTime));
        }

        public FindVersionSpecificStartupOperationsResponse FindVersionSpecificStartupOperations(IConnection connection, VersionSpecificStartupOperationSearchCriteriaData vssoSearchCriteria)
        {
            return InvokeRestService(connection, () => m_RESTService.FindVersionSpecificStartupOperations(vssoSearchCriteria));
        }

        /// <summary>
        /// A lookup by id reuses the Find response type, so the caller reads a single result from
        /// the same shape a search returns.
        /// </summary>
        public FindApplicationDefaultsResponse GetApplicationDefault(IConnection connection, string applicationDefaultId)
        {
            return InvokeRestService(connection, () => m_RESTService.GetApplicationDefault(applicationDefaultId));
        }

        public FindGroupsResponse GetGroup(IConnection connection, string groupId)
        {
            return InvokeRestService(connection, () => m_RESTService.GetGroup(groupId));
        }

        public FindUsersResponse GetUser(IConnection connection, string userId)
        {
            return InvokeRestService(connection, () => m_RESTService.GetUser(userId));
        }

        public FindUserDefaultsResponse GetUserDefault(IConnection connection, string userId, string defaultId)
        {
            // Both ids are forwarded as given; the default is looked up within the given user.
            return InvokeRestService(connection, () => m_RESTService.GetUserDefault(userId, defaultId));
        }

        public LogResponse Log(IConnection connection, LogEntryData logEntry)
        {
            return InvokeRestService(connection, () => m_RESTService.Log(logEntry));
        }
    }
}
