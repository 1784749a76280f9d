/*
 * Stores cached objects in a per-instance dictionary keyed by DomainId and serves lookups from it,
 * with filtering done while LockObject is held. A process-wide switch from the UserCachingDisabled
 * app setting, read once per closed generic type, can turn caching off. Lookups then go straight
 * to the server method, and the reload and add methods do nothing. Expiry and refresh timing come
 * from ClientCacheBase.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

#endregion

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal abstract class ClientCachePerUser<TBasicObject, TBasicCriteria>
        : ClientCacheBase<TBasicObject, TBasicCriteria>
        where TBasicObject : IBasicObject
        where TBasicCriteria : IBasicCriteria
    {
        private Dictionary<Interface.Foundation.Common.DomainId, TBasicObject> m_cachedItems;
        /// <summary>
        /// Static in a generic class, so each closed type has its own copy, each set from the same
        /// setting.
        /// </summary>
        private static readonly bool m_IsCachingEnabled;

        /// <summary>
        /// Caching is on unless UserCachingDisabled equals "True" ignoring case; a value such as
        /// "yes" or "1" leaves it on.
        /// </summary>
        static ClientCachePerUser()
        {
            m_IsCachingEnabled = true;

            string userCachingDisabledSetting = System.Configuration.ConfigurationManager.AppSettings["UserCachingDisabled"];
            if (!string.IsNullOrEmpty(userCachingDisabledSetting))
            {
                if (true.ToString().Equals(userCachingDisabledSetting, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_IsCachingEnabled = false;
                }
            }
        }

        #region Properties

        /// <summary>
        /// Created empty on first read; ExecuteCacheRefresh clears it rather than replacing it.
        /// </summary>
        public Dictionary<Interface.Foundation.Common.DomainId, TBasicObject> CachedItems
        {
            get
            {
                if (m_cachedItems == null)
                {
                    m_cachedItems = new Dictionary<Interface.Foundation.Common.DomainId, TBasicObject>();
                }
                return m_cachedItems;
            }
            set
            {
                m_cachedItems = value;
            }
        }
        #endregion

        #region Constructors

        internal ClientCachePerUser(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria)
            : this(connection, method, criteria, true)
        {
        }

        internal ClientCachePerUser(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria, bool doImmediateRefresh)
            : base(connection, method, criteria, doImmediateRefresh)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Casts the criteria to TBasicCriteria, which throws for a criteria of another type, and
        /// returns the server result without touching the cache.
        /// </summary>
        protected IList<TBasicObject> InvokeWithoutCaching(IBasicCriteria criteria, Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method)
        {
            return method((TBasicCriteria)criteria);
        }


        public virtual IList<TBasicObject> FindDomainObjects(IBasicCriteria criteria, Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method)
        {
            // With caching off, no refresh check or filtering runs; the caller gets the raw server
            // result.
            if (!IsCachingEnabled)
            {
                return InvokeWithoutCaching(criteria, connection, method);
            }


            // Can return after only starting a background reload, in which case the current
            // contents are served.
            RefreshCacheIfDirty(connection, method);


            bool lockAcquired = false;

            try
            {
                Monitor.Enter(this.LockObject, ref lockAcquired);

                // Copying Values lets subclasses add to the dictionary during filtering, as the
                // folder-rights cache does, without disturbing this list.
                List<TBasicObject> resultItems = new List<TBasicObject>(this.CachedItems.Values);
                resultItems = RetrieveDomainObjectsFromCache(resultItems, criteria);

                return resultItems;
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(this.LockObject);
                }
            }
        }

        public override void ExecuteCacheRefresh()
        {
            // if we are not caching this client configuration, just return.
            if (!IsCachingEnabled)
            {
                return;
            }

            // Server call first; a failure here leaves the dictionary as it was, and RefreshCache
            // logs and rethrows.
            IList<TBasicObject> listFromServer = this.ServerMethod.Invoke(this.SearchCriteria);

            bool lockAcquired = false;
            try
            {
                Monitor.Enter(this.LockObject, ref lockAcquired);
                this.CachedItems.Clear();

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
        /// Skips ids already present, so the first object seen for an id is kept until the next
        /// Clear.
        /// </summary>
        public virtual void AddItemsToCache(IList<TBasicObject> objects)
        {
            // if we're not going to cache, don't add objects to cache. 
            if (!IsCachingEnabled)
            {
                return;
            }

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

        /// <summary>
        /// Virtual so a subclass can override the process-wide setting for its own cache.
        /// </summary>
        protected virtual bool IsCachingEnabled
        {
            get { return m_IsCachingEnabled; }
        }
        private object m_lock = new object();

        #endregion
    }
}
