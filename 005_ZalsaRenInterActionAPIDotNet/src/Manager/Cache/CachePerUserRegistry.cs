/*
 * Holds the per-user client caches of one connection and tracks them in a static list that every
 * registry instance shares. InitializePerUserCache creates the caches and adds them to that list.
 * ClearCaches marks each tracked cache dirty and empties the list. Dispose takes this registry's
 * caches back out. The cache properties stay null until InitializePerUserCache runs, and Dispose
 * sets four of them back to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;


namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    class CachePerUserRegistry : IDisposable
    {
        public ClientCacheFolderRights<UserFolderAccessRightsInternal,FolderRightsSearchCriteria> FolderRightsCache { get; private set; }
        public ClientCacheProjectAccessRights<MyProjectAccessRights, ProjectSecuritySearchCriteria> ProjectAccessRightsCache { get; private set; }
        public ClientCacheProxyFor<User,ProxyUsersSearchCriteria> ProxyForCache { get; private set; }
        public ClientCacheLicensedModules LicensedModulesCache { get; private set; }
        public ClientCacheContactCategory ContactCategoryCache { get; private set; }
        
        
        /// <summary>
        /// This list is static, so every registry instance shares it; every access to it is locked
        /// on the list itself.
        /// </summary>
        private static IList<IClientCache> listOfCaches = new List<IClientCache>();
        


        /// <summary>
        /// Calling this again adds a second set of caches to the shared list without removing the
        /// first set.
        /// </summary>
        public void InitializePerUserCache(Connection connection)
        {
            // The folder rights cache is the only one given a ServerMethod argument here: the
            // folder manager's lookup, wrapped in the delegate.
            ServerMethod<UserFolderAccessRightsInternal, FolderRightsSearchCriteria> serverInstance =
                new ServerMethod<UserFolderAccessRightsInternal, FolderRightsSearchCriteria>
                    (connection.Folders.FindFolderRightsForFolderRightsCache);

            FolderRightsCache = 
                new ClientCacheFolderRights<UserFolderAccessRightsInternal, FolderRightsSearchCriteria>
                    (connection, serverInstance, new FolderRightsSearchCriteria());

            // Built with neither a server method nor search criteria; the proxy cache below gets
            // criteria but no server method.
            ProjectAccessRightsCache =
                new ClientCacheProjectAccessRights<MyProjectAccessRights, ProjectSecuritySearchCriteria>
                 (connection,null, null);

            ProxyForCache=
                new ClientCacheProxyFor<User,ProxyUsersSearchCriteria>(connection,null,new ProxyUsersSearchCriteria());

            LicensedModulesCache=new ClientCacheLicensedModules(connection);

            ContactCategoryCache = new ClientCacheContactCategory(connection);

            // The caches are added only after all five are built, and under the lock on the shared
            // list.
            lock (listOfCaches)
            {
                listOfCaches.Add(FolderRightsCache);
                listOfCaches.Add(ProjectAccessRightsCache);
                listOfCaches.Add(ProxyForCache);
                listOfCaches.Add(LicensedModulesCache);
                listOfCaches.Add(ContactCategoryCache);
            }
        }

        /// <summary>
        /// Acts on every cache in the shared list, including those added by other registry
        /// instances, and then empties the list. A second call therefore does nothing until caches
        /// are added again.
        /// </summary>
        internal void ClearCaches()
        {
            lock (listOfCaches)
            {
                foreach (IClientCache cache in listOfCaches)
                {
                    cache.SetToDirty();
                }
                listOfCaches.Clear();
            }
        }

        /// <summary>
        /// Removes the folder rights, project access rights, proxy and licensed module caches from
        /// the shared list, skipping any that ClearCaches already removed, and then drops the
        /// references.
        /// </summary>
        public void Dispose()
        {
            lock (listOfCaches)
            {
                if (FolderRightsCache != null)
                {
                    if (listOfCaches.Contains(FolderRightsCache))
                    {
                        listOfCaches.Remove(FolderRightsCache);
                    }
                }
                if (ProjectAccessRightsCache != null)
                {
                    if (listOfCaches.Contains(ProjectAccessRightsCache))
                    {
                        listOfCaches.Remove(ProjectAccessRightsCache);
                    }
                }

                if (ProxyForCache != null)
                {
                    if (listOfCaches.Contains(ProxyForCache))
                    {
                        listOfCaches.Remove(ProxyForCache);
                    }
                }

                if (LicensedModulesCache != null)
                {
                    if (listOfCaches.Contains(LicensedModulesCache))
                    {
                        listOfCaches.Remove(LicensedModulesCache);
                    }
                }
                
            }
            // The references are cleared outside the lock, since only this instance's own
            // properties change.
            FolderRightsCache = null;
            ProjectAccessRightsCache = null;
            ProxyForCache = null;
            LicensedModulesCache = null;
        }
    }
    
   
}
