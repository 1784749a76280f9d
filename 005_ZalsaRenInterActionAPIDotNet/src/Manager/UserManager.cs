/*
 * Exposes user lookups and user-account changes by turning criteria and domain objects into
 * transport requests, sending them through REST proxies built on Connection.RESTAPIUrl, and
 * turning the responses back into domain objects. Each public method runs its work inside
 * PerformanceMeasure.ExecuteAndAggregate under a label string, and the lambda writes its result
 * into a local that the method returns afterwards. Every remote call follows one sequence: build
 * the request, call the proxy, log and throw DotNetAPIException on a non-success code, run
 * CheckForSystemWarnings, then build and prepare domain objects. FaultException, SocketException
 * and CommunicationException are passed to HandleException and rethrown. Id lookups can be
 * answered from a client-side user cache, and the proxy-for list goes through the connection's
 * ProxyForCache; the read methods use CurrentConnection, while the write methods send over the
 * IConnection they are given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ErrorCode = ZalsaRen.InterAction.API.Common.ErrorCode;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// This class implements all business functions for the User Manager.
    /// </summary>
    public class UserManager : BaseManager
    {
        /// <summary>
        /// Id of the application default whose Value holds the site definition locale.
        /// GetUserFromServer reads it when asked to search in the site locale instead of the
        /// connection's own locale.
        /// </summary>
        private static readonly DomainId LocaleSiteDefinitionAppDefaultId = InterActionConstants.ApplicationDefaultId.DefaultSiteLocale;

        /// <summary>
        /// Chains to the connection constructor with null, so BaseManager is given no connection.
        /// </summary>
        internal UserManager()
            : this(null)
        {
        }

        /// <summary>
        /// Hands the connection to BaseManager and adds no state of its own.
        /// </summary>
        internal UserManager(Connection connection)
            : base(connection)
        {
        }

        #region Public Methods

        /// <summary>
        /// The FindUserDefaults method retrieves the user defaults data maintained for a specified user.
        /// </summary>
        /// <param name="userDefaultSerchCritera"></param>
        /// <returns></returns>
        public IList<UserDefaults> FindUserDefaults(UserDefaultSearchCriteria userDefaultSerchCritera)
        {
            // Assigned inside the measured lambda; it is still null if control returns here
            // without the lambda having reached the build step.
            IList<UserDefaults> userDefaults = null;
            
            // The label string identifies this overload in the aggregated measurements; the lambda
            // holds the whole request, including the exception handling.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.FindUserDefaults(UserDefaultSearchCriteria)", () =>
            {   
                try
                {
                    // A new SystemProxy is created for each call against the REST API url; the
                    // manager keeps no proxy instance between calls.
                    var systemProxy = new SystemProxy(Connection.RESTAPIUrl);
                    // No argument validation runs before this call, unlike the FindUsers
                    // overloads; the criteria object is converted to transport query fields and
                    // sent with CurrentConnection.
                    FindUserDefaultsResponse response = systemProxy.FindUserDefaults(CurrentConnection, userDefaultSerchCritera.BuildTransportQueryFields());

                    // Any code other than Success is logged with this manager's type name and a
                    // method name taken from a fresh StackFrame, then raised as DotNetAPIException
                    // carrying the server's code and text, so no domain objects are built from a
                    // failed response.
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    // Warnings are checked only after the error code test, so a failing response
                    // never reaches this step.
                    CheckForSystemWarnings(response);
                    // Converts each returned UserDefaultData with a user builder and runs
                    // PrepareDomainObjects over the list before it is stored.
                    userDefaults = BuildUserDefaultsDomainObjects(response.UserDefaults);
                }
                catch (FaultException ex)
                {
                    // FaultException is caught ahead of CommunicationException because it derives
                    // from it; with the broader clause first, this clause could never be reached
                    // and the code would not compile.
                    HandleException(ex);
                    // The bare throw rethrows the original exception with its stack trace intact,
                    // after HandleException has already seen it.
                    throw;
                }
                catch (SocketException ex)
                {
                    // SocketException is not part of the CommunicationException hierarchy, so it
                    // needs its own clause to reach HandleException.
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    // Catches the remaining WCF communication failures, such as timeouts, that are
                    // not faults.
                    HandleException(ex);
                    throw;
                }
            });

            return userDefaults;            
        }

        /// <summary>
        /// Builds one UserDefaults per transport item in server order; an empty input gives an
        /// empty list. Unlike BuildUserDomainObjects, it applies PrepareDomainObjects itself rather
        /// than leaving that to the caller.
        /// </summary>
        private IList<UserDefaults> BuildUserDefaultsDomainObjects(IList<UserDefaultData> userDefaults)
        {
            IList<UserDefaults> userDefaultsList = new List<UserDefaults>();

            foreach (UserDefaultData data in userDefaults)
            {
                // CreateUserBuilder is called once per item, so every item fetches the builder
                // again from the connection's BuilderFactory.
                userDefaultsList.Add(CreateUserBuilder().BuildDomainObject(data));
            }

            return PrepareDomainObjects(userDefaultsList);
        }

        /// <summary>
        /// The FindUsers method retrieves user information for a list of users based on the selection criteria specified.
        /// </summary>
        /// <param name="searchCriteria">The criteria used to selected users.</param>
        /// <param name="returnOptions">The options specifying what user information to return.</param>
        /// <param name="pageContext">The context of the paged results to be returned.</param>
        /// <returns>A list of users that meet the specified search criteria.</returns>
        public IList<User> FindUsers(UserSearchCriteria searchCriteria,
                                     UserReturnOptions returnOptions,
                                     PageContext pageContext)
        {
            // Filled either from the user cache or from the server; the early return in the lambda
            // leaves the cached list in place.
            IList<User> usersList = null;
            
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.FindUsers(UserSearchCriteria, UserReturnOptions, PageContext)", () =>
            {
                // All three arguments are validated before any cache or server access, so an
                // invalid call makes no request.
                ManagerArgumentValidator.ValidateArguments(searchCriteria, returnOptions, pageContext);

                // The user cache from CacheFactory answers id lookups here and is fed with every
                // server result of this overload.
                var clientCacheSCUserId = CacheFactory.GetUserCache();
                // Only searches that carry an Id consult the cache; any other criteria always go
                // to the server.
                if (searchCriteria.Id != null)
                {
                    // Searches the cache with the same criteria and the current connection,
                    // passing no server method.
                    usersList = clientCacheSCUserId.FindDomainObjects(searchCriteria, CurrentConnection, null);
                    // Exactly one hit counts as an answer; zero hits or several hits fall through
                    // to the server call. For example, an id whose single user is cached returns
                    // that one user without any request.
                    if (usersList != null && usersList.Count == 1)
                    {
                        // On a cache hit the caller's IncludeContact choice is applied by clearing
                        // Contact on the returned user when the caller did not ask for it.
                        if (!returnOptions.IncludeContact)
                        {
                            usersList[0].Contact = null;
                        }
                        // Returns from the lambda only, which ends the measured block with
                        // usersList already set; the method then returns that list.
                        return;
                    }
                }
                
                // Always set returnContactOptions.IncludeContact to true to support getDisplayName in User. Strip out contact at Manager if caller didn't explicitly ask for it.
                returnOptions.IncludeContact = true;

                // The true flag makes the server search use the site definition locale rather than
                // the connection's locale. The IncludeContact change made just above is on the
                // caller's returnOptions object, so the caller sees it set to true after this
                // call.
                usersList = GetUserFromServer(searchCriteria, returnOptions, pageContext, true);
                // Every server result, including an empty list, is handed to the cache after the
                // request succeeds; a failed request throws before this line.
                clientCacheSCUserId.AddItemsToCache(usersList);                               
            });


        
            return usersList;
        }

        /// <summary>
        /// The FindUsers method, called for caching the lookup list. Depreciated in the next release after 6.10.
        /// </summary>
        /// <param name="criteria">User search criteria</param>
        /// <returns>IList Users</returns>
        internal IList<User> FindUsersForCache(UserSearchCriteria criteria)
        {
            // Fetches users for filling a cache with default return options, no paging and the
            // site definition locale. It bypasses argument validation, the user cache and
            // performance measurement, and goes straight to the server.
            return GetUserFromServer(criteria, new UserReturnOptions(), new PageContext(PagingMode.NoPaging), true);
        }

        /// <summary>
        /// The FindUsers method provides a means of retrieving all users information that meets the specified criteria.
        ///  This method uses the search expression syntax to specify search criteria.
        /// </summary>
        /// <param name="searchCriteria">User search criteria.</param>
        /// <param name="userSearchOptions">User search options specified in the advanced user search.</param>
        /// <param name="returnOptions">The user return options specifying what user information to return from the specified search.</param>
        /// <param name="pageContext">The context of the paged results to be returned.</param>
        /// <returns>A list of users that meet the specified search criteria.</returns>
        public IList<User> FindUsers(ISearchExpression searchCriteria,
                                     UserSearchOptions userSearchOptions,                                     
                                     UserReturnOptions returnOptions,
                                     PageContext pageContext)
        {
            IList<User> usersList = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.FindUsers(ISearchExpression, UserSearchOptions, UserReturnOptions, PageContext)",  () =>
            {
                // Only returnOptions and pageContext are validated; the search expression itself
                // may be null and is handled further down.
                ManagerArgumentValidator.ValidateArguments(returnOptions, pageContext);

                // A missing UserSearchOptions is replaced with a default instance, so
                // GetUserFromServer can always call BuildTransportFields on it.
                if (userSearchOptions == null)
                {
                    userSearchOptions = new UserSearchOptions();
                }

                // Always set returnContactOptions.IncludeContact to true to support getDisplayName in User. Strip out contact at Manager if caller didn't explicitly ask for it.
                returnOptions.IncludeContact = true;

                // A plain SearchExpression is wrapped in a CompoundSearchExpression; any other
                // expression type, or null, is passed unchanged. The server later receives the
                // ToString text of whatever is passed.
                ISearchExpression criteria = searchCriteria is SearchExpression
                                                 ? new CompoundSearchExpression(searchCriteria)
                                                 : searchCriteria;
                    
                // This overload neither consults nor fills the user cache and does not set any
                // locale on the request.
                usersList = GetUserFromServer(criteria, userSearchOptions, returnOptions, pageContext);
            });            

            return usersList;
        }

        /// <summary>
        /// Runs a criteria search on the server and copies page size, total count and next-page
        /// flag from the response into the caller's pageContext. It writes LocaleCode onto the
        /// caller's criteria object before sending, so that object keeps the chosen locale
        /// afterwards.
        /// </summary>
        internal IList<User> GetUserFromServer(UserSearchCriteria searchCriteria, UserReturnOptions returnOptions, PageContext pageContext, bool useSiteDefinitionLocale)
        {
            // With the flag set, the locale comes from the application default looked up through
            // CurrentConnection.ApplicationDefaults; otherwise it is the connection's
            // InternalLocaleCode.
            if (useSiteDefinitionLocale)
            {
                // Use the site definition lang
                var appSearchCriteria = new ApplicationDefaultSearchCriteria { Id = LocaleSiteDefinitionAppDefaultId };
                // This lookup is a separate request made before the user search and outside the
                // try block below, so its failures are not routed through this method's catch
                // clauses.
                var appResponse = CurrentConnection.ApplicationDefaults.FindApplicationDefaults(appSearchCriteria);
                // Takes the first result's Value; the lookup has to return at least one item,
                // otherwise indexing fails before any user request is made.
                string siteDefinitionLangauge = appResponse[0].Value;
                searchCriteria.LocaleCode = siteDefinitionLangauge;
            }
            else
            {
                // Use the connection lang
                searchCriteria.LocaleCode = CurrentConnection.InternalLocaleCode;
            }

            try
            {               
                var systemProxy = new SystemProxy(Connection.RESTAPIUrl);
                // Criteria, return options and page context are each converted to their transport
                // form and sent together as one FindUsers request.
                FindUsersResponse response = systemProxy.FindUsers(CurrentConnection, searchCriteria.BuildTransportQueryFields(), 
                                                                                      returnOptions.BuildTransportReturnFields(),
                                                                                      pageContext.BuildTransportPageContext());

                // A failed response is logged and thrown before pageContext is touched, so on
                // error the caller's page context keeps the values it had before the call.
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // Warnings are checked before the page context is updated in this overload; the
                // advanced-search overload updates the page context first.
                CheckForSystemWarnings(response);

                // ApparentPageSize is the number of users actually returned, not the requested
                // size; for example, a response holding 25 users sets it to 25 whatever size was
                // asked for.
                pageContext.ApparentPageSize = response.Users.Count;
                // A missing TotalCount becomes 0, so an absent count and an empty result set leave
                // the same value in the page context.
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;
                // Users are built in response order and then passed through PrepareDomainObjects
                // before being returned.
                IList<User> users = BuildUserDomainObjects(response.Users);
                return PrepareDomainObjects(users);
            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs an advanced search: the expression travels as text together with the transport
        /// search options, and pageContext is updated from the response in the same way as in the
        /// criteria overload. No locale is set here.
        /// </summary>
        internal IList<User> GetUserFromServer(ISearchExpression searchCriteria, UserSearchOptions userSearchOptions,
                                               UserReturnOptions returnOptions,
                                               PageContext pageContext)
        {
            try
            {
                var searchExpressionData = new UserAdvancedSearchCriteriaData();
                // With a null expression the CompoundSearchExpression field keeps its default
                // value and only the search options are filled in.
                if (searchCriteria != null)
                {
                    searchExpressionData.CompoundSearchExpression = searchCriteria.ToString();
                }
                // userSearchOptions is dereferenced without a null check; the public FindUsers
                // overload substitutes a default instance before calling.
                searchExpressionData.UserSearchOptions = userSearchOptions.BuildTransportFields();                              
                
                var systemProxy = new SystemProxy(Connection.RESTAPIUrl);
                // Uses the FindUsers proxy overload that takes advanced search data in place of
                // query fields, with the same return fields and page context conversion.
                FindUsersResponse response = systemProxy.FindUsers(CurrentConnection, searchExpressionData, returnOptions.BuildTransportReturnFields(), pageContext.BuildTransportPageContext());
                
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // Same rule as in the criteria overload: an absent total becomes 0.
                pageContext.TotalResultCount = response.TotalCount.HasValue ? response.TotalCount.Value : 0;
                pageContext.HasNextPage = response.HasNextPage;

                // The page size is the count actually returned, set before the warnings check in
                // this overload.
                pageContext.ApparentPageSize = response.Users.Count;
                CheckForSystemWarnings(response);
                IList<User> users = BuildUserDomainObjects(response.Users);
                
                // Built users are prepared before return, matching the criteria overload.
                return PrepareDomainObjects(users);
            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// The FindUsers method retrieves user information for a list of users that meet the specified selection 
        /// criteria with default return options.
        /// </summary>
        /// <param name="searchCriteria">The criteria used to selected users.</param>
        /// <param name="pageContext">The context of the paged results to be returned.</param>
        /// <returns>A list of users that meet the specified search criteria.</returns>
        public IList<User> FindUsers(UserSearchCriteria searchCriteria, PageContext pageContext)
        {
            IList<User> users = null;
            
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.FindUsers(UserSearchCriteria, PageContext)", () =>
            {
                // Delegates to the full overload with a fresh UserReturnOptions, so its
                // validation, cache check and contact handling all apply; the inner call is
                // measured under its own label inside this outer measurement.
                users = FindUsers(searchCriteria, new UserReturnOptions(), pageContext);
            });            

            return users;

        }

        /// <summary>
        /// The GetUsersWhoCanProxyForMe method retrieves a list of users whom the current user can proxy for.
        /// </summary>
        /// <returns>A list of users available for proxying by the current user.</returns>
        public IList<User> GetUsersWhoCanProxyForMe()
        {
            IList<User> users = null;
        
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.GetUsersWhoCanProxyForMe()",  () =>
            {
                // Requests proxy users for the current user with ProxyUse.Other straight from the
                // server, without the ProxyForCache that GetUsersWhoICanProxyFor goes through.
                users = GetProxyUsers(ProxyUse.Other, MethodInfo.GetCurrentMethod().Name);
            });            

            return users;
        }

        /// <summary>
        /// This method retrieves a list of users who may be proxied for by the current user.
        /// </summary>
        /// <returns>The list of users whom the current user is allowed to proxy for.</returns>
        public IList<User> GetUsersWhoICanProxyFor()
        {
            // Holds the proxy id removed from the connection so the finally block can write it
            // back afterwards.
            string currentProxyUserId = null;

            // Set 'users' to an empty list as default value. This ensures that this method will not return null,
            // even when an exception occurs and is handled by the Framework.
            IList<User> users = new List<User>();

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.GetUsersWhoICanProxyFor()",  () =>
            {
                // Starts null, so the branch below always supplies the server delegate handed to
                // the cache.
                ServerMethod<User, ProxyUsersSearchCriteria> serverMethod = null;

                try
                {
                    //Unset proxy if exists for the duration of this method call
                    if (CurrentConnection.IsActingAsProxy)
                    {
                        // The proxy id is saved and then cleared on the shared connection for the
                        // length of the lookup, so the request runs as the signed-in user rather
                        // than as the proxied one; any other code using this connection meanwhile
                        // also sees no proxy id.
                        currentProxyUserId = CurrentConnection.ProxyUserId;
                        CurrentConnection.ProxyUserId = null;
                    }

                    // The proxy-for cache is taken from the connection rather than held by this
                    // manager.
                    ClientCacheProxyFor<User, ProxyUsersSearchCriteria> clientCache = CurrentConnection.ProxyForCache;
                    var proxySearchCriteria = new ProxyUsersSearchCriteria();
                    Connection connection = CurrentConnection;
                    ServerMethod<User, ProxyUsersSearchCriteria> sm = serverMethod;

                    ProxyUsersSearchCriteria searchCriteria = proxySearchCriteria;
                    // The delegate routes through CurrentConnection.Users rather than this
                    // instance and asks for ProxyUse.Proxy; the cache receives it as the server
                    // call it can make for these criteria.
                    if (serverMethod == null)
                    {
                        sm = criteria => CurrentConnection.Users.GetProxyUsers(ProxyUse.Proxy,
                                                                                     MethodInfo.GetCurrentMethod().
                                                                                         Name);
                    }

                    // Replaces the default empty list with whatever the cache returns.
                    users = clientCache.FindDomainObjects(searchCriteria, connection, sm);
                }
                finally
                {
                    // Runs whether or not the lookup throws; the saved id is written back under
                    // the same IsActingAsProxy test that guarded clearing it.
                    if (CurrentConnection.IsActingAsProxy)
                    {
                        //Re-set proxy if needed
                        CurrentConnection.ProxyUserId = currentProxyUserId;
                    }
                }                                                                
            });

            return users;
        }


        /// <summary>
        /// The method retrieves a list of users whom a given user can proxy for.
        /// </summary>
        /// <param name="UserId">User ID.</param>
        /// <returns>A list of users whom a given user can proxy for.</returns>
        public IList<User> GetProxyForUsersByUserId(DomainId UserId)
        {
            IList<User> users = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.GetProxyForUsersByUserId(DomainId UserId)", () =>
            {
                // Uses ConnectionProxy rather than SystemProxy, and does not validate UserId
                // before using it.
                var connectionProxy = new ConnectionProxy(Connection.RESTAPIUrl);
                FindProxyUsersResponse response = null;

                try
                {
                    var criteria = new ProxyForSearchCriteriaData();
                    // UserId is sent in its string form; since nothing validates it first, a null
                    // UserId throws NullReferenceException at this line inside the measured block.
                    criteria.UserId = UserId.ToString();
                    // Asks for ProxyUse.Other with an explicit user id, whereas GetProxyUsers
                    // always uses CurrentConnection.UserId.
                    criteria.ProxyUse = ProxyUse.Other.ToString();
                    response = connectionProxy.FindProxyUsers(CurrentConnection, criteria);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                    // Unlike the cache-based proxy lookups, this result is built and prepared
                    // directly from the response and is not stored anywhere.
                    users = PrepareDomainObjects(BuildUserDomainObjects(response.Users));
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });            

            return users;
        }


        /// <summary>
        /// The GetLocaleSpecificUserDisplayName method retrieves the locale specific user display name using the default return options.
        /// </summary>
        /// <param name="userId">The ID of the user whose locale specific display name should be retrieved.</param>
        /// <returns>The locale specific display name of the specified user.</returns>
        public string GetLocaleSpecificUserDisplayName(DomainId userId)
        {
            // Starts as an empty string, which is what the caller receives when no user matches
            // the id.
            string user = string.Empty;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.GetLocaleSpecificUserDisplayName(DomainId)",  () =>
            {
                var searchCriteria = new UserSearchCriteria {Id = userId};

                // Asks for the contact, so on a cache hit FindUsers keeps the Contact on the
                // returned user instead of clearing it.
                var userReturnOptions = new UserReturnOptions { IncludeContact = true };
                // Standard paging is used; only the first returned user is read below.
                var pageContext = new PageContext(PagingMode.StandardPaging);

                // Goes through the public FindUsers overload, so a single cached user for this id
                // is returned without a server call, and a server result is added to the cache.
                IList<User> users = FindUsers(searchCriteria, userReturnOptions, pageContext);
                if (users != null && users.Count > 0)
                {
                    // Only the first user is used, and its display name is computed against
                    // CurrentConnection.
                    user = users[0].GetDisplayNameForSpecificConnection(CurrentConnection);
                }
            });

            return user;
        }       

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// Fetches proxy users for the signed-in user of CurrentConnection with the given ProxyUse
        /// value, with no cache and no measurement of its own. GetUsersWhoCanProxyForMe calls it
        /// directly, and GetUsersWhoICanProxyFor reaches it through the cache delegate.
        /// </summary>
        internal IList<User> GetProxyUsers(ProxyUse proxyUse, string methodName)
        {
            try
            {
                var connectionProxy = new ConnectionProxy(Connection.RESTAPIUrl);
                var criteria = new ProxyForSearchCriteriaData();
                // The user id comes from CurrentConnection at call time, so the result depends on
                // who the connection is signed in as when the request is built.
                criteria.UserId = CurrentConnection.UserId.ToString();
                criteria.ProxyUse = proxyUse.ToString();
                // Sends the criteria over CurrentConnection; the ProxyUse value travels as the
                // enum member's name text.
                FindProxyUsersResponse response = connectionProxy.FindProxyUsers(CurrentConnection, criteria);

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);
                // Response users are converted and then prepared before return, mirroring the
                // other read paths.
                return PrepareDomainObjects(BuildUserDomainObjects(response.Users));
            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Converts transport users to domain users in response order; an empty input gives an
        /// empty list. It does not call PrepareDomainObjects, leaving that step to each caller.
        /// </summary>
        private IList<User> BuildUserDomainObjects(IList<UserData> users)
        {
            IList<User> userList = new List<User>();

            foreach (UserData userData in users)
            {
                // Each item fetches the builder again through CreateUserBuilder, as in
                // BuildUserDefaultsDomainObjects.
                userList.Add(CreateUserBuilder().BuildDomainObject(userData));
            }

            return userList;
        }

        /// <summary>
        /// Returns the UserBuilder from CurrentConnection's BuilderFactory; the write methods use
        /// it as well, even though their requests go over the connection passed to them.
        /// </summary>
        private UserBuilder CreateUserBuilder()
        {
            return CurrentConnection.BuilderFactory.GetUserBuilder();            
        }

        #endregion

        #region Write methods ... moved from ConnectionManager

        /// <summary>
        /// This method is used to add new user.
        /// </summary>
        /// <param name="userAccount">User to be added.</param>
        /// <returns>The DomainId of the new user.</returns>
        public DomainId AddUser(IConnection connection, UserAccount userAccount)
        {
            // Set inside the lambda and read after the measured block to form the returned id.
            AddUserResponse response = null;
           
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.AddUser(UserAccount)", () =>
            {
                // Only userAccount is validated; the connection parameter is used as given.
                ManagerArgumentValidator.ValidateArguments(userAccount);

                try
                {
                    // Write operations go through CRMProxy rather than SystemProxy or
                    // ConnectionProxy.
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    // The account is converted with the builder from CurrentConnection, while the
                    // request itself goes out over the connection argument.
                    UserAccountData userAccountData = CreateUserBuilder().BuildTransportObject(userAccount);
                    response = aProxy.AddUser(connection, userAccountData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    // Warnings are checked only for a successful response, before the new id is
                    // read.
                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });

            // The null check covers the case where control reaches here without the lambda having
            // assigned a response.
            if (response != null)
            {
                // Only a positive id counts as a created user: for example, UserId 42 yields a
                // DomainId for 42, while 0 or a negative value yields null.
                return response.UserId > 0 ? new DomainId(response.UserId) : null;
            }

            return null;
        }

        /// <summary>
        /// This method associates an existing user in the system to an existing contact.
        /// </summary>
        /// <param name="userId">The ID of the existing user.</param>
        /// <param name="contactId">The ID of the existing contact.</param>
        public void AssociateUserToFirmPersonnelContact(IConnection connection, DomainId userId, DomainId contactId)
        {
            // Label for the id overload; the whole association request runs inside the lambda.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.AssociateUserToFirmPersonnelContact(DomainId,DomainId)",  () =>
            {
                // Both ids are validated before the request data is built.
                ManagerArgumentValidator.ValidateArguments(userId, contactId);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var associationData = new AssociatedContactForUserData();
                    // The association is identified by ids; the string overload fills
                    // UserAccountName instead of UserId.
                    associationData.UserId = userId.ToString();
                    associationData.ContactId = contactId.ToString();

                    // Sent over the connection argument, not CurrentConnection; nothing is
                    // returned beyond a success or an exception.
                    AssociateUserToFirmPersonnelContactResponse response = aProxy.AssociateUserToFirmPersonnelContact(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method associates an existing user in the system to an existing contact.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="userName">The account name of the existing user.</param>
        /// <param name="contactId">The ID of the existing contact.</param>        
        public void AssociateUserToFirmPersonnelContact(IConnection connection, string userName, DomainId contactId)
        {
            // This overload's label text is the same as the id overload's.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.AssociateUserToFirmPersonnelContact(DomainId,DomainId)", () =>
            {
                // Validation runs on the untrimmed name; trimming happens only when the request
                // data is filled.
                ManagerArgumentValidator.ValidateArguments(userName,contactId);

                try
                {                    
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var associationData = new AssociatedContactForUserData();
                    // The account name is trimmed before sending, so leading or trailing spaces do
                    // not reach the server.
                    associationData.UserAccountName = userName.Trim();
                    associationData.ContactId = contactId.ToString();

                    AssociateUserToFirmPersonnelContactResponse response = aProxy.AssociateUserToFirmPersonnelContact(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);                                        
                }
                catch(FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch(SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch(CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to disable a user.
        /// </summary>
        /// <param name="userId">The ID of the user to be disabled.</param>
        public void DisableUser(IConnection connection, DomainId userId)
        {
            // Label for disabling by id; the status change is one UpdateUserStatus request.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.DisableUser(DomainId)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(userId);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var statusData = new UserAccountStatusData();
                    // IsActiveAccount false makes this a disable request; EnableUser sends the
                    // same data type with true.
                    statusData.IsActiveAccount = false;
                    statusData.UserId = userId.ToString();

                    // UpdateUserStatus serves both enabling and disabling, selected only by the
                    // IsActiveAccount flag.
                    UpdateUserStatusResponse response = aProxy.UpdateUserStatus(connection, statusData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to disable a user.
        /// </summary>
        /// <param name="userName">The name of the user to be disabled.</param>
        public void DisableUser(IConnection connection, string userName)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.DisableUser(string)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(userName);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var statusData = new UserAccountStatusData();
                    statusData.IsActiveAccount = false;
                    // The account name is trimmed; ValidateArguments has already run on the
                    // untrimmed value.
                    statusData.UserAccountName = userName.Trim();

                    UpdateUserStatusResponse response = aProxy.UpdateUserStatus(connection, statusData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to associate a user to a group.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groupId"></param>
        public void AssociateUserToGroup(IConnection connection, DomainId userId, DomainId groupId)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.AssociateUserToGroup(DomainId,DomainId)", () =>
            {
                // Both ids are checked before a request is built, so a rejected argument sends
                // nothing.
                ManagerArgumentValidator.ValidateArguments(userId, groupId);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var associationData = new UserGroupAssociationData();
                    // Add and Remove share UserGroupAssociationData; the AssociationAction text
                    // selects the operation.
                    associationData.AssociationAction = AddRemoveActionIndicator.Add.ToString();
                    associationData.UserId = userId.ToString();
                    associationData.GroupId = groupId.ToString();

                    // The same proxy call serves adding and removing group membership.
                    UpdateUserGroupAssociationResponse response = aProxy.UpdateUserGroupAssociation(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to associate a user to a group.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="groupName"></param>
        public void AssociateUserToGroup(IConnection connection, string userName, string groupName)
        {
            // This overload's label text is the same as the id overload's.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.AssociateUserToGroup(DomainId,DomainId)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(userName,groupName);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var associationData = new UserGroupAssociationData();
                    associationData.AssociationAction = AddRemoveActionIndicator.Add.ToString();
                    // Both the account name and the group name are trimmed before sending.
                    associationData.UserAccountName = userName.Trim();
                    associationData.GroupName = groupName.Trim();

                    UpdateUserGroupAssociationResponse response = aProxy.UpdateUserGroupAssociation(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);                    
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to remove a user from a group.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groupId"></param>
        public void RemoveUserFromGroup(IConnection connection, DomainId userId, DomainId groupId)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.RemoveUserFromGroup(DomainId,DomainId)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(userId, groupId);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var associationData = new UserGroupAssociationData();
                    // The Remove action is the only difference from AssociateUserToGroup by id;
                    // the ids are filled the same way.
                    associationData.AssociationAction = AddRemoveActionIndicator.Remove.ToString();
                    associationData.UserId = userId.ToString();
                    associationData.GroupId = groupId.ToString();

                    UpdateUserGroupAssociationResponse response = aProxy.UpdateUserGroupAssociation(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to remove a user from a group.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="groupName"></param>
        public void RemoveUserFromGroup(IConnection connection, string userName, string groupName)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.RemoveUserFromGroup(string,string)",  () =>
            {
                ManagerArgumentValidator.ValidateArguments(userName, groupName);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);
                    
                    var associationData = new UserGroupAssociationData();
                    // Remove with names trimmed the same way as in AssociateUserToGroup by name.
                    associationData.AssociationAction = AddRemoveActionIndicator.Remove.ToString();
                    associationData.UserAccountName = userName.Trim();
                    associationData.GroupName = groupName.Trim();

                    UpdateUserGroupAssociationResponse response = aProxy.UpdateUserGroupAssociation(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }
        /// <summary>
        /// This method is used to set a user as a proxy for another user.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="proxyUserId"></param>
        public void SetProxyForUser(IConnection connection, DomainId userId, DomainId proxyUserId)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.SetProxyForUser(DomainId,DomainId)", () =>
            {
                // Both ids are validated before the association data is built.
                ManagerArgumentValidator.ValidateArguments(userId, proxyUserId);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var associationData = new UserProxyAssociationData();
                    // SetProxyForUser sends Add and RemoveProxyForUser sends Remove on the same
                    // UserProxyAssociationData shape.
                    associationData.AssociationAction = AddRemoveActionIndicator.Add.ToString();
                    associationData.UserId = userId.ToString();
                    associationData.ProxyUserId = proxyUserId.ToString();

                    // UpdateUserProxyAssociation serves both setting and removing a proxy,
                    // selected by AssociationAction.
                    UpdateUserProxyAssociationResponse response = aProxy.UpdateUserProxyAssociation(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to set a user as a proxy for another user.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="proxyUserName"></param>
        public void SetProxyForUser(IConnection connection, string userName, string proxyUserName)
        {
            // This overload's label text is the same as the id overload's.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.SetProxyForUser(DomainId,DomainId)",  () =>
            {
                ManagerArgumentValidator.ValidateArguments(userName, proxyUserName);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);
                    
                    var associationData = new UserProxyAssociationData();
                    associationData.AssociationAction = AddRemoveActionIndicator.Add.ToString();
                    // Both account names are trimmed before sending; validation ran on the
                    // untrimmed values.
                    associationData.UserAccountName = userName.Trim();
                    associationData.ProxyUserAccountName = proxyUserName.Trim();

                    UpdateUserProxyAssociationResponse response = aProxy.UpdateUserProxyAssociation(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to remove proxy status for another user.
        /// </summary>
        /// <param name="userId" Required="true">user id</param>
        /// <param name="proxyUserId" Required="true">proxy user id</param>
        public void RemoveProxyForUser(IConnection connection, DomainId userId, DomainId proxyUserId)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.RemoveProxyForUser(DomainId,DomainId)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(userId, proxyUserId);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var associationData = new UserProxyAssociationData();
                    // Remove with the same pair of id fields that SetProxyForUser fills.
                    associationData.AssociationAction = AddRemoveActionIndicator.Remove.ToString();
                    associationData.UserId = userId.ToString();
                    associationData.ProxyUserId = proxyUserId.ToString();

                    UpdateUserProxyAssociationResponse response = aProxy.UpdateUserProxyAssociation(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to remove proxy status for another user.
        /// </summary>
        /// <param name="userName" Required="true">user name</param>
        /// <param name="proxyUserName" Required="true">proxy user name</param>
        public void RemoveProxyForUser(IConnection connection, string userName, string proxyUserName)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.RemoveProxyForUser(string,string)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(userName, proxyUserName);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var associationData = new UserProxyAssociationData();
                    associationData.AssociationAction = AddRemoveActionIndicator.Remove.ToString();
                    // Names are trimmed as in the SetProxyForUser string overload.
                    associationData.UserAccountName = userName.Trim();
                    associationData.ProxyUserAccountName = proxyUserName.Trim();
                    
                    UpdateUserProxyAssociationResponse response = aProxy.UpdateUserProxyAssociation(connection, associationData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to enable a user.
        /// </summary>
        /// <param name="userName"></param>
        public void EnableUser(IConnection connection, string userName)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.EnableUser(string)",  () =>
            {
                // Validation runs on the untrimmed name before any proxy is created.
                ManagerArgumentValidator.ValidateArguments(userName);

                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var statusData = new UserAccountStatusData();
                    // True re-activates the named account; DisableUser by name sends false in the
                    // same field.
                    statusData.IsActiveAccount = true;
                    statusData.UserAccountName = userName.Trim();

                    UpdateUserStatusResponse response = aProxy.UpdateUserStatus(connection, statusData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }
                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// This method is used to enable a user.
        /// </summary>
        /// <param name="userId"></param>
        public void EnableUser(IConnection connection, DomainId userId)
        {
           PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "UserManager.EnableUser(DomainId)",  () =>
            {
                ManagerArgumentValidator.ValidateArguments(userId);
   
                try
                {
                    var aProxy = new CRMProxy(Connection.RESTAPIUrl);

                    var statusData = new UserAccountStatusData();
                    // True re-activates the account with this id; DisableUser by id sends false in
                    // the same field.
                    statusData.IsActiveAccount = true;
                    statusData.UserId = userId.ToString();

                    UpdateUserStatusResponse response = aProxy.UpdateUserStatus(connection, statusData);

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }
                    CheckForSystemWarnings(response);
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (CommunicationException ex)
                {
                    HandleException(ex);
                    throw;
                }
            });
        }
        #endregion
    }
}
