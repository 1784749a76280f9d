/*
 * Keeps a per-process cache of additional field definitions. Unlike its update-on-find base, whose
 * refresh only empties the cache, this cache reloads the full list from the server on each
 * refresh. Lookups and the synchronous refresh check come from the base, and the reload runs while
 * holding the shared LockObject.
 */
#region Namespaces

using System.Threading;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

#endregion

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheAdditionalFieldDefinition<TBasicObject, TBasicCriteria>
        : ClientCachePerProcessUpdateOnFind<TBasicObject, TBasicCriteria>
        where TBasicObject : AdditionalFieldDefinition
        where TBasicCriteria : AdditionalFieldDefinitionSearchCriteria
    {
        #region Constructors

        internal ClientCacheAdditionalFieldDefinition(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria)
            : base(connection, method, criteria)
        {
        }

        #endregion

        #region Methods

        public override void ExecuteCacheRefresh()
        {
            bool lockAcquired = false;
            try
            {
                Monitor.Enter(this.LockObject, ref lockAcquired);
                // Flush runs before the server call, so a failing call leaves the cache empty
                // rather than holding the old entries.
                this.CachedItems.Flush();

                this.AddItemsToCache(this.ServerMethod.Invoke(this.SearchCriteria));
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(this.LockObject);
                }
            }
        }

        #endregion
    }
}
