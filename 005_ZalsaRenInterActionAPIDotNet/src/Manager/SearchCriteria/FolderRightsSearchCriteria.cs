/*
 * Internal criteria keyed only by Id, which is marked as a cache key.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    internal class FolderRightsSearchCriteria : IBasicIdCriteria
    {
        [CacheCriteria]
        public DomainId Id { get; set; }
    }
}
