using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    /// <summary>
    /// A client cache specific to <see cref="FolderType"/> instances.
    /// </summary>
    /// <typeparam name="TFolderType">A FolderType domain object.</typeparam>
    /// <typeparam name="TFolderTypeSearchCriteria">A BaseFolderType object serach criteria</typeparam>
    internal class ClientCacheFolderType<TFolderType, TFolderTypeSearchCriteria> :
        ClientCacheActive<TFolderType, TFolderTypeSearchCriteria>
        where TFolderType : FolderType
        where TFolderTypeSearchCriteria : FolderTypeSearchCriteria
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">The Generic API connection to be used with the cache.</param>
        /// <param name="method">Method used to populate the cache</param>
        /// <param name="criteria">The FolderTypeSearchCrtieria for this manager find database wide query.</param>
        internal ClientCacheFolderType(Connection connection, ServerMethod<TFolderType, TFolderTypeSearchCriteria> method,
                                     TFolderTypeSearchCriteria criteria) :
            base(connection, method, criteria)
        {
        }

        /// <summary>
        /// Default value to be used when FolderTypeSearchCriteria.IncludeInactive property is not supplied. 
        /// </summary>
        public static bool StandardIncludeInactive = false;

        /// <summary>
        /// Default value to be used when FolderTypeSearchCriteria.IncludeProjectFolderTypes property is not supplied. 
        /// </summary>
        public static bool StandardIncludeProjectFolderTypes = false;

        /// <summary>
        /// Manages the retreiving of an <see cref="FolderType"/> from the cache. Cache Matching rules should use this base class method.
        /// </summary>
        /// <param name="allCachedObjects">All database wide cached items.</param>
        /// <param name="criteria">A <see cref="FolderTypeSearchCriteria"/> object parameter of 
        /// type <see cref="FolderTypeSearchCriteria"/> to be used in refining the search.</param>
        /// <returns>The specific cached item matching the specified criteria.</returns>
        protected override List<TFolderType> RetrieveDomainObjectsFromCache(List<TFolderType> allCachedObjects, IBasicCriteria criteria)
        {
            // The cast fails with InvalidCastException for criteria of any other type.
            TFolderTypeSearchCriteria searchCriteria = (TFolderTypeSearchCriteria)criteria;
            List<TFolderType> matches = new List<TFolderType>();

            // An Id lookup bypasses the inactive and project filters.
            if (searchCriteria.Id != null)
            {
                foreach (TFolderType typeItem in allCachedObjects)
                {
                    if (typeItem.Id.Equals(searchCriteria.Id))
                    {
                          matches.Add(typeItem);
                          break;
                    }            
                }

                // On a miss the cache refreshes once and searches again; the result is empty if
                // the Id is still absent.
                if (matches.Count == 0)
                {
                    RefreshCache();
                    allCachedObjects = CachedItems.GetValues();
                    foreach (TFolderType typeItem in allCachedObjects)
                    {
                        if (typeItem.Id.Equals(searchCriteria.Id))
                        {
                            matches.Add(typeItem);
                            break;                                
                        }
                    }
                }
            }
            else
            {
                foreach (TFolderType typeItem in allCachedObjects)
                {
                    matches.Add(typeItem);
                }

                // A null IncludeInactive uses this class's own static default, which is separate
                // from ClientCacheActive.StandardIncludeInactive.
                bool includeInactive = (searchCriteria.IncludeInactive != null)
                                     ? (bool)searchCriteria.IncludeInactive
                                     : StandardIncludeInactive;
                if (!includeInactive)
                {
                    foreach (TFolderType typeItem in allCachedObjects)
                    {
                        if (!typeItem.IsActive &&
                            matches.Contains(typeItem))
                        {
                            matches.Remove(typeItem);
                        }
                    }
                }                        
                    
                // Project folder types are excluded by default unless the criteria or the static
                // default includes them.
                bool includeProjectFolderTypes = (searchCriteria.IncludeProjectFolderTypes != null)
                                               ? (bool)searchCriteria.IncludeProjectFolderTypes
                                               : StandardIncludeProjectFolderTypes;

                if (!includeProjectFolderTypes)
                {
                    foreach (TFolderType typeItem in allCachedObjects)
                    {
                        if (typeItem.IsProject &&
                            matches.Contains(typeItem))
                        {
                            matches.Remove(typeItem);
                        }
                    }
                }                 
            }
            return matches;
        }
    }
}
