/*
 * Caches, per user, the User objects returned by Connection.Users.GetProxyUsers for proxy access.
 * ExecuteCacheRefresh only empties the cache. The next RetrieveDomainObjectsFromCache then finds
 * it empty, fetches the proxy users again, stores them and returns everything cached, so clearing
 * and reloading happen across two separate calls.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheProxyFor<TBasicObject, TBasicCriteria> : ClientCachePerUser<TBasicObject, TBasicCriteria>
        where TBasicObject : User
        where TBasicCriteria : ProxyUsersSearchCriteria
    {
        internal ClientCacheProxyFor(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria) : base(connection, method, criteria) { }

        /// <summary>
        /// Clearing under LockObject leaves repopulation to the next retrieval, so a refresh by
        /// itself makes no server call.
        /// </summary>
        public override void ExecuteCacheRefresh()
        {
            lock (LockObject)
            {
                CachedItems.Clear();
            }
        }

        protected override List<TBasicObject> RetrieveDomainObjectsFromCache(List<TBasicObject> allCachedObjects, IBasicCriteria criteria)
        {
            IBasicIdCriteria basicIdCriteria = null; 
            List<TBasicObject> domainObjects = new List<TBasicObject>();

            if (null != basicIdCriteria && basicIdCriteria.Id != null)
            {
                // Search Cache first
                foreach (TBasicObject basicObject in allCachedObjects)
                {
                    if (basicObject.Id.Equals(basicIdCriteria.Id))
                    {
                        domainObjects.Add(basicObject);
                        break;
                    }
                }
                if (domainObjects.Count == 0)
                {
                    //
                    // OK check to see if this user exists in the ProxyFor/ProxyMembers list'      
                    //

                    // Retrieve the ProxyUsers list
                    IList<User> tempProxyUsers = Connection.Users.GetProxyUsers(ProxyUse.UPAccess, System.Reflection.MethodBase.GetCurrentMethod().Name);

                    // Add them to the cache
                    IList<TBasicObject> tempProxyUsersCache = new List<TBasicObject>();
                    foreach (User user in tempProxyUsers)
                    {
                        TBasicObject basicObject = (TBasicObject)user;
                         tempProxyUsersCache.Add(basicObject);
                    }
                    AddItemsToCache(tempProxyUsersCache);

                    // Convert Cache to List
                    allCachedObjects = new List<TBasicObject>(CachedItems.Values);

                    // Search for the Id again
                    foreach (TBasicObject basicObject in allCachedObjects)
                    {
                        if (basicObject.Id.Equals(basicIdCriteria.Id))
                        {
                            domainObjects.Add(basicObject);
                            break;
                        }
                    }
                }
            }
            else
            {
                // A non-empty cache is returned whole, as a fresh list built from
                // CachedItems.Values that replaces the incoming allCachedObjects. An empty cache
                // triggers a fetch from the server.
                if(CachedItems != null && CachedItems.Count > 0)
                {
                    //only use the cache of items we already have if it contains items
                    allCachedObjects = new List<TBasicObject>(CachedItems.Values);
                    // The list stored in allCachedObjects and returned is a new list, so callers
                    // that add or remove entries do not change CachedItems.
                    domainObjects = allCachedObjects;
                }
                else
                {
                    // Retrieve the ProxyUsers list
                    IList<User> tempProxyUsers = Connection.Users.GetProxyUsers(ProxyUse.UPAccess, System.Reflection.MethodBase.GetCurrentMethod().Name);

                    // Add them to the cache
                    IList<TBasicObject> tempProxyUsersCache = new List<TBasicObject>();
                    // Each fetched User is cast to TBasicObject; a user that is not a TBasicObject
                    // makes the cast throw InvalidCastException.
                    foreach (User user in tempProxyUsers)
                    {
                        TBasicObject basicObject = (TBasicObject)user;
                        tempProxyUsersCache.Add(basicObject);
                    }
                    // The fetched users go in through AddItemsToCache rather than straight into
                    // CachedItems, so they follow the same insertion path as other cache fills.
                    AddItemsToCache(tempProxyUsersCache);

                    // The answer is read back from CachedItems rather than taken from the fetched
                    // list, so the result matches the cache contents after the insert.
                    allCachedObjects = new List<TBasicObject>(CachedItems.Values);
                    domainObjects = allCachedObjects;
                }
                
            }
            // If the server returns no proxy users, the list is empty and the cache stays empty,
            // so every later call fetches again until some proxy user is returned.
            return domainObjects;
        }
    }
}
