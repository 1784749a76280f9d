using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    /// <summary>
    /// A generic client cache implementation for <see cref="FolderClass"/>
    /// </summary>
    internal class ClientCacheFolderClass<TFolderClass, TFolderClassSearchCriteria> : ClientCachePerProcess<TFolderClass, TFolderClassSearchCriteria>
        where TFolderClass : FolderClass where TFolderClassSearchCriteria : FolderClassSearchCriteria
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">The Generic API connection to be used with the cache.</param>
        /// <param name="method">Method used to populate the cache</param>
        /// <param name="criteria">The FolderClassSearchCritertia for this manager find database wide query.</param>
        internal ClientCacheFolderClass(Connection connection, ServerMethod<TFolderClass, TFolderClassSearchCriteria> method,
                                     TFolderClassSearchCriteria criteria) :
            base(connection, method, criteria)
        {
        }

        /// <summary>
        /// Default value to be used when FolderClassSearchCriteria.IncludeInactive property is not supplied. 
        /// </summary>
        public static bool StandardIncludeInactive = false;

        /// <summary>
        /// Default value to be used when FolderClassSearchCriteria.IncludeProjectFolderClasses property is not supplied.
        /// </summary>
        public static bool StandardIncludeProjectFolderClasses = false;

        /// <summary>
        /// Manages the retreiving of an <see cref="FolderClass"/> from the cache. Cache Matching rules should use this base class method.
        /// </summary>
        /// <param name="allCachedObjects">All database wide cached items.</param>
        /// <param name="criteria">A <see cref="FolderClassSearchCriteria"/> object parameter of 
        /// type <see cref="FolderClassSearchCriteria"/> to be used in refining the search.</param>
        /// <returns>The specific cached item matching the specified criteria.</returns>
        protected override List<TFolderClass> RetrieveDomainObjectsFromCache(List<TFolderClass> allCachedObjects, IBasicCriteria criteria)
        {
            // The cast throws InvalidCastException if the criteria is not a
            // TFolderClassSearchCriteria.
            TFolderClassSearchCriteria searchCriteria = (TFolderClassSearchCriteria)criteria;
            List<TFolderClass> matches = new List<TFolderClass>();

            // A lookup by Id ignores the inactive and project filters, so inactive or project
            // classes are still returned by Id.
            if (searchCriteria.Id != null)
            {
                foreach (TFolderClass classItem in allCachedObjects)
                {
                    if (classItem.Id.Equals(searchCriteria.Id))
                    {
                        matches.Add(classItem);
                        break;
                    }
                }

                // A cache miss forces one refresh and a second search, so an Id that still is not
                // found costs a server round trip on every call.
                if (matches.Count == 0)
                {
                    RefreshCache();
                    allCachedObjects = CachedItems.GetValues();
                    foreach (TFolderClass classItem in allCachedObjects)
                    {
                        if (classItem.Id.Equals(searchCriteria.Id))
                        {                            
                            matches.Add(classItem);
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (TFolderClass classItem in allCachedObjects)
                {
                    matches.Add(classItem);
                }

                // A null IncludeInactive falls back to the static default, which is shared by
                // every cache of this generic type.
                bool includeInactive = (searchCriteria.IncludeInactive != null)
                                    ? (bool)searchCriteria.IncludeInactive
                                    : StandardIncludeInactive;
                if (!includeInactive)
                {
                    foreach (TFolderClass classItem in allCachedObjects)
                    {
                        // Contains and Remove compare by equality and scan the list, so the
                        // filtering costs O(n²) for n cached items.
                        if (!classItem.IsActive &&
                            matches.Contains(classItem))
                        {
                            matches.Remove(classItem);
                        }
                    }
                }                    

                // The project filter is applied after the inactive filter; an item is kept only if
                // it passes both.
                bool includeProjecttFolderClasses = (searchCriteria.IncludeProjectFolderClasses != null)
                                                  ? (bool)searchCriteria.IncludeProjectFolderClasses
                                                  : StandardIncludeProjectFolderClasses;

                if (!includeProjecttFolderClasses)
                {
                    foreach (TFolderClass classItem in allCachedObjects)
                    {
                        if (classItem.IsProject &&
                            matches.Contains(classItem))
                        {
                            matches.Remove(classItem);
                        }
                    }
                }
            }
            return matches;
        }
    }
}
