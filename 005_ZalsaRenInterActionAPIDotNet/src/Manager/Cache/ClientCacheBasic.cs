/*
 * Caches objects per process and answers id lookups, reloading the whole cache once from the
 * server when an id is not found. Lookups without an id return every cached item unfiltered.
 */
#region Namespaces

using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

#endregion

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheBasic<TBasicObject, TBasicCriteria>
        : ClientCachePerProcess<TBasicObject, TBasicCriteria> where TBasicObject : IBasicObject
        where TBasicCriteria : IBasicCriteria
    {
        internal ClientCacheBasic(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria)
            : base(connection, method, criteria)
        {
        }

        /// <summary>
        /// Finds at most one item by id; the comparison uses Id.Equals, and the first match ends
        /// the scan.
        /// </summary>
        protected override List<TBasicObject> RetrieveDomainObjectsFromCache(List<TBasicObject> allCachedObjects, IBasicCriteria criteria)
        {
            IBasicIdCriteria idCriteria = (IBasicIdCriteria)criteria;
            List<TBasicObject> matchList = new List<TBasicObject>();

            // If an id is specified, we can do a single lookup for a matching folder.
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

                // A miss triggers an unconditional reload through RefreshCache, which also resets
                // expiry and may throw, then one more scan; an id still missing yields an empty
                // list.
                if (matchList.Count == 0)
                {
                    RefreshCache();
                    allCachedObjects = CachedItems.GetValues();

                    foreach (TBasicObject item in allCachedObjects)
                    {
                        if (item.Id.Equals(idCriteria.Id))
                        {
                            matchList.Add(item);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Every result returned from the server should match, no need to filter.
                matchList = allCachedObjects;
            }

            // Without an id, the returned list is the same instance the caller passed in, not a
            // copy.
            return matchList;
        }
    }
}
