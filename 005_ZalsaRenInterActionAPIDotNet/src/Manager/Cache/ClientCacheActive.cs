using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    /// <summary>
    /// A generic client cache implementation for <see cref="IBasicActiveObject"/>'s
    /// </summary>
    /// <typeparam name="TBasicActiveObject">A type that implements <see cref="IBasicActiveObject"/></typeparam>
    /// <typeparam name="TBasicActiverCriteria">A type that is derived from the IBasicActiveCriteria type.</typeparam>
    internal class ClientCacheActive<TBasicActiveObject, TBasicActiverCriteria> : ClientCachePerProcess<TBasicActiveObject, TBasicActiverCriteria>
        where TBasicActiveObject : IBasicActiveObject where TBasicActiverCriteria : IBasicActiveCriteria
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">The Generic API connection to be used with the cache.</param>
        /// <param name="method">Method used to populate the cache</param>
        /// <param name="criteria">The IBasicActiveCrtieria for this manager find datavase wide query.</param>
        internal ClientCacheActive(Connection connection, ServerMethod<TBasicActiveObject, TBasicActiverCriteria> method,
                                     TBasicActiverCriteria criteria) :
            base(connection, method, criteria)
        {
        }

        /// <summary>
        /// Default to be used when setting IncludeInactive property in BaseActiveCriteria's and derived type-safe criteria objects.
        /// </summary>
        public static bool StandardIncludeInactive = false;

        /// <summary>
        /// Overidable method for Manager's FindXyz methods to use for retrieving from cache.
        /// </summary>
        /// <param name="allCachedObjects">All cached objects.</param>
        /// <param name="criteria">The criteria <see cref="IBasicCriteria"/>item.</param>
        /// <returns>List of Cached Items that match the specified query.</returns>
        protected override List<TBasicActiveObject> RetrieveDomainObjectsFromCache(List<TBasicActiveObject> allCachedObjects, IBasicCriteria criteria)
        {
            // A criteria that does not implement IBasicActiveCriteria throws InvalidCastException
            // here.
            IBasicActiveCriteria activeSearchCriteria = (IBasicActiveCriteria)criteria;
            bool includeInactive = activeSearchCriteria.IncludeInactive != null
                                 ? (bool)activeSearchCriteria.IncludeInactive
                                 : StandardIncludeInactive;

            List<TBasicActiveObject> matches = new List<TBasicActiveObject>();

            // An Id lookup ignores includeInactive, so an inactive item is still returned by Id.
            if (activeSearchCriteria.Id != null)
            {
                foreach (TBasicActiveObject item in allCachedObjects)
                {
                    if (item.Id.Equals(activeSearchCriteria.Id))
                    {
                        matches.Add(item);
                        break;
                    }
                }
                // A single refresh follows a miss, and the refreshed values replace the list being
                // searched.
                if (matches.Count == 0)
                {
                    RefreshCache();
                    allCachedObjects = CachedItems.GetValues();
                    foreach (TBasicActiveObject item in allCachedObjects)
                    {
                        if (item.Id.Equals(activeSearchCriteria.Id))
                        {
                            matches.Add(item);
                            break;
                        }
                    }
                }
            }
            else if(!includeInactive)
            {
                foreach (TBasicActiveObject item in allCachedObjects)
                {
                    if (item.IsActive)
                    {
                        matches.Add(item);
                    }
                }
            }
            else
            {
                // This returns the caller's list itself rather than a copy, so changes to the
                // result also change that list.
                matches = allCachedObjects;
            }

            return matches;
        }
    }
}
