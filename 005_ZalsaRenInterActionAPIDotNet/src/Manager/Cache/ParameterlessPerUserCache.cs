/*
 * Base for per-user caches loaded by a server call that takes no criteria; every lookup returns
 * all cached items.
 */
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal abstract class ParameterlessPerUserCache<TBasicObject> : ClientCachePerUser<TBasicObject, ParameterlessPerUserCache<TBasicObject>.NullParameterSearchCriteria>
        where TBasicObject : IBasicObject
    {
        /// <summary>
        /// Empty marker type that fills the criteria slot; searches pass null for it.
        /// </summary>
        internal class NullParameterSearchCriteria : IBasicCriteria
        {

        }
        internal abstract IList<TBasicObject> PerformServerCall(Connection connection);
        internal ParameterlessPerUserCache(Connection connection)
            : base(connection, null, null, false)
        {
            // The delegate ignores its argument and calls PerformServerCall with the connection
            // given to the constructor, not the Connection property.
            this.ServerMethod = delegate(NullParameterSearchCriteria searchCriteria) { return PerformServerCall(connection); };
        }

        protected override List<TBasicObject> RetrieveDomainObjectsFromCache(List<TBasicObject> matches, IBasicCriteria criteria)
        {
            return matches;
        }

        public IList<TBasicObject> FindDomainObjects(Connection connection)
        {
            return base.FindDomainObjects(null, connection, ServerMethod);
        }
    }


}
