/*
 * Per-user cache base whose expiry interval comes from a server-side application default instead
 * of the app settings, falling back to 60 minutes.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using System.Globalization;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal abstract class ClientCacheSecurity<TBasicObject, TBasicCriteria> : ClientCachePerUser<TBasicObject, TBasicCriteria>
        where TBasicObject: IBasicObject
        where TBasicCriteria: IBasicCriteria
    {
        internal ClientCacheSecurity(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria)
            : base(connection, method, criteria)
        {
        }
        /// <summary>
        /// double.MaxValue marks the interval as not yet fetched; this field is separate from the
        /// base class's private field.
        /// </summary>
        private double m_cacheRefreshInMinutes = double.MaxValue;
        protected static readonly double CacheRefreshIntervalInMinutesDefaultSecurity = 60;
        /// <summary>
        /// Read once: the first call queries the application defaults through Connection and uses
        /// the first result's Value, parsed with the invariant culture, so "120" gives 120 minutes,
        /// and an empty value gives 60. The first call happens from ResetCacheExpiration after the
        /// first reload, so it adds a server round trip there.
        /// </summary>
        internal override double CacheRefreshIntervalInMinutes
        {
            get
            {
                if (m_cacheRefreshInMinutes == double.MaxValue)
                {
                    ApplicationDefault ad = this.Connection.ApplicationDefaults.FindApplicationDefaults ( new ApplicationDefaultSearchCriteria { 
                        Id = InterActionConstants.ApplicationDefaultId.APIClientSecurityCacheExpiration } )[ 0 ];

                    string cacheDuration = ad.Value;
                    if ( !string.IsNullOrEmpty ( cacheDuration ) ) {

                        m_cacheRefreshInMinutes = double.Parse ( cacheDuration, NumberStyles.Any, CultureInfo.InvariantCulture );
                    }
                    else
                    {
                        m_cacheRefreshInMinutes = ClientCacheSecurity<TBasicObject, TBasicCriteria>.CacheRefreshIntervalInMinutesDefaultSecurity;
                    }
                }
                return m_cacheRefreshInMinutes;
            }
        }
    }
}
