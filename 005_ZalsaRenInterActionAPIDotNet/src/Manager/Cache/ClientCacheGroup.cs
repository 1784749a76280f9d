/*
 * Per-process cache of groups searched by group criteria; id lookups, the single reload on a miss
 * and unfiltered results without an id all come from the basic cache.
 */
#region Namespaces

using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

#endregion


namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheGroup
        : ClientCacheBasic<Group, GroupSearchCriteria>
    {
        #region Constructors

        internal ClientCacheGroup(Connection connection, ServerMethod<Group, GroupSearchCriteria> method, GroupSearchCriteria criteria)
            : base(connection, method, criteria)
        {
        }

        #endregion
    }
}
