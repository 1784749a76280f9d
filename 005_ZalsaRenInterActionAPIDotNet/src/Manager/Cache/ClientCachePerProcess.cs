/*
 * Provides the per-process storage for caches, a CustomCache keyed by DomainId, and the lookup
 * path: refresh check, snapshot of cached values under LockObject, then subclass filtering outside
 * the lock. A reload fetches from the server first and then flushes and refills under the lock.
 */
#region Namespaces

using System.Collections.Generic;
using System.Threading;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

#endregion

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal abstract class ClientCachePerProcess<TBasicObject, TBasicCriteria>
        : ClientCacheBase<TBasicObject, TBasicCriteria> where TBasicObject : IBasicObject
        where TBasicCriteria : IBasicCriteria
    {
        /// <summary>
        /// Filled lazily from CustomCache.Instance when first read, and reassigned from it on each
        /// reload.
        /// </summary>
        public Interface.Foundation.Common.CustomCache<Interface.Foundation.Common.DomainId, TBasicObject> CachedItems
        {
            get
            {
                if (m_cachedItems == null)
                {
                    m_cachedItems = Interface.Foundation.Common.CustomCache<Interface.Foundation.Common.DomainId, TBasicObject>.Instance;
                }
                return m_cachedItems;
            }
            set
            {
                m_cachedItems = value;
            }
        }

        #region Constructors

        internal ClientCachePerProcess(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria)
            : base(connection, method, criteria)
        {
        }

        #endregion
        public virtual IList<TBasicObject> FindDomainObjects(IBasicCriteria criteria, Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method)
        {
            // May only start a background reload, so an expired cache can still answer this lookup
            // with its previous contents.
            RefreshCacheIfDirty(connection, method);

            List<TBasicObject> matchList = new List<TBasicObject>();

            lock (this.LockObject)
            {
                matchList = this.CachedItems.GetValues();
            }
            // Filtering runs after the lock is released, on the list returned by GetValues.
            matchList = this.RetrieveDomainObjectsFromCache(matchList, criteria);

            return matchList;
        }

        public override void ExecuteCacheRefresh()
        {
            // Fetched before the lock is taken; if this call throws, the current contents are left
            // untouched.
            IList<TBasicObject> listFromServer = this.ServerMethod.Invoke(this.SearchCriteria);

            CachedItems = Interface.Foundation.Common.CustomCache<Interface.Foundation.Common.DomainId, TBasicObject>.Instance;

            bool lockAcquired = false;
            try
            {
                Monitor.Enter(this.LockObject, ref lockAcquired);
                // Flush and refill happen under one lock hold, so a reader taking LockObject sees
                // either the old contents or the full new list.
                this.CachedItems.Flush();

                this.AddItemsToCache(listFromServer);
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
        /// The first object for each id wins: for ids [1, 1, 2], two entries are stored and the
        /// later duplicate is skipped, as is any id already cached.
        /// </summary>
        public virtual void AddItemsToCache(IList<TBasicObject> objects)
        {
            bool lockAcquired = false;
            try
            {
                Monitor.Enter(this.LockObject, ref lockAcquired);
                foreach (TBasicObject client in objects)
                {
                    if (!CachedItems.ContainsKey(client.Id))
                    {
                        CachedItems.Add(client.Id, client);
                    }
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

        private Interface.Foundation.Common.CustomCache<Interface.Foundation.Common.DomainId, TBasicObject> m_cachedItems;
        private object m_lock = new object();
    }
}
