/*
 * Caches a user's folder access rights and answers id lookups. On a miss it asks the server for
 * rights matching the criteria and merges them into the cache rather than reloading it. Expiry
 * comes from the security cache base, whose interval is read from an application default.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheFolderRights<TFolderRights, TFolderRightsSearchCriteria> 
        : ClientCacheSecurity<TFolderRights, TFolderRightsSearchCriteria>
        where TFolderRights : UserFolderAccessRightsInternal
        where TFolderRightsSearchCriteria : FolderRightsSearchCriteria
    {

        internal ClientCacheFolderRights(Connection connection, ServerMethod<TFolderRights, TFolderRightsSearchCriteria> method, TFolderRightsSearchCriteria criteria)
            : base (connection, method, criteria)
        { 
            
        }
        /// <summary>
        /// Called from the per-user FindDomainObjects while LockObject is held; AddItemsToCache
        /// takes the same monitor again, which is allowed because Monitor is reentrant.
        /// </summary>
        protected override List<TFolderRights> RetrieveDomainObjectsFromCache ( List<TFolderRights> allCachedObjects , IBasicCriteria criteria )
        {
            IBasicIdCriteria idCriteria = ( IBasicIdCriteria )criteria;
            List<TFolderRights> matchList = new List<TFolderRights> ();

            // If an id is specified, we can do a single lookup for a matching folder.
            if ( idCriteria.Id != null ) {
                foreach ( TFolderRights item in allCachedObjects ) {
                    if ( item.Id.Equals ( idCriteria.Id ) ) {
                        matchList.Add ( item );
                        break;
                    }
                }

                if ( matchList.Count == 0 ) {

                    // The criteria must be a FolderRightsSearchCriteria, and each returned item a
                    // TFolderRights, or these casts throw InvalidCastException.
                    FolderRightsSearchCriteria userFolderAccessSearch = ( FolderRightsSearchCriteria )criteria;

                    IList<UserFolderAccessRightsInternal> userFolderAccessRightsInternal = this.Connection.Folders.FindFolderRightsForFolderRightsCache ( userFolderAccessSearch );
                    List<TFolderRights> userFolderAccessRights = new List<TFolderRights> ();

                    foreach ( UserFolderAccessRightsInternal rights in userFolderAccessRightsInternal ) {

                        TFolderRights item = ( TFolderRights )rights;

                        userFolderAccessRights.Add ( item );
                    }

                    // Merging keeps existing entries and adds only ids not yet cached; expiry and
                    // the dirty flag are left as they were.
                    AddItemsToCache ( userFolderAccessRights );

                    // The search list is rebuilt from the cache so the retry sees the merged
                    // rights; an id still missing yields an empty list.
                    allCachedObjects = new List<TFolderRights> ( CachedItems.Values );

                    foreach ( TFolderRights item in allCachedObjects ) {
                        if ( item.Id.Equals ( idCriteria.Id ) ) {
                            matchList.Add ( item );
                            break;
                        }
                    }
                }
            }
            else {
                // Every result returned from the server should match, no need to filter.
                matchList = allCachedObjects;
            }

            return matchList;

        }
    }
}
