using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

using ZalsaRen.InterAction.API.REST.Proxy;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheProjectAccessRights<TProjectAccessRights, TProjectSecuritySearchCriteria> : ClientCacheSecurity<TProjectAccessRights, TProjectSecuritySearchCriteria>
        where TProjectAccessRights : MyProjectAccessRights
        where TProjectSecuritySearchCriteria : ProjectSecuritySearchCriteria
    {

        /// <summary>
        /// Passes the connection, server method and criteria straight to the security cache base;
        /// this class adds no state of its own.
        /// </summary>
        internal ClientCacheProjectAccessRights(Connection connection, ServerMethod<TProjectAccessRights, TProjectSecuritySearchCriteria> method, TProjectSecuritySearchCriteria criteria)
			:base(connection, method, criteria) { }

		/// <summary>
		/// Matches come back unchanged because FindDomainObjects does its own per-project lookup
		/// and ordering.
		/// </summary>
		protected override List<TProjectAccessRights> RetrieveDomainObjectsFromCache(List<TProjectAccessRights> matches, IBasicCriteria criteria)
		{
			return matches;
		}

		/// <summary>
		/// A refresh only empties the dictionary; entries are fetched again lazily, project by
		/// project, on the next find.
		/// </summary>
		public override void ExecuteCacheRefresh()
		{
			lock (LockObject)
			{
				CachedItems.Clear();
			}
		}

		/// <summary>
		/// Returns one access-rights object per id in the criteria, in the same order as the
		/// criteria's ProjectIds. The criteria must be a ProjectSecuritySearchCriteria or the cast
		/// throws.
		/// </summary>
		public override IList<TProjectAccessRights> FindDomainObjects(IBasicCriteria criteria, Connection connection, ServerMethod<TProjectAccessRights, TProjectSecuritySearchCriteria> method)
		{
			// With caching off, every call goes to the server and the cache is neither read nor
			// filled.
			if (!IsCachingEnabled)
			{
				return (IList<TProjectAccessRights>)connection.SecurityManager.RetrieveMyProjectAccessRightsForCache((ProjectSecuritySearchCriteria)criteria);
			}

			lock (LockObject)
			{
				// The whole lookup runs under the lock so a refresh cannot clear the dictionary
				// between the fill and the read.
				RefreshCacheIfDirty(connection, method);

				ProjectSecuritySearchCriteria searchCriteria = (ProjectSecuritySearchCriteria)criteria;
				IList<TProjectAccessRights> domainObjects = new List<TProjectAccessRights>();

				List<DomainId> projectIdList = new List<DomainId>();
				List<DomainId> cachedProjectIdList = new List<DomainId>();

				foreach (TProjectAccessRights cachedItem in CachedItems.Values)
				{
					MyProjectAccessRights cachedProjectAccessRights = cachedItem;
					cachedProjectIdList.Add(cachedProjectAccessRights.Id);
				}

				// Only ids absent from the cache go into the server request, so a criteria of {A,
				// B, C} with A cached asks only for B and C. A duplicated id that is missing is
				// requested twice.
				foreach (DomainId projectId in searchCriteria.ProjectIds)
				{
					if (!cachedProjectIdList.Contains(projectId))
					{
						projectIdList.Add(projectId);
					}
				}

				//If we have something to retrieve we will use a new search request
				//to get what we need.  I have isolated the search criteria for this 
				// request as I do not want to worry about retrieving objects that we already have in the cache.
				if (projectIdList.Count > 0)
				{
                    // ReSharper disable once NotAccessedVariable
					IList<TProjectAccessRights> newDomainObjects = new List<TProjectAccessRights>();
					ProjectSecuritySearchCriteria newSearchCriteria = new ProjectSecuritySearchCriteria();
					newSearchCriteria.ProjectIds = projectIdList;
					
                    // This uses the Connection property, not the connection parameter used on the
                    // non-caching path.
                    newDomainObjects = (IList<TProjectAccessRights>)Connection.SecurityManager.RetrieveMyProjectAccessRightsForCache(newSearchCriteria);

					AddItemsToCache(newDomainObjects);
				}
				//I am going to iterate through the criteria and the cache to get the right objects.
				//I had to do it this way to make sure the order of the domain objects never gets out of sync.
				foreach (DomainId projectId in searchCriteria.ProjectIds)
				{
					// The indexer throws KeyNotFoundException if the server returned no rights for
					// a requested id. A duplicated id in the criteria yields the same object
					// twice.
					domainObjects.Add(CachedItems[projectId]);
				}

				return domainObjects;
			}
		}
    }
}
