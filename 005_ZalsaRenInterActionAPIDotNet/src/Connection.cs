namespace ZalsaRen.InterAction.API.DotNet
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.ServiceModel;
    using System.ServiceModel.Security;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Interface.Foundation.Common;
    using Interface.Foundation.Common.IAAppServer;
    using Interface.Foundation.Common.PerformanceMeasure;
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.DotNet.Configuration;
    using ZalsaRen.InterAction.API.DotNet.Domain;
    using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
    using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
    using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.DotNet.Manager;
    using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
    using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
    using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
    using ZalsaRen.InterAction.API.DotNet.Properties;
    using ZalsaRen.InterAction.API.REST.Proxy;
    using ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using Microsoft.Win32;

    /// <summary>
    /// Connection Class, Represents a connection to an API Server.
    /// </summary>
    public class Connection : IConnection, IPasswordAccessibility
    {
        /// <summary>
        /// The m core core API version
        /// </summary>
        private static Version MCoreCoreApiVersion;
        #region DLL Versioning lock objects

        /// <summary>
        /// The m core API version lock
        /// </summary>
        private static object m_coreAPIVersionLock = new object();

        /// <summary>
        /// The m minimum core API version lock
        /// </summary>
        private static object m_minimumCoreAPIVersionLock = new object();
        #endregion

        #region Member Variables
        /// <summary>
        /// The m minimum core API version
        /// </summary>
        private static Version m_minimumCoreAPIVersion;

        /// <summary>
        /// The m URL
        /// </summary>
        private static string m_url;

        /// <summary>
        /// The m authentication complete
        /// </summary>
        private bool m_authenticationComplete;

        /// <summary>
        /// The m caller app name
        /// </summary>
        private string m_callerAppName;

        /// <summary>
        /// The handlers of the system warning received event.
        /// </summary>
        private SystemWarningHandler m_systemWarningReceived;

        /// <summary>
        /// The m current status
        /// </summary>
        private ConnectionStatus m_CurrentStatus;

        /// <summary>
        /// The m user name
        /// </summary>
        private string m_UserName;

        /// <summary>
        /// The m user id
        /// </summary>
        private DomainId m_UserId;

        /// <summary>
        /// The m password
        /// </summary>
        private string m_password;

        /// <summary>
        /// The m locale culture specific code
        /// </summary>
        private string m_localeCultureSpecificCode;

        /// <summary>
        /// The m locale code
        /// </summary>
        private string m_localeCode;

        /// <summary>
        /// The m cache per user factory
        /// </summary>
        private CachePerUserRegistry m_cachePerUserFactory = null;

        /// <summary>
        /// The m current user
        /// </summary>
        private User m_currentUser;

        /// <summary>
        /// The m authentication failed
        /// </summary>
        private bool m_authenticationFailed;

        private ActivityManager m_ActivityManager;
        private AppointmentManager m_AppointmentManager;
        private ContactManager m_ContactManager;
        private ContactCategoryManager m_contactCategoryManager;
        private RelationshipManager m_RelationshipManager;
        private UnitOfMeasureManager m_UnitOfMeasureManager;
        private HarvestNotificationManager m_HarvestNotificationManager;
        private CountryManager m_CountryManager;
        private StateManager m_StateManager;
        private LogManager m_LogManager;
        private RawProjectManager m_RawProjectManager;
        private IAAppServerManager m_IAAppServerManager;
        private ApplicationDefaultManager m_ApplicationDefaultManager;
        private ElectronicAddressManager m_ElectronicAddressManager;
        private LocationTypeManager m_LocationTypeManager;
        private PhoneManager m_PhoneManager;
        private AddressManager m_AddressManager;
        private TaskManager m_TaskManager;
        private MilestoneManager m_MilestoneManager;
        private MatterManager m_MatterManager;
        private AccountPlanManager m_AccountPlanManager;
        private OpportunityManager m_OpportunityManager;
        private EngagementManager m_EngagementManager;
        private UserManager m_UserManager;
        private NomenclatureManager m_NomenclatureManager;
        private AdditionalFieldManager m_AdditionalFieldManager;
        private CultureManager m_CultureManager;
        private SecurityManager m_SecurityManager;
        private CultureInfo m_MyCultureInfo;
        private CustomEntityManager m_CustomEntityManager;
        private VersionManager m_VersionManager;
        private AnalysisStatisticsManager m_AnalysisStatisticsManager;
        private CacheManager m_CacheManager;
        private UserCollectionManager m_userCollectionManager;
        private ReservedManager m_ReservedManager;
        private LocaleManager m_LocaleManager;

        /// <summary>
        /// The builder factory.
        /// </summary>
        internal BuilderFactory m_builderFactory;
        #endregion

        /// <summary>
        /// The m v s so applied
        /// </summary>
        private static bool m_vssosApplied = false;

        /// <summary>
        /// The m v s so lock
        /// </summary>
        private static object m_vssoLock = new object();

        /// <summary>
        /// The m API maximum page size
        /// </summary>
        private static ApplicationDefault m_APIMaximumPageSize = null;

        /// <summary>
        /// The m API default page size
        /// </summary>
        private static ApplicationDefault m_APIDefaultPageSize = null;

        private static readonly string RegistryLocation = @"SOFTWARE\ZalsaRen\InterAction\Connection Settings";
        private static readonly string RegistryObjectName = "API Server";

        private static int m_standardDefaultPageSize = 200;

        private static int m_standardMaximumPageSize = 10000;

        /// <summary>
        /// A warning returned by the API Server.
        /// </summary>
        public class SystemWarning
        {
            /// <summary>
            /// The kind of warning.
            /// </summary>
            public SystemWarningIndicator WarningIndicator;

            /// <summary>
            /// The warning message.
            /// </summary>
            public string WarningMessage;
        }

        /// <summary>
        /// Handler for system warnings.
        /// </summary>
        /// <param name="warning">The warning.</param>
        /// <param name="e">The event arguments.</param>
        public delegate void SystemWarningHandler(SystemWarning warning, EventArgs e);

        /// <summary>
        /// The kinds of system warning.
        /// </summary>
        public enum SystemWarningIndicator
        {
            DeprecatedMethod = 0,
            ObsoletedMethod = 1,
        }

        /// <summary>
        /// Occurs when [system warning received].
        /// </summary>
        public event SystemWarningHandler SystemWarningReceived
        {
            add
            {
                // Lock-free add: combine against a snapshot and publish only if the field still
                // holds that snapshot; otherwise retry with the value another thread stored, so no
                // concurrent subscription is lost.
                SystemWarningHandler handler = this.m_systemWarningReceived;
                while (true)
                {
                    SystemWarningHandler comparand = handler;
                    SystemWarningHandler handler3 = (SystemWarningHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<SystemWarningHandler>(ref this.m_systemWarningReceived, handler3, comparand);
                    if (ReferenceEquals(handler, comparand))
                    {
                        return;
                    }
                }
            }
            remove
            {
                SystemWarningHandler handler = this.m_systemWarningReceived;
                while (true)
                {
                    // Same compare-and-swap loop as add, with Delegate.Remove; removing a handler
                    // that was never added leaves the list unchanged and still exits on the first
                    // successful swap.
                    SystemWarningHandler comparand = handler;
                    SystemWarningHandler handler3 = (SystemWarningHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<SystemWarningHandler>(ref this.m_systemWarningReceived, handler3, comparand);
                    if (ReferenceEquals(handler, comparand))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sets or gets if the DotNetAPI connection is in single user mode.  If initiating a call to ConnectionReconnect when you are already connected with the same user
        /// this parameter tells the connection to connect as that same user during the current session without incrementing the total users of the app server.  Defaults
        /// to false.
        /// </summary>
        public static bool SingleUserMode { get; set; }

        /// <summary>
        /// Handler for the SystemWarningReceived event.
        /// </summary>
        /// <param name="responseReceived">Any response type</param>
        internal void OnSystemWarningReceived(BaseResponse responseReceived)
        {
            // With no subscribers the response's information items are not read at all.
            if (this.m_systemWarningReceived != null)
            {
                foreach (InformationItem ii in responseReceived.InformationItems)
                {
                    SystemWarning warning = new SystemWarning()
                    {
                        WarningMessage = ii.ErrorMessage,
                        WarningIndicator = ii.InformationType == "DeprecatedMethod" ? SystemWarningIndicator.DeprecatedMethod : SystemWarningIndicator.ObsoletedMethod
                    };
                    // One event is raised per information item, so a response carrying three items
                    // invokes every handler three times.
                    this.m_systemWarningReceived(warning, new EventArgs());
                }
            }
        }

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Connection"/> class.
        /// Connection with the local connection string.
        /// </summary>
        public Connection()
        {
            this.InitializeConnection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Connection"/> class.
        /// Connection to the local connection string to a specified server.
        /// </summary>
        /// <param name="serverApiUrl">The server API URL.</param>
        public Connection(string serverApiUrl)
            : this()
        {
            RESTAPIUrl = serverApiUrl;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Connection"/> class.  Connection to the local connection string to a specified server.
        /// </summary>
        /// <param name="callerAppName">The application name.</param>
        /// <param name="serverApiUrl">The server API URL.</param>
        public Connection(string callerAppName, string serverApiUrl)
            : this()
        {
            this.m_callerAppName = callerAppName;
            if (!string.IsNullOrWhiteSpace(serverApiUrl))
            {
                RESTAPIUrl = serverApiUrl;
            }
        }

        /// <summary>
        /// Gets the version of the DotNetAPI.
        /// </summary>
        public System.Version DotNetAPIVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        /// <summary>
        /// Setting this to true causes the API Server to return the amount of time spent on each action.  This somewhat diagnostic result will
        /// appear in the Response and include the response body.
        /// </summary>
        public bool IncludePerformanceData
        {
            get
            {
                return ClientAuthenticationInterceptor.IncludedPerformanceData;
            }

            set
            {
                ClientAuthenticationInterceptor.IncludedPerformanceData = value;
            }
        }

        /// <summary>
        /// Retrieves the current status of the server based on the connection string.
        /// </summary>
        public ConnectionStatus Status
        {
            get
            {
                try
                {
                    // The health check runs only once per session; the result is cached until
                    // CloseSession clears it.
                    if (this.m_CurrentStatus == null)
                    {
                        UnauthenticatedProxy cnxProxy = new UnauthenticatedProxy(RESTAPIUrl);
                        HealthCheckResponse response = cnxProxy.HealthCheck();
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        // Status is built only after a successful health check, so a failed check
                        // leaves m_CurrentStatus null and the next read retries.
                        this.m_CurrentStatus = new ConnectionStatus();
                        this.m_CurrentStatus.DatabaseName = response.DatabaseName;
                        this.m_CurrentStatus.DatabasePort = response.DatabasePort;
                        this.m_CurrentStatus.DatabaseServerName = response.DatabaseServerName;
                        this.m_CurrentStatus.CoreAPIVersion = response.Version;
                        if (response.AppServerAuthenticationMode != null)
                        {
                            // Left at its default when the server sends no authentication mode.
                            this.m_CurrentStatus.AuthenticationMode = ExtensibleEnum<AppServerAuthenticationMode>.Parse(response.AppServerAuthenticationMode);
                        }
                        this.m_CurrentStatus.DotNetAPIVersion = DotNetAPIVersion.ToString();
                    }
                }
                catch (FaultException ex)
                {
                    this.HandleNetworkException(ex);
                    // Fault exceptions are rethrown here, but HandleNetworkException always throws
                    // first, so this rethrow is never reached.
                    throw;
                }
                catch (SocketException se)
                {
                    this.HandleNetworkException(se);
                }
                catch (CommunicationException ce)
                {
                    this.HandleNetworkException(ce);
                }

                return this.m_CurrentStatus;
            }
        }

        /// <summary>
        /// Handles the network exception.
        /// </summary>
        /// <param name="exc">The exc.</param>
        private void HandleNetworkException(Exception exc)
        {
            // Always throws; each branch maps a transport failure to the exception type callers
            // expect, and anything unmatched becomes a CoreAPIException.
            if (exc is SecurityNegotiationException || exc is MessageSecurityException)
            {
                throw new DotNetAPINetworkException(DotNetAPINetworkException.ClientServerSecurityNegotiation, Resources.ClientServerSecurityNegotiation, exc);
            }

            if (exc is SocketException || exc is EndpointNotFoundException)
            {
                throw new DotNetAPINetworkException(DotNetAPINetworkException.UnableToConnectToApiServer, Resources.UnableToConnectToApiServer, exc);
            }

            // A fault carrying ExceptionDetail is reported as a version incompatibility regardless
            // of its message.
            if (exc is FaultException<ExceptionDetail>)
            {
                var fault = exc as FaultException<ExceptionDetail>;
                throw new DotNetAPIException(DotNetAPIException.IncompatibleCoreApiVersion, fault.Detail.Message);
            }

            throw new CoreAPIException(exc.Message, exc);
        }

        /// <summary>
        /// Verifies that the connection can perform requested work against the connected API server.
        /// </summary>
        protected void VerifyCanExecute()
        {
            if (!this.IsApiServerCompatible())
            {
                throw new DotNetAPIException(
                    DotNetAPIException.IncompatibleCoreApiVersion,
                    string.Format(Resources.IncompatibleApiServerVersion, this.ApiServerVersion, this.DotNetAPIVersion));
            }
        }

        /// <summary>
        /// Determines whether [is API server compatible].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the api server is compatible; otherwise, <c>false</c>.
        /// </returns>
        private bool IsApiServerCompatible()
        {
            // Only major and minor take part; build and revision are ignored. With a minimum of
            // 5.2, a server at 6.0 or 5.2.9 passes and 5.1 fails.
            if (this.ApiServerVersion.Major > MinimumCoreAPIVersion.Major)
            {
                return true;
            }

            if ((this.ApiServerVersion.Major == MinimumCoreAPIVersion.Major) && (this.ApiServerVersion.Minor >= MinimumCoreAPIVersion.Minor))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the authentication method.
        /// </summary>
        public AuthenticationType AuthenticationMethod { get; private set; }

        /// <summary>
        /// Gets or sets the URL to the API Server.
        /// </summary>
        public static string RESTAPIUrl
        {
            get
            {
                // Lookup happens on every read while the URL is empty, so a machine with neither
                // registry nor config value queries both sources each time.
                if (string.IsNullOrEmpty(m_url))
                {
                    RetrieveRESTAPIURL();
                }

                return m_url;
            }

            private set
            {
                // The first non-empty URL, or the same URL again, is stored as given.
                if (string.IsNullOrEmpty(m_url) || m_url == value)
                {
                    m_url = value;
                    return;
                }

                // An empty value clears the URL, so the next read falls back to registry and
                // config again.
                if (string.IsNullOrEmpty(value))
                {
                    m_url = value;
                    return;
                }

                // A different URL is never stored; it is only checked against the current one and
                // throws if they name another server.
                VerifyUrisMatch(m_url, value);
            }
        }

        /// <summary>
        /// Retrieves the REST API URL.
        /// </summary>
        private static void RetrieveRESTAPIURL()
        {
            // Try to retrieve the registry value for the url
            RetrieveRESTAPIURLFromRegistry();

            // If the registry then fall back on the config file.  This is the pattern
            // that is also supported in the other APIs
            if (string.IsNullOrEmpty(m_url))
            {
                RetrieveRESTAPIURLFromConfigFile();
            }
        }

        /// <summary>
        /// Retrieves the REST API URL from the registration.
        /// </summary>
        private static void RetrieveRESTAPIURLFromRegistry()
        {
            // Reads from the 64/32-bit view matching the process under HKLM; a missing key leaves
            // m_url unchanged so the config fallback runs.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryLocation, RegistryKeyPermissionCheck.ReadSubTree);
            if (key != null)
            {
                var val = key.GetValue(RegistryObjectName);
                // Throws InvalidCastException if the registry value is not a string; a missing
                // value yields null.
                m_url = (string)val;
                key.Close();
            }
        }

        /// <summary>
        /// Retrieves the REST API url from the config file.
        /// </summary>
        private static void RetrieveRESTAPIURLFromConfigFile()
        {
            string webConfigUrl = ConfigurationManager.AppSettings["ApiRestBaseUri"];
            if (!string.IsNullOrEmpty(webConfigUrl))
            {
                m_url = webConfigUrl;
            }
        }

        private static void VerifyUrisMatch(string currentUriString, string newUriString)
        {
            currentUriString = currentUriString.ToLowerInvariant();
            newUriString = newUriString.ToLowerInvariant();

            Uri currentUri = new Uri(currentUriString);
            Uri newUri = new Uri(newUriString);

            bool thereIsAMatch = false;
            foreach (var networkAdapterAddress1 in Dns.GetHostAddresses(currentUri.Host))
            {
                foreach (var networkAdapterAddress2 in Dns.GetHostAddresses(newUri.Host))
                {
                    if (networkAdapterAddress1.Equals(networkAdapterAddress2))
                    {
                        thereIsAMatch = true;
                        break;
                    }
                }

                if (thereIsAMatch)
                {
                    break;
                }
            }

            if (!thereIsAMatch)
            {
                // No shared address means the new URL points elsewhere, and a connection may hold
                // only one server URL per process.
                ThrowMultipleURIException();
            }
            else
            {
                // Make sure one did not provide an IP and the other did not.  
                newUriString = newUriString.Replace(newUri.Host, currentUri.Host);

                // Verify the hosts 
                currentUriString = RemoveTrailingSlash(currentUriString);
                newUriString = RemoveTrailingSlash(newUriString);

                currentUri = new Uri(currentUriString.ToLowerInvariant());
                newUri = new Uri(newUriString.ToLowerInvariant());

                // After the host swap, scheme, port, path and query must still be identical, so
                // the same host with a different path or port is rejected.
                if (!(Uri.Compare(currentUri, newUri, UriComponents.AbsoluteUri, UriFormat.SafeUnescaped, StringComparison.InvariantCultureIgnoreCase) == 0))
                {
                    ThrowMultipleURIException();
                }
            }
        }

        private static void ThrowMultipleURIException()
        {
            throw new DotNetAPIException(ErrorCode.DotNetMultipleUriNotAllowed, ErrorCode.GetMeaning(ErrorCode.DotNetMultipleUriNotAllowed));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the session token.
        /// </summary>
        public string SessionToken { get; private set; }

        /// <summary>
        /// Gets the user name of the connection.
        /// </summary>
        public string UserName
        {
            get
            {
                return this.m_UserName;
            }

            internal set
            {
                this.m_UserName = value;
            }
        }

        /// <summary>
        /// Gets the Id of the current user.
        /// </summary>
        public DomainId UserId
        {
            get
            {
                // Reading the user id can trigger a server sign-in when authentication was set but
                // no user has been retrieved yet.
                this.RetrieveCurrentUser();
                return this.m_UserId;
            }

            private set
            {
                this.m_UserId = value;
            }
        }

        /// <summary>
        /// Returns the password
        /// </summary>
        string IPasswordAccessibility.Password
        {
            get
            {
                return this.m_password;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the . is acting as proxy.
        /// </summary>
        public bool IsActingAsProxy { get; private set; }

        /// <summary>
        /// Gets the ID of the User that I am proxying
        /// </summary>
        public string ProxyUserId { get; internal set; }

        /// <summary>
        /// Gets the folder rights cache.
        /// </summary>
        internal ClientCacheFolderRights<UserFolderAccessRightsInternal, FolderRightsSearchCriteria> FolderRightsCache
        {
            get
            {
                // The per-user caches below are created lazily through CachePerUser and are
                // emptied by RefreshCache, EndProxyFor, ProxyFor and CloseSession.
                return this.CachePerUser.FolderRightsCache;
            }
        }

        /// <summary>
        /// Gets the proxy for cache.
        /// </summary>
        internal ClientCacheProxyFor<User, ProxyUsersSearchCriteria> ProxyForCache
        {
            get
            {
                return this.CachePerUser.ProxyForCache;
            }
        }

        /// <summary>
        /// Gets the project access rights cache.
        /// </summary>
        internal ClientCacheProjectAccessRights<MyProjectAccessRights, ProjectSecuritySearchCriteria> ProjectAccessRightsCache
        {
            get
            {
                return this.CachePerUser.ProjectAccessRightsCache;
            }
        }

        /// <summary>
        /// Gets the licensed modules cache.
        /// </summary>
        internal ClientCacheLicensedModules LicensedModulesCache
        {
            get
            {
                return this.CachePerUser.LicensedModulesCache;
            }
        }

        /// <summary>
        /// Gets the contact category cache.
        /// </summary>
        internal ClientCacheContactCategory ContactCategoryCache
        {
            get
            {
                return this.CachePerUser.ContactCategoryCache;
            }
        }

        /// <summary>
        /// Gets the cache per user factory.
        /// </summary>
        private CachePerUserRegistry CachePerUser
        {
            get
            {
                // Not thread-safe: two threads reading at once may each build a registry and one
                // is discarded.
                if (this.m_cachePerUserFactory == null)
                {
                    this.m_cachePerUserFactory = new CachePerUserRegistry();
                }

                return this.m_cachePerUserFactory;
            }
        }

        /// <summary>
        /// Gets the language code of the current user.
        /// Returns the current culture specific language code of the API Server user calling the API.
        /// </summary>
        public string LocaleCode
        {
            get
            {
                this.RetrieveCurrentUser();
                // Holds the culture-specific code from the sign-in response, while
                // InternalLocaleCode holds the plain locale code.
                return this.m_localeCultureSpecificCode;
            }

            private set
            {
                this.m_localeCultureSpecificCode = value;
            }
        }

        /// <summary>
        /// Gets the locale code.
        /// </summary>
        internal string InternalLocaleCode
        {
            get
            {
                this.RetrieveCurrentUser();
                return this.m_localeCode;
            }

            private set
            {
                this.m_localeCode = value;
            }
        }

        /// <summary>
        /// Returns the current API Server user object.
        /// </summary>
        public User CurrentUser
        {
            get
            {
                this.RetrieveCurrentUser();
                return this.m_currentUser;
            }

            private set
            {
                this.m_currentUser = value;
            }
        }

        /// <summary>
        /// Returns the current API active user object.
        /// </summary>
        public User CurrentActiveUser
        {
            get
            {
                // While proxying, the proxied user takes precedence over the signed-in user.
                if (this.CurrentProxyUser != null)
                {
                    return this.CurrentProxyUser;
                }

                return this.CurrentUser;
            }
        }

        /// <summary>
        /// Retrieves the current user.
        /// </summary>
        private void RetrieveCurrentUser()
        {
            // Skipped once a user id is known or after a failed attempt, so a rejected sign-in is
            // not retried on every property read.
            if (this.m_UserId == null && !this.m_authenticationFailed)
            {
                switch (this.AuthenticationMethod)
                {
                    // With no method chosen nothing happens, leaving user id and current user
                    // null.
                    case AuthenticationType.NotSet:
                        break;
                    case AuthenticationType.UserNamePassword:
                        this.RetrieveCurrentUserUsingNamePassword(this.UserName, this.m_password);
                        break;
                    case AuthenticationType.Windows:
                        this.RetrieveCurrentUserByWindowsAuthentication();
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the current proxy active user object.
        /// </summary>
        public User CurrentProxyUser { get; private set; }

        /// <summary>
        /// Gets the application name passed in by the caller.
        /// </summary>
        public string CallerAppName { get { return this.m_callerAppName; } }
        #endregion

        #region Methods
        /// <summary>
        /// Provides authentication and impersonation
        /// When performing authentication and impersonation, the caller will bypass username and password validation. 
        /// This function is typically performed before performing any action.
        /// </summary>
        /// <param name="interActionUserName">Name of the inter action user.</param>
        public void AuthenticateAndImpersonateAs(string interActionUserName)
        {
            // The name is prefixed with the temporary domain constant before Windows
            // authentication proceeds.
            this.UserName = InterActionConstants.StringConstants.TempDomainName + "\\" + interActionUserName;
            this.Authenticate();
        }

        /// <summary>
        /// Provides authentication, which will enable the connection.
        /// </summary>
        public void Authenticate()
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Client, "Connection.Authenticate", "Authenticate()", () =>
            {
                // The version check runs before any sign-in, so an incompatible server fails
                // without contacting the authentication service.
                this.VerifyCanExecute();

                PerformanceMeasure.ApiServer = RESTAPIUrl;
                // Setting the method must come before RetrieveCurrentUser, which switches on it.
                this.AuthenticationMethod = AuthenticationType.Windows;
                this.RetrieveCurrentUser();

                // Caches need an authenticated user and ApplicationDefaults, so they load only
                // after sign-in succeeds.
                this.InitializeCaches();
                this.ApplyVersionSpecificStartupOperations();

                // These flags are set only when every step above has completed; an exception
                // leaves HasAuthenticated false.
                this.m_authenticationFailed = false;
                this.m_authenticationComplete = true;
            });
        }

        /// <summary>
        /// Provides authentication for windows users.
        /// </summary>
        private void RetrieveCurrentUserByWindowsAuthentication()
        {
            AuthenticateSessionResponse sessionResponse = null;
            ConnectionProxy cnxProxy = this.CreateNewConnectionServiceProxy();

            try
            {
                sessionResponse = cnxProxy.AuthenticateWindowsSession(this);
                // A non-success code marks the failure before throwing, so later property reads do
                // not retry sign-in.
                if (sessionResponse.ErrorCode == ErrorCode.Success)
                {
                    this.m_authenticationFailed = false;
                }
                else
                {
                    this.m_authenticationFailed = true;
                    throw new DotNetAPIException(sessionResponse.ErrorCode, sessionResponse.ErrorText);
                }

                if (!string.IsNullOrEmpty(sessionResponse.UserId))
                {
                    this.UserId = DomainId.Parse(sessionResponse.UserId);
                    UserBuilder bldr = this.BuilderFactory.GetUserBuilder();
                    this.CurrentUser = bldr.BuildDomainObject(sessionResponse.User);
                }
            }
            catch (FaultException ex)
            {
                this.m_authenticationFailed = true;

                var e = ex.Reason as IaFaultReason;
                // Server faults with an IA error code become API exceptions; invalid login gets
                // its own exception type.
                if ((e != null) && (e.ErrorCode != ErrorCode.Success))
                {
                    if (e.ErrorCode == ErrorCode.AuthenticateInvalidLogin)
                    {
                        throw new InvalidLoginException(ex.Message);
                    }

                    this.Logger.Log(LogLevel.Error, LogAction.Authenticate, InterActionConstants.ApplicationId.DotNetAPI, "ZalsaRen.InterAction.API.DotNet.Connection", "Authenticate()", "Authentication on client failed given user name ''. Server response: ''", Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new DotNetAPIException(e.ErrorCode, ex.Message);
                }

                // Faults without an IA reason go through the generic network mapping, which always
                // throws.
                this.HandleNetworkException(ex);
            }
            catch (SocketException se)
            {
                this.HandleNetworkException(se);
            }
            catch (CommunicationException ce)
            {
                this.HandleNetworkException(ce);
            }

            this.Logger.Log(LogLevel.Information, LogAction.Authenticate, InterActionConstants.ApplicationId.DotNetAPI, "ZalsaRen.InterAction.API.DotNet.Connection", "Authenticate()", "Integrated authenication suceeded on DotNet client.", Thread.CurrentThread.ManagedThreadId.ToString());
            // AcceptResponse sets user id and locale codes and clears proxy mode; it throws again
            // on a non-success code.
            this.AcceptResponse(sessionResponse);
        }

        /// <summary>
        /// Reauthenticates this instance.
        /// </summary>
        public void Reauthenticate()
        {
            // The password kept from the last password sign-in is reused; any other method falls
            // back to Windows authentication.
            this.m_UserId = null;
            if (this.AuthenticationMethod == AuthenticationType.UserNamePassword)
            {
                this.Authenticate(this.UserName, this.m_password);
            }
            else
            {
                this.Authenticate();
            }

            this.Logger.Log(LogLevel.Information, LogAction.Authenticate, InterActionConstants.ApplicationId.DotNetAPI, "Client.Connection", "Authenticate", "Client Reauthenticating", string.Empty);
        }

        /// <summary>
        /// Provides authentication to a user and password and will enable the connection.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The user password.</param>
        public void Authenticate(string userName, string password)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Client, "Connection.Authenticate", "Authenticate(string, string)", () =>
            {
                this.VerifyCanExecute();

                PerformanceMeasure.ApiServer = RESTAPIUrl;
                this.AuthenticationMethod = AuthenticationType.UserNamePassword;

                this.UserName = userName;
                // The password is kept in memory for Reauthenticate, RetrieveCurrentUser and
                // GetAppServerAccountParam until CloseSession nulls it.
                this.m_password = password;
                this.m_authenticationFailed = false;
                this.RetrieveCurrentUser();

                this.InitializeCaches();
                this.ApplyVersionSpecificStartupOperations();

                this.m_authenticationFailed = false;
                this.m_authenticationComplete = true;
            });
        }

        /// <summary>
        /// Applies the version specific startup operations.
        /// </summary>
        /// <exception cref="DotNetAPIException">Thrown if the API is in single user mode and the current user is not SA </exception>
        private void ApplyVersionSpecificStartupOperations()
        {
            IList<VersionSpecificStartupOperation> vsoStartupOperations;
            DotNetAPIExecuteVersionSpecificStartupOperation vsoStartupOperation;
            try
            {
                // Double-checked lock: version-specific startup operations run once per process,
                // not per connection, until CloseSession resets the static flag.
                if (!m_vssosApplied)
                {
                    lock (m_vssoLock)
                    {
                        if (!m_vssosApplied)
                        {
                            vsoStartupOperations = this.FindVSSOs();

                            foreach (VersionSpecificStartupOperation vso in vsoStartupOperations)
                            {
                                vsoStartupOperation = new DotNetAPIExecuteVersionSpecificStartupOperation(vso, this);
                                vsoStartupOperation.Execute();
                            }

                            // Set only after every operation succeeded; if one throws, the next
                            // authentication runs the whole list again.
                            m_vssosApplied = true;
                        }
                    }
                }

                // Checked on every authentication, even when the operations were already applied,
                // so in single user mode only the system administrator may sign in.
                if (SingleUserMode && CurrentUser.Id != InterActionConstants.UserId.SystemAdministrator)
                {
                    throw new DotNetAPIException(ErrorCode.DotNetAPIIsInSingleUserMode);
                }
            }
            catch (DotNetAPIException dnae)
            {
                this.Logger.Log(LogLevel.Critical, LogAction.Authenticate, InterActionConstants.ApplicationId.DotNetAPI, null, null, dnae.Message, null);
                // The exception is logged as critical first; rethrowing it this way resets its
                // stack trace.
                throw dnae;
            }
        }

        /// <summary>
        /// Finds the VSSOs.
        /// </summary>
        /// <returns>A list of VSSO interfaces to be executed.</returns>
        private List<VersionSpecificStartupOperation> FindVSSOs()
        {
            Version vbuild = new Version(Assembly.GetExecutingAssembly().GetName().Version.Major + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor + "." + Assembly.GetExecutingAssembly().GetName().Version.Build);
            Version vminorRev = new Version(Assembly.GetExecutingAssembly().GetName().Version.Major + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor);

            IList<VersionSpecificStartupOperation> buildSpecific = this.Versions.FindVersionSpecificStartupOperations(new VersionSpecificStartupOperationSearchCriteria
            {
                Version = vbuild,
                ApplicationId = InterActionConstants.ApplicationId.DotNetAPI
            });

            IList<VersionSpecificStartupOperation> majorMinorSpecific = this.Versions.FindVersionSpecificStartupOperations(new VersionSpecificStartupOperationSearchCriteria
            {
                Version = vminorRev,
                ApplicationId = InterActionConstants.ApplicationId.DotNetAPI
            });

            var opsToApply = new List<VersionSpecificStartupOperation>();
            if (buildSpecific != null)
            {
                // Build-specific operations are placed ahead of major.minor ones and run in that
                // order.
                opsToApply.AddRange(buildSpecific);
            }

            if (majorMinorSpecific != null)
            {
                opsToApply.AddRange(majorMinorSpecific);
            }

            return opsToApply;
        }

        /// <summary>
        /// Loads the default caches based on the database and the api version.
        /// </summary>
        private void InitializeCaches()
        {
            CacheFactory cacheFactory = new CacheFactory(this);
            // The application-defaults cache is loaded first because the page-size reads below go
            // through ApplicationDefaults.
            cacheFactory.GetApplicationDefaultsCache();

            // Page sizes are static, so the latest connection to initialize sets them for every
            // connection in the process.
            m_APIMaximumPageSize = this.ApplicationDefaults.GetApplicationDefault(InterActionConstants.ApplicationDefaultId.MaximumResultCount);
            m_APIDefaultPageSize = this.ApplicationDefaults.GetApplicationDefault(InterActionConstants.ApplicationDefaultId.DefaultPageSize);

            CachePerUser.InitializePerUserCache(this);

            // Security properties are reset on every cache initialization, including after a proxy
            // starts or ends.
            SecurityManager.ResetManagerLevelSecurityProperties();
        }

        /// <summary>
        /// Refreshes all caches.
        /// </summary>
        public void RefreshCache()
        {
            // Shared caches are only marked dirty, while the per-user registry is cleared and
            // dropped before being rebuilt.
            CacheRegistry.SetAllCachesToDirty();
            if (this.m_cachePerUserFactory != null)
            {
                this.m_cachePerUserFactory.ClearCaches();
            }

            this.m_cachePerUserFactory = null;
            this.InitializeCaches();
        }

        /// <summary>
        /// Gets the API maximum page size.
        /// </summary>
        internal static int APIMaximumPageSize
        {
            get
            {
                var retVal = 0;
                if (m_APIMaximumPageSize != null && m_APIMaximumPageSize.Value != null)
                {
                    // A missing, null or zero server value falls back to the standard value; a
                    // non-numeric value throws from Convert.ToInt32.
                    retVal = Convert.ToInt32(m_APIMaximumPageSize.Value);
                }

                if (retVal == 0)
                {
                    // For example, a server value of "0" yields 10000.
                    retVal = StandardMaximumPageSize;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Gets the API default page size.
        /// </summary>
        internal static int APIDefaultPageSize
        {
            get
            {
                var retVal = 0;
                if (m_APIDefaultPageSize != null && m_APIDefaultPageSize.Value != null)
                {
                    retVal = Convert.ToInt32(m_APIDefaultPageSize.Value);
                }

                if (retVal == 0)
                {
                    // For example, no server default yields 200.
                    retVal = StandardDefaultPageSize;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Retrieves the current user using name password.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        private void RetrieveCurrentUserUsingNamePassword(string userName, string password)
        {
            AuthenticateSessionResponse response = new AuthenticateSessionResponse();
            try
            {
                ConnectionProxy cnxProxy = this.CreateNewConnectionServiceProxy();
                // Only the user name is passed here; the password is read by the proxy from this
                // connection through IPasswordAccessibility.
                response = cnxProxy.AuthenticateInterActionSession(this, userName);
                if (response.ErrorCode == ErrorCode.Success)
                {
                    this.m_authenticationFailed = false;
                }
                else
                {
                    this.m_authenticationFailed = true;
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                if (!string.IsNullOrEmpty(response.UserId))
                {
                    this.UserId = DomainId.Parse(response.UserId);
                    UserBuilder bldr = this.BuilderFactory.GetUserBuilder();
                    this.CurrentUser = bldr.BuildDomainObject(response.User);
                }
            }
            catch (FaultException ex)
            {
                this.m_authenticationFailed = true;

                var e = ex.Reason as IaFaultReason;
                if (e != null && e.ErrorCode != ErrorCode.Success)
                {
                    if (e.ErrorCode == ErrorCode.AuthenticateInvalidLogin)
                    {
                        throw new InvalidLoginException(ex.Message);
                    }

                    this.Logger.Log(LogLevel.Error, LogAction.Authenticate, InterActionConstants.ApplicationId.DotNetAPI, "ZalsaRen.InterAction.API.DotNet.Connection", "Authenticate(string userName, string password)", "Username/password authentication on client failed given user name '" + userName + "'", Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new DotNetAPIException(e.ErrorCode, ex.Message);
                }

                this.HandleNetworkException(ex);
            }
            catch (SocketException se)
            {
                this.HandleNetworkException(se);
            }
            catch (CommunicationException ce)
            {
                this.HandleNetworkException(ce);
            }

            // The user id is parsed again outside the try block, after the success path has
            // already set it.
            if (!string.IsNullOrEmpty(response.UserId))
            {
                this.UserId = DomainId.Parse(response.UserId);
            }

            this.Logger.Log(LogLevel.Information, LogAction.Authenticate, InterActionConstants.ApplicationId.DotNetAPI, "ZalsaRen.InterAction.API.DotNet.Connection", "Authenticate(string userName, string password)", "Username/password authentication suceeded on client.", Thread.CurrentThread.ManagedThreadId.ToString());
            this.AcceptResponse(response);
        }

        /// <summary>
        /// Closes the session.
        /// </summary>
        public void CloseSession()
        {
            this.m_authenticationComplete = false;
            this.m_authenticationFailed = false;
            this.m_AccountPlanManager = null;
            this.m_ActivityManager = null;
            this.m_AdditionalFieldManager = null;
            this.m_AddressManager = null;
            this.m_AnalysisStatisticsManager = null;
            this.m_ApplicationDefaultManager = null;
            this.m_AppointmentManager = null;
            this.m_CacheManager = null;
            this.m_contactCategoryManager = null;
            this.m_ContactManager = null;
            this.m_CountryManager = null;
            this.m_CultureManager = null;
            this.m_CustomEntityManager = null;
            this.m_ElectronicAddressManager = null;
            this.m_EngagementManager = null;
            this.m_HarvestNotificationManager = null;
            this.m_IAAppServerManager = null;
            this.m_LocationTypeManager = null;
            this.m_LogManager = null;
            this.m_MatterManager = null;
            this.m_MilestoneManager = null;
            this.m_NomenclatureManager = null;
            this.m_OpportunityManager = null;
            this.m_PhoneManager = null;
            this.m_RawProjectManager = null;
            this.m_RelationshipManager = null;
            this.m_ReservedManager = null;
            this.m_SecurityManager = null;
            this.m_StateManager = null;
            this.m_TaskManager = null;
            this.m_UnitOfMeasureManager = null;
            this.m_userCollectionManager = null;
            this.m_UserManager = null;
            this.m_VersionManager = null;
            // Static flag: clearing it makes the next authentication on any connection run the
            // startup operations again.
            m_vssosApplied = false;
            this.m_UserName = null;
            this.m_password = null;
            this.m_MyCultureInfo = null;
            this.IsActingAsProxy = false;
            this.ProxyUserId = null;
            this.CurrentProxyUser = null;
            this.m_UserId = null;
            this.m_CurrentStatus = null;
            // Static page sizes are cleared for every connection in the process, not just this
            // one.
            m_APIDefaultPageSize = null;
            m_APIMaximumPageSize = null;

            if (this.m_cachePerUserFactory != null)
            {
                // The per-user registry is cleared and disposed before release, unlike
                // RefreshCache which only clears it.
                this.CachePerUser.ClearCaches();
                this.CachePerUser.Dispose();
                this.m_cachePerUserFactory = null;
            }

            CacheRegistry.SetAllCachesToDirty();
            // Resets the authentication method to NotSet and builds a fresh builder factory,
            // leaving the object ready to authenticate again.
            this.InitializeConnection();
        }

        /// <summary>
        /// Ends proxing for current user.
        /// </summary>
        public void EndProxyFor()
        {
            if (this.IsActingAsProxy)
            {
                this.IsActingAsProxy = false;
                this.CurrentProxyUser = null;
                this.ProxyUserId = null;
                this.InitializeCaches();
            }
        }

        /// <summary>
        /// Configures the . object to proxy for another user.
        /// </summary>
        /// <param name="proxyUserId">The proxy user id.</param>
        public void ProxyFor(string proxyUserId)
        {
            ConnectionProxy cnxProxy = this.CreateNewConnectionServiceProxy();
            try
            {
                if (this.IsActingAsProxy)
                {
                    // Asking to proxy for yourself ends proxy mode and makes no server call.
                    if (DomainId.Parse(proxyUserId) == this.CurrentUser.Id)
                    {
                        this.EndProxyFor();
                        return;
                    }

                    // Switching to another user ends the current proxy first; asking for the same
                    // user again refreshes it through the server.
                    if (DomainId.Parse(proxyUserId) != this.CurrentProxyUser.Id)
                    {
                        this.EndProxyFor();
                    }
                }

                GetProxyForResponse response = cnxProxy.GetProxyFor(this, proxyUserId);
                // When the server returns no contact id, or there is no current user, proxy mode
                // is left unchanged with no error.
                if (response.ProxyForContactId != null && this.CurrentUser != null)
                {
                    this.IsActingAsProxy = true;
                    this.CurrentProxyUser = new User();
                    this.CurrentProxyUser.Id = DomainId.Parse(proxyUserId);
                    this.CurrentProxyUser.AccountName = response.ProxyForAccountName;
                    this.CurrentProxyUser.FirstName = response.ProxyForFirstName;
                    this.CurrentProxyUser.LastName = response.ProxyForLastName;
                    if (response.ProxyForContact != null)
                    {
                        var personBuilder = this.BuilderFactory.GetPersonBuilder();
                        this.CurrentProxyUser.Contact = (Person)personBuilder.BuildDomainObject(response.ProxyForContact);
                    }

                    if (response.ProxyForContactCollectionId != null)
                    {
                        this.CurrentProxyUser.ContactCollectionId = DomainId.Parse(response.ProxyForContactCollectionId);
                    }

                    this.ProxyUserId = this.CurrentProxyUser.Id.ToString();

                    // Caches are rebuilt so rights and folder caches reflect the proxied user.
                    this.InitializeCaches();
                }
            }
            catch (FaultException ex)
            {
                this.HandleNetworkException(ex);
            }
            catch (SocketException se)
            {
                this.HandleNetworkException(se);
            }
            catch (CommunicationException ce)
            {
                this.HandleNetworkException(ce);
            }
        }
        #endregion

        /// <summary>
        /// Gets the proxy for users.
        /// </summary>
        /// <returns>Users that I can proxy for</returns>
        public List<User> GetProxyForUsers()
        {
            List<User> users = new List<User>(this.Users.GetProxyForUsersByUserId(this.UserId));
            return users;
        }

        /// <summary>
        /// Gets the users who I can proxy for.
        /// </summary>
        /// <returns>A list of users who I can proxy for</returns>
        public List<User> GetUsersWhoICanProxyFor()
        {
            List<User> users = new List<User>(this.Users.GetUsersWhoICanProxyFor());
            return users;
        }

        /// <summary>
        /// returns the API server version.
        /// </summary>
        protected Version ApiServerVersion
        {
            get
            {
                if (MCoreCoreApiVersion == null)
                {
                    lock (m_coreAPIVersionLock)
                    {
                        if (MCoreCoreApiVersion == null)
                        {
                            // Static and filled once per process: the first connection's server
                            // version is used by all later ones, even after CloseSession.
                            MCoreCoreApiVersion = new Version(this.Status.CoreAPIVersion);
                        }
                    }
                }

                return MCoreCoreApiVersion;
            }
        }

        /// <summary>
        /// returns the minimum server DLL version
        /// </summary>
        protected static Version MinimumCoreAPIVersion
        {
            get
            {
                if (m_minimumCoreAPIVersion == null)
                {
                    lock (m_minimumCoreAPIVersionLock)
                    {
                        if (m_minimumCoreAPIVersion == null)
                        {
                            // The overall version of the compatible API Server but digit that will only be incremented when backward incompatible changes occur
                            string overallVersion = ConfigurationManager.AppSettings.Get("ClientMinimumApiServerVersion");
                            if (string.IsNullOrEmpty(overallVersion))
                            {
                                overallVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                            }

                            m_minimumCoreAPIVersion = new Version(overallVersion);
                        }
                    }
                }

                return m_minimumCoreAPIVersion;
            }
        }

        /// <summary>
        /// Builds the current user object.
        /// </summary>
        /// <param name="response">The response.</param>
        private void BuildCurrentUserObject(AuthenticateSessionResponse response)
        {
            this.CurrentUser = DomainObject.Instance<User>(DomainId.Parse(response.UserId), this);
            this.CurrentUser.MarkLoading();
            this.CurrentUser.AccountName = response.AccountName;
            this.CurrentUser.FirstName = response.FirstName;
            this.CurrentUser.LastName = response.LastName;
            if (response.ContactId != null)
            {
                this.CurrentUser.Contact = DomainObject.Instance<Person>(DomainId.Parse(response.ContactId), this);
                // Firm contacts have user firm scope disabled.
                if (DomainId.DomainIdClassType.FirmContact == this.CurrentUser.Contact.Id.ClassType)
                {
                    this.CurrentUser.Contact.UserFirmScope = UserFirmScopeIndicator.Disabled;
                }
            }

            this.CurrentUser.MarkLoaded();
        }

        /// <summary>
        /// Accepts the response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <exception cref="InvalidLoginException">Thrown when an user name/password combo is incorrect.</exception>
        /// <exception cref="DotNetAPIException">Thrown when a session token returns from the server.</exception>
        private void AcceptResponse(AuthenticateSessionResponse response)
        {
            // User id and locales are assigned before the error code is checked, so a failing
            // response still overwrites them.
            this.UserId = DomainId.Parse(response.UserId);
            this.InternalLocaleCode = response.LocaleCode;
            this.LocaleCode = response.CultureSpecificLocaleCode;
            this.IsActingAsProxy = false;

            if (response.ErrorCode == ErrorCode.AuthenticateInvalidLogin)
            {
                throw new InvalidLoginException(response.ErrorText);
            }

            if (response.ErrorCode != ErrorCode.Success)
            {
                throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
            }
        }

        /// <summary>
        /// Creates a new connection service proxy.
        /// </summary>
        /// <returns>A connection service proxy.</returns>
        private ConnectionProxy CreateNewConnectionServiceProxy()
        {
            // With no URL configured, the proxy's parameterless constructor chooses the endpoint.
            if (string.IsNullOrEmpty(RESTAPIUrl))
            {
                return new ConnectionProxy();
            }
            else
            {
                return new ConnectionProxy(RESTAPIUrl);
            }
        }

        /// <summary>
        /// Creates a new system service proxy.
        /// </summary>
        /// <returns>A system service proxy.</returns>
        private SystemProxy CreateNewSystemProxy()
        {
            if (string.IsNullOrEmpty(RESTAPIUrl))
            {
                return new SystemProxy();
            }
            else
            {
                return new SystemProxy(RESTAPIUrl);
            }
        }

        /// <summary>
        /// Removes the trailing slash.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>The url without a trailing slash.</returns>
        private static string RemoveTrailingSlash(string url)
        {
            // Throws on an empty string, since Substring would start at -1.
            if (url.Substring(url.Length - 1) == @"/")
            {
                url = url.Substring(0, url.Length - 1);
            }

            return url;
        }

        /// <summary>
        /// Validates that the current lazy load strategy has a correct value.
        /// </summary>
        private void VerifyCurrentLazyLoadStrategy()
        {
            string currentLazyLoadStrategyValue = LazyLoadStrategy.GetCurrentLazyLoadStrategyValue();
            if (!String.IsNullOrEmpty(currentLazyLoadStrategyValue))
            {
                // Accepted values are the LazyLoadOff and LazyLoadOn values, compared
                // case-insensitively; empty means unset and is allowed.
                if (String.Compare(currentLazyLoadStrategyValue, LazyLoadStrategy.LazyLoadOff, true, CultureInfo.InvariantCulture) != 0 &&
                    String.Compare(currentLazyLoadStrategyValue, LazyLoadStrategy.LazyLoadOn, true, CultureInfo.InvariantCulture) != 0)
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidLazyLoadStrategy, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidLazyLoadStrategy));
                }
            }
        }

        /// <summary>
        /// Initializes the connection.
        /// </summary>
        private void InitializeConnection()
        {
            this.AuthenticationMethod = AuthenticationType.NotSet;
            this.m_builderFactory = new BuilderFactory(this);
            // Runs from every constructor and from CloseSession, so an invalid lazy-load setting
            // prevents building a connection at all.
            this.VerifyCurrentLazyLoadStrategy();
        }

        #region Managers

        /// <summary>
        /// Manager for accessing Connection.Activity object methods on the System tier.
        /// </summary>
        public ActivityManager Activities
        {
            get
            {
                // Managers are created on first use and dropped by CloseSession; the properties
                // are not thread-safe.
                if (this.m_ActivityManager == null)
                {
                    this.m_ActivityManager = new ActivityManager(this);
                }

                return this.m_ActivityManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Appointment object methods on the System tier.
        /// </summary>
        public AppointmentManager Appointments
        {
            get
            {
                if (this.m_AppointmentManager == null)
                {
                    this.m_AppointmentManager = new AppointmentManager(this);
                }

                return this.m_AppointmentManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Contact object methods on the System tier.
        /// </summary>
        public ContactManager Contacts
        {
            get
            {
                if (this.m_ContactManager == null)
                {
                    this.m_ContactManager = new ContactManager(this);
                }

                return this.m_ContactManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.ContactCategory object methods on the System tier.
        /// </summary>
        public ContactCategoryManager ContactCategories
        {
            get
            {
                if (this.m_contactCategoryManager == null)
                {
                    this.m_contactCategoryManager = new ContactCategoryManager(this);
                }

                return this.m_contactCategoryManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Relationship object methods on the System tier.
        /// </summary>
        public RelationshipManager Relationships
        {
            get
            {
                if (this.m_RelationshipManager == null)
                {
                    this.m_RelationshipManager = new RelationshipManager(this);
                }

                return this.m_RelationshipManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.UnitOfMeasure object methods on the System tier.
        /// </summary>
        public UnitOfMeasureManager UnitsOfMeasure
        {
            get
            {
                if (this.m_UnitOfMeasureManager == null)
                {
                    this.m_UnitOfMeasureManager = new UnitOfMeasureManager(this);
                }

                return this.m_UnitOfMeasureManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.HarvestNotification object methods on the System tier.
        /// </summary>
        public HarvestNotificationManager HarvestNotification
        {
            get
            {
                if (this.m_HarvestNotificationManager == null)
                {
                    this.m_HarvestNotificationManager = new HarvestNotificationManager(this);
                }

                return this.m_HarvestNotificationManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Country object methods on the System tier.
        /// </summary>
        public CountryManager Countries
        {
            get
            {
                if (this.m_CountryManager == null)
                {
                    this.m_CountryManager = new CountryManager(this);
                }

                return this.m_CountryManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.State object methods on the System tier.
        /// </summary>
        public StateManager States
        {
            get
            {
                if (this.m_StateManager == null)
                {
                    this.m_StateManager = new StateManager(this);
                }

                return this.m_StateManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Log object methods on the System tier.
        /// </summary>
        public LogManager Logger
        {
            get
            {
                if (this.m_LogManager == null)
                {
                    this.m_LogManager = new LogManager(this);
                }

                return this.m_LogManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Group object methods on the System tier.
        /// </summary>
        public GroupManager Groups
        {
            get
            {
                // Group and folder managers are not cached; each read returns a new instance.
                return new GroupManager(this);
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Folder object methods on the System tier.
        /// </summary>
        public FolderManager Folders
        {
            get
            {
                return new FolderManager(this);
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Project object methods on the System tier.
        /// </summary>
        internal RawProjectManager Projects
        {
            get
            {
                if (this.m_RawProjectManager == null)
                {
                    this.m_RawProjectManager = new RawProjectManager(this);
                }

                return this.m_RawProjectManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Project object methods on the System tier.
        /// </summary>
        public IAAppServerManager IAAppServer
        {
            get
            {
                if (this.m_IAAppServerManager == null)
                {
                    this.m_IAAppServerManager = new IAAppServerManager(this);
                }

                return this.m_IAAppServerManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.ApplicationDefault object methods on the System tier.
        /// </summary>
        public ApplicationDefaultManager ApplicationDefaults
        {
            get
            {
                if (this.m_ApplicationDefaultManager == null)
                {
                    this.m_ApplicationDefaultManager = new ApplicationDefaultManager(this);
                }

                return this.m_ApplicationDefaultManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.ElectronicAddress object methods on the System tier.
        /// </summary>
        public ElectronicAddressManager ElectronicAddresses
        {
            get
            {
                if (this.m_ElectronicAddressManager == null)
                {
                    this.m_ElectronicAddressManager = new ElectronicAddressManager(this);
                }

                return this.m_ElectronicAddressManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.LocationType objects methods on the System tier.
        /// </summary>
        public LocationTypeManager LocationTypes
        {
            get
            {
                if (this.m_LocationTypeManager == null)
                {
                    this.m_LocationTypeManager = new LocationTypeManager(this);
                }

                return this.m_LocationTypeManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Phone object methods on the System tier.
        /// </summary>
        public PhoneManager Phones
        {
            get
            {
                if (this.m_PhoneManager == null)
                {
                    this.m_PhoneManager = new PhoneManager(this);
                }

                return this.m_PhoneManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Address object methods on the System tier.
        /// </summary>
        public AddressManager Addresses
        {
            get
            {
                if (this.m_AddressManager == null)
                {
                    this.m_AddressManager = new AddressManager(this);
                }

                return this.m_AddressManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Task object methods on the System tier.
        /// </summary>
        public TaskManager Tasks
        {
            get
            {
                if (this.m_TaskManager == null)
                {
                    this.m_TaskManager = new TaskManager(this);
                }

                return this.m_TaskManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Milestone object methods on the System tier.
        /// </summary>
        public MilestoneManager Milestones
        {
            get
            {
                if (this.m_MilestoneManager == null)
                {
                    this.m_MilestoneManager = new MilestoneManager(this);
                }

                return this.m_MilestoneManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Matter object methods on the System tier.
        /// </summary>
        public MatterManager Matters
        {
            get
            {
                if (this.m_MatterManager == null)
                {
                    this.m_MatterManager = new MatterManager(this);
                }

                return this.m_MatterManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.AccountPlan object methods on the System tier.
        /// </summary>
        public AccountPlanManager AccountPlans
        {
            get
            {
                if (this.m_AccountPlanManager == null)
                {
                    this.m_AccountPlanManager = new AccountPlanManager(this);
                }

                return this.m_AccountPlanManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Opportunity object methods on the System tier.
        /// </summary>
        public OpportunityManager Opportunities
        {
            get
            {
                if (this.m_OpportunityManager == null)
                {
                    this.m_OpportunityManager = new OpportunityManager(this);
                }

                return this.m_OpportunityManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Engagement object methods on the System tier.
        /// </summary>
        public EngagementManager Engagements
        {
            get
            {
                if (this.m_EngagementManager == null)
                {
                    this.m_EngagementManager = new EngagementManager(this);
                }

                return this.m_EngagementManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.User object methods on the System tier.
        /// </summary>
        public UserManager Users
        {
            get
            {
                if (this.m_UserManager == null)
                {
                    this.m_UserManager = new UserManager(this);
                }

                return this.m_UserManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.EntityType and Connection.LookupValue object methods on the System tier.
        /// </summary>
        public NomenclatureManager Nomenclature
        {
            get
            {
                if (this.m_NomenclatureManager == null)
                {
                    this.m_NomenclatureManager = new NomenclatureManager(this);
                }

                return this.m_NomenclatureManager;
            }
        }

        /// <summary>
        /// Manager for accessing and updating additional fields.
        /// </summary>
        public AdditionalFieldManager AdditionalFields
        {
            get
            {
                if (this.m_AdditionalFieldManager == null)
                {
                    this.m_AdditionalFieldManager = new AdditionalFieldManager(this);
                }

                return this.m_AdditionalFieldManager;
            }
        }

        /// <summary>
        /// Manager for accessing culture information based on the current user.
        /// </summary>
        public CultureManager CultureManager
        {
            get
            {
                if (this.m_CultureManager == null)
                {
                    this.m_CultureManager = new CultureManager(this);
                }

                return this.m_CultureManager;
            }
        }

        /// <summary>
        /// Manager for accessing security information.
        /// </summary>
        public SecurityManager SecurityManager
        {
            get
            {
                if (this.m_SecurityManager == null)
                {
                    this.m_SecurityManager = new SecurityManager(this);
                }

                return this.m_SecurityManager;
            }
        }

        /// <summary>
        /// Gets the current culture info.
        /// </summary>
        public CultureInfo MyCultureInfo
        {
            get
            {
                if (this.m_MyCultureInfo == null)
                {
                    // LocaleCode may trigger sign-in; the culture is created with user overrides
                    // off so machine settings do not alter it.
                    ManagerArgumentValidator.ValidateArguments(this.LocaleCode);
                    this.m_MyCultureInfo = new CultureInfo(this.LocaleCode, false);
                }

                return this.m_MyCultureInfo;
            }
        }

        /// <summary>
        /// Manager for accessing system custom entities.
        /// </summary>
        public CustomEntityManager CustomEntities
        {
            get
            {
                if (this.m_CustomEntityManager == null)
                {
                    this.m_CustomEntityManager = new CustomEntityManager(this);
                }

                return this.m_CustomEntityManager;
            }
        }

        /// <summary>
        /// Manager for accessing versioning information.
        /// </summary>
        public VersionManager Versions
        {
            get
            {
                if (this.m_VersionManager == null)
                {
                    this.m_VersionManager = new VersionManager(this);
                }

                return this.m_VersionManager;
            }
        }

        /// <summary>
        /// Manager for accessing plans cross sell analysis.
        /// </summary>
        public AnalysisStatisticsManager AnalysisStatistics
        {
            get
            {
                if (this.m_AnalysisStatisticsManager == null)
                {
                    this.m_AnalysisStatisticsManager = new AnalysisStatisticsManager(this);
                }

                return this.m_AnalysisStatisticsManager;
            }
        }

        /// <summary>
        /// Manager for accessing cache management routines.
        /// </summary>
        public CacheManager CacheManager
        {
            get
            {
                if (this.m_CacheManager == null)
                {
                    this.m_CacheManager = new CacheManager(this);
                }

                return this.m_CacheManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.UserCollection object methods on the System tier.
        /// </summary>
        public UserCollectionManager UserCollections
        {
            get
            {
                if (this.m_userCollectionManager == null)
                {
                    this.m_userCollectionManager = new UserCollectionManager(this);
                }

                return this.m_userCollectionManager;
            }
        }

        /// <summary>
        /// Manager for accessing Connection.Reserved object methods on the system tier.
        /// </summary>
        public ReservedManager Reserved
        {
            get
            {
                if (this.m_ReservedManager == null)
                {
                    this.m_ReservedManager = new ReservedManager(this);
                }

                return this.m_ReservedManager;
            }
        }


        /// <summary>
        /// Manager for Connection.Locale object methods on the system tier.
        /// </summary>
        public LocaleManager Locales => 
                m_LocaleManager ?? (m_LocaleManager = new LocaleManager(this));

    /// <summary>
    /// Gets the builder factory.
    /// </summary>
    internal BuilderFactory BuilderFactory
        {
            get
            {
                return this.m_builderFactory;
            }
        }

        /// <summary>
        /// Gets the size of the standard default page.
        /// </summary>
        internal static int StandardDefaultPageSize
        {
            get
            {
                return m_standardDefaultPageSize;
            }
        }

        /// <summary>
        /// Gets the size of the standard maximum page.
        /// </summary>
        internal static int StandardMaximumPageSize
        {
            get
            {
                return m_standardMaximumPageSize;
            }
        }
        #endregion

        /// <summary>
        /// Gets a value indicating whether has authenticated.
        /// </summary>
        public bool HasAuthenticated
        {
            get
            {
                // True only after a completed authentication that has not failed since;
                // CloseSession sets it false.
                return !this.m_authenticationFailed && this.m_authenticationComplete;
            }
        }

        /// <summary>
        /// Gets the account of the user.
        /// </summary>
        public string eAccountName
        {
            get
            {
                if (this.HasAuthenticated)
                {
                    var appDefaultRole = ApplicationDefaults.GetApplicationDefault(InterActionConstants.ApplicationDefaultId.DatabaseRole);
                    if (appDefaultRole != null)
                    {
                        // Empty unless authenticated and a database role default exists; the
                        // database names come from the cached health check.
                        return IAEncryption.Encrypt(CurrentUser.AccountName, this.ClientAccountNumber, appDefaultRole.Value, Status.DatabaseServerName, Status.DatabaseName);
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the client account number for the API.
        /// </summary>
        public string ClientAccountNumber
        {
            get
            {
                if (this.HasAuthenticated)
                {
                    var applicationDefault = ApplicationDefaults.GetApplicationDefault(InterActionConstants.ApplicationDefaultId.ClientAccountNumber);
                    if (applicationDefault != null)
                    {
                        return applicationDefault.Value;
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the account params for the given connection to the app server.
        /// </summary>
        /// <returns>The account params for the given connection to the app server.</returns>
        public string GetAppServerAccountParam()
        {
            StringBuilder result = new StringBuilder();
            // The modes are checked independently and in this order; a mode matching none yields
            // only the optional proxy and app parts, which then begin with "&".
            if (this.Status.AuthenticationMode == AppServerAuthenticationMode.UsernamePassword)
            {
                result.Append("accountName=" + this.CurrentUser.AccountName);
                // The password is URL-encoded so reserved characters stay within its value.
                result.Append("&userPassword=" + Uri.EscapeDataString(this.m_password ?? string.Empty));
            }

            if (this.Status.AuthenticationMode == AppServerAuthenticationMode.SingleSignonUsernameOnly)
            {
                result.Append("accountName=" + this.CurrentUser.AccountName);
            }

            if (this.Status.AuthenticationMode == AppServerAuthenticationMode.SingleSignonUsernamePasswordPair)
            {
                result.Append("eAccountName=" + this.eAccountName);
            }

            if (this.IsActingAsProxy)
            {
                // For example, username-only mode while proxying with an app name gives
                // "accountName=a&proxyAccount=b&app=c".
                result.AppendFormat("&proxyAccount={0}", this.CurrentProxyUser.AccountName);
            }

            if (!string.IsNullOrWhiteSpace(this.m_callerAppName))
            {
                result.AppendFormat("&app={0}", this.m_callerAppName);
            }

            return result.ToString();
        }
        
        /// <summary>
        /// get the reserved key code from web.config
        /// </summary>
        string IConnection.ReservedKeyCode
        {
            get
            {
                // Read on every access; nothing is cached.
                string reservedKeyCode = ConfigurationTools.GetStringValue("InterActionReservedID");
                return reservedKeyCode;
            }
        }
    }
}
