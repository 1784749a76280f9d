/*
 * Per-process cache whose reload only empties the store, so its entries come from AddItemsToCache
 * calls rather than a full server load. Unlike the base, it always refreshes synchronously under
 * LockObject, with no background thread. An id lookup that misses returns an empty list instead of
 * reloading.
 */
#region Namespaces

using System.Collections.Generic;
using System.Threading;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

#endregion

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCachePerProcessUpdateOnFind<TBasicObject, TBasicCriteria>
        : ClientCachePerProcess<TBasicObject, TBasicCriteria>

        where TBasicObject : IBasicObject
		where TBasicCriteria : IBasicIdCriteria
	
    {
        #region Constructors

        internal ClientCachePerProcessUpdateOnFind(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria)
            : base(connection, method, criteria)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// No server call: after expiry or SetToDirty the cache is emptied, and RefreshCache moves
        /// the expiry forward.
        /// </summary>
        public override void ExecuteCacheRefresh()
        {
            bool lockAcquired = false;
            try
            {
                Monitor.Enter(this.LockObject, ref lockAcquired);
                this.CachedItems.Flush();
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(this.LockObject);
                }
            }
        }

        /// <summary>
        /// Refreshed the cache on the calling thread synchronously if the cache needs a refresh.
        /// </summary>
        internal override void RefreshCacheIfDirty(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> serverMethod)
        {
            bool lockAcquired = false;
            try
            {
                Monitor.Enter(this.LockObject, ref lockAcquired);
                // Checked under the lock, so concurrent lookups reaching an expired cache empty it
                // once; a thrown refresh propagates to the caller.
                if (NeedsRefresh)
                {
                    // The connection is replaced even when it has not authenticated, unlike the
                    // base class's synchronous path.
                    this.Connection = connection;
                    RefreshCache();
                }
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(this.LockObject);
                }
            }
        }

        /// <summary>
        /// Id lookups scan with Id.Equals and stop at the first match; without an id the caller's
        /// list is returned as is.
        /// </summary>
        protected override List<TBasicObject> RetrieveDomainObjectsFromCache(List<TBasicObject> allCachedObjects, IBasicCriteria criteria)
        {
            IBasicIdCriteria idCriteria = (IBasicIdCriteria)criteria;
            List<TBasicObject> matchList = new List<TBasicObject>();

            // If an id is specified, we can do a single lookup for a matching contact.
            if (idCriteria.Id != null)
            {
                foreach (TBasicObject item in allCachedObjects)
                {
                    if (item.Id.Equals(idCriteria.Id))
                    {
                        matchList.Add(item);
                        break;
                    }
                }
            }
            else
            {
                // Every result returned from the server should match, no need to filter.
                matchList = allCachedObjects;
            }

            return matchList;
        }

        #endregion
    }
}
