/*
 * Caches ProjectNomenclature items keyed by InternalCacheId and filters them for a search by Id,
 * ProjectTypeId or both. AddItemsToCache inserts under LockObject and keeps entries that already
 * exist. RetrieveDomainObjectsFromCache narrows the cached list. When an Id plus a project type
 * finds nothing, it refreshes the cache and searches again. If that also fails, it falls back to
 * items with that Id and no project type. The Constants, Module and RoleType caches derive from
 * this class and reuse both methods unchanged.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.REST.Proxy;
using Interface.Foundation.Common;
namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheProjectNomenclature<TProjectNomenclature, TProjectNomenclatureSearchCriteria> : ClientCacheBasic<TProjectNomenclature, TProjectNomenclatureSearchCriteria>
        where TProjectNomenclature : ProjectNomenclature 
        where TProjectNomenclatureSearchCriteria : ProjectNomenclatureSearchCriteria
    {

        internal ClientCacheProjectNomenclature(Connection connection, ServerMethod<TProjectNomenclature, TProjectNomenclatureSearchCriteria> method, TProjectNomenclatureSearchCriteria criteria)
            : base(connection, method, criteria) { }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// This method will add items to the cache of the object it is being called from.
        /// This will ignore an item that already exists in the cache.
        /// </summary>
        public override void AddItemsToCache(IList<TProjectNomenclature> objects)
        {
            // Holding LockObject keeps the existence check and the insert together, so two callers
            // adding the same InternalCacheId cannot both pass the check.
            lock (LockObject)
            {
                foreach (TProjectNomenclature item in objects)
                {
                    // The first item stored for an InternalCacheId stays. A later item with the
                    // same key is skipped, whether it is already cached or repeated in this batch,
                    // and it never updates the existing entry.
                    if (!CachedItems.ContainsKey(item.InternalCacheId))
                    {
                        CachedItems.Add(item.InternalCacheId, item);
                    }
                }
            }
        }

        /// <summary>
        /// Retrieve objects from the cache
        /// </summary>
        /// <param name="matches"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        /// <exception cref="AccountLockedException"></exception>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="ArgumentInvalidException"></exception>
        /// <exception cref="ArgumentMissingException"></exception>
        /// <exception cref="BadConnectionException"></exception>
        /// <exception cref="CompanyDisabledException"></exception>
        /// <exception cref="ConcurrentUpdateException"></exception>
        /// <exception cref="DataOverflowException"></exception>
        /// <exception cref="EventLogFullException"></exception>
        /// <exception cref="InternalErrorException"></exception>
        /// <exception cref="FieldLengthOverflowException"></exception>
        /// <exception cref="NameNotDefinedException"></exception>
        /// <exception cref="BadOperatorException"></exception>
        /// <exception cref="NoDeleteRuleDefinedException"></exception>
        /// <exception cref="PartyTypeNotFoundException"></exception>
        /// <exception cref="ReplicationInProgressInternalException"></exception>
        /// <exception cref="ReplicationInternalException"></exception>
        /// <exception cref="RetentionRuleInternalException"></exception>
        /// <exception cref="RetentionTriggerDateNotSetException"></exception>
        /// <exception cref="ReplicationNotFoundException"></exception>
        /// <exception cref="UnexpectedResponseException"></exception>
        /// <exception cref="UnknownException"></exception>
        /// <exception cref="WorkspaceException"></exception>
        protected override List<TProjectNomenclature> RetrieveDomainObjectsFromCache(List<TProjectNomenclature> allCachedObjects, IBasicCriteria criteria)
        {
            // A criteria object of any other type makes this cast throw InvalidCastException.
            ProjectNomenclatureSearchCriteria searchCriteria = (ProjectNomenclatureSearchCriteria)criteria;
            List<TProjectNomenclature> projectNomenclatures = new List<TProjectNomenclature>();

            // With both Id and ProjectTypeId set, the search wants the single nomenclature for
            // that Id within that project type.
            if (searchCriteria.Id != null && searchCriteria.ProjectTypeId != null)
            {
                // Find the specific nomenclatureid for the project type Id given.
                foreach (TProjectNomenclature pNomenclature in allCachedObjects)
                {
                    // The null checks on the cached item come first, so Equals is never called on
                    // a null Id or ProjectTypeId.
                    if (pNomenclature.Id != null &&
                        pNomenclature.ProjectTypeId != null &&
                        pNomenclature.Id.Equals(searchCriteria.Id) &&
                        pNomenclature.ProjectTypeId.Equals(searchCriteria.ProjectTypeId))
                    {
                        projectNomenclatures.Add(pNomenclature);
                        break;
                    }
                }

                if(projectNomenclatures.Count == 0)
                {
                    // A miss refreshes the cache, and the new contents are read back into
                    // allCachedObjects because the list passed in was taken before the refresh.
                    RefreshCache();

                    allCachedObjects = CachedItems.GetValues();
                    foreach (TProjectNomenclature pNomenclature in allCachedObjects)
                    {
                        if (pNomenclature.Id != null &&
                        pNomenclature.ProjectTypeId != null &&
                        pNomenclature.Id.Equals(searchCriteria.Id) &&
                        pNomenclature.ProjectTypeId.Equals(searchCriteria.ProjectTypeId))
                        {
                            projectNomenclatures.Add(pNomenclature);
                            break;
                        }
                    }
                    // With still no exact match, the result falls back to cached items that have
                    // the requested Id and a null ProjectTypeId. For example, searching Id A with
                    // type T over (A,T2), (A,null) and (B,null) finds nothing twice, then keeps
                    // only (A,null).
                    if (projectNomenclatures.Count == 0)
                    {
                        allCachedObjects = CachedItems.GetValues();
                        foreach (TProjectNomenclature nomen in allCachedObjects)
                        {
                            projectNomenclatures.Add(nomen);
                        }
                        foreach (TProjectNomenclature nomen in allCachedObjects)
                        {
                            // A cached item with a null Id never matches and is removed.
                            if (!(nomen.Id != null && nomen.Id.Equals(searchCriteria.Id) && nomen.ProjectTypeId == null))
                            {
                                if (projectNomenclatures.Contains(nomen))
                                {
                                    projectNomenclatures.Remove(nomen);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Copy the elements to the project constants list
                foreach (TProjectNomenclature pNomenclature in allCachedObjects)
                {
                    // With only an Id, only a ProjectTypeId, or neither, every cached item is
                    // copied first and non-matching ones are removed below. When both are null
                    // nothing is removed, so the whole cache is returned.
                    projectNomenclatures.Add(pNomenclature);
                }

                // Remove any records not found in the search criterion
                // Possibile match: Just an Id or a ProjectTypeId
                if (searchCriteria.Id != null && searchCriteria.ProjectTypeId == null)
                {
                    // With only an Id, items with a different or null Id are dropped whatever
                    // their project type, so (A,T1) and (A,null) both survive a search for A.
                    foreach (TProjectNomenclature pNomenclature in allCachedObjects)
                    {
                        // A cached item with a null Id never matches and is removed.
                        if (!(pNomenclature.Id != null && pNomenclature.Id.Equals(searchCriteria.Id)))
                        {
                            // Removal works on the copy, so the loop over allCachedObjects is
                            // never disturbed.
                            if (projectNomenclatures.Contains(pNomenclature))
                            {
                                projectNomenclatures.Remove(pNomenclature);
                            }
                        }
                    }
                }
                else if (searchCriteria.Id == null && searchCriteria.ProjectTypeId != null)
                {
                    // With only a ProjectTypeId, items with a null or different project type are
                    // dropped, which keeps every nomenclature of that type.
                    foreach (TProjectNomenclature pNomenclature in allCachedObjects)
                    {
                        if (!(pNomenclature.ProjectTypeId != null &&
                            pNomenclature.ProjectTypeId.Equals(searchCriteria.ProjectTypeId)))
                        {
                            if (projectNomenclatures.Contains(pNomenclature))
                            {
                                projectNomenclatures.Remove(pNomenclature);
                            }
                        }
                    }
                }
            }

            // The result may be empty; the surviving items keep the order in which the cache
            // yielded them.
            return projectNomenclatures;
        }
    }
}
