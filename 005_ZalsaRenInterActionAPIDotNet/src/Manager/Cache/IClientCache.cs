namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    /// <summary>
    /// The interface to define cache behaviors on client side.
    /// </summary>
    internal interface IClientCache
    {
        /// <summary>
        /// Checks if the client cache has been dirty or not.
        /// True means some actions have been made for the client cache to refresh.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Refreshes the client cache conditionally based on the manager level's IsDirty property.
        /// Refresh is only meaningful when manager's IsDirty value is true.
        /// </summary>
        void RefreshCache();

        /// <summary>
        /// Sets all cached in manager to be dirty.
        /// </summary>
        void SetToDirty();

        /// <summary>
        /// Returns true if the set expiration period has elapsed.
        /// </summary>
        /// <returns></returns>
        bool IsCacheExpired();

        /// <summary>
        /// Sets the cache expiration date to the current date and time plus the set expiration period.
        /// </summary>
        void ResetCacheExpiration();

        /// <summary>
        /// Executes the refresh after expiration date.
        /// </summary>
        void ExecuteCacheRefresh();
    }
}
