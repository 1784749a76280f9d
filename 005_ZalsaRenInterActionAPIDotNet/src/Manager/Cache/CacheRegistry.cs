/*
 * Keeps one process-wide table of client caches keyed by cache type, held in static fields so
 * every registry instance and connection shares it, with one lock guarding access. RegisterCache
 * keeps the first cache given for a type and ignores later ones; SetAllCachesToDirty marks each
 * registered cache dirty.
 */
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class CacheRegistry
    {
        private static readonly object m_lock = new object();
        
        private static readonly Dictionary<CacheManager.ClientCacheType, IClientCache> m_cacheCollection = new Dictionary<CacheManager.ClientCacheType, IClientCache>();

        internal CacheRegistry(Connection connection)
        {
            CurrentConnection = connection;
        }

        internal Connection CurrentConnection { get; set; }

        internal static void SetAllCachesToDirty()
        {
            // The lock is held for the whole loop so a concurrent RegisterCache cannot change the
            // dictionary while it is being enumerated.
            lock (m_lock)
            {
                foreach (IClientCache cache in CacheCollection.Values)
                {
                    cache.SetToDirty();
                }
            }
        }

        internal static void RegisterCache(CacheManager.ClientCacheType type, IClientCache cache)
        {
            lock (m_lock)
            {
                if (!CacheCollection.ContainsKey(type))
                {
                    CacheCollection.Add(type, cache);
                }
            }
        }

        internal static Dictionary<CacheManager.ClientCacheType, IClientCache> CacheCollection
        {
            get
            {
                lock (m_lock)
                {
                    return m_cacheCollection;
                }
            }
        }
    }
}
