/*
 * Holds the expiry, dirty-flag and locking logic shared by the client caches here; subclasses
 * supply storage, the server reload (ExecuteCacheRefresh) and the filtering of cached items
 * (RetrieveDomainObjectsFromCache). A lookup calls RefreshCacheIfDirty, which reloads
 * synchronously on the first call or when dirty; otherwise, once the expiry time has passed, it
 * starts a single background thread for the reload. RefreshCache runs the subclass reload, then
 * moves the expiry forward and clears the dirty flag, logging and rethrowing any failure.
 * LockObject serialises reloads, while CacheRefreshInitiationLock guards only the flag that keeps
 * background reloads to one at a time.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Threading;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

#endregion

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal abstract class ClientCacheBase<TBasicObject, TBasicCriteria>
        : IClientCache
        where TBasicObject : IBasicObject
        where TBasicCriteria : IBasicCriteria
        
    {
        #region Static Members

        /// <summary>
        /// Expiry in minutes used when the ClientCacheExpiration app setting is absent or empty.
        /// </summary>
        protected static readonly double CacheRefreshIntervalInMinutesDefault = 15;

        #endregion

        #region Instance Members

        /// <summary>
        /// True until the first RefreshCacheIfDirtyNow pass completes; while true, lookups refresh
        /// synchronously instead of on a background thread, and it stays true if that first reload
        /// throws, so the next lookup retries synchronously.
        /// </summary>
        public bool IsInitialExecute = true;
        /// <summary>
        /// Guards IsCacheRefreshInitiated only, so checking for a running background reload never
        /// waits on LockObject, which a reload holds.
        /// </summary>
        public object CacheRefreshInitiationLock = new object();
        /// <summary>
        /// double.MaxValue marks the interval as not yet read; the CacheRefreshIntervalInMinutes
        /// getter replaces it on first use.
        /// </summary>
        private double m_cacheRefreshInMinutes = double.MaxValue;
        private DateTime m_cacheLastUpdatedDateTime;
        /// <summary>
        /// Starts at DateTime.MinValue, so IsCacheExpired reports true until the first successful
        /// refresh.
        /// </summary>
        private DateTime m_cacheExpirationDateTime;
        /// <summary>
        /// Set by SetToDirty and cleared only after a successful RefreshCache.
        /// </summary>
        private bool m_isDirty;
        private object m_lock = new object();

        #endregion
        #region Constructors

        internal ClientCacheBase(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria)
            : this(connection, method, criteria, true)
        {
        }

        /// <summary>
        /// No reload happens at construction; the first lookup triggers one because
        /// IsInitialExecute starts true and the expiry time starts at its minimum.
        /// </summary>
        internal ClientCacheBase(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> method, TBasicCriteria criteria, bool doImmediateRefresh)
        {
            this.Connection = connection;
            this.ServerMethod = method;
            this.SearchCriteria = criteria;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Set while a background reload thread is pending or running; this class reads and writes
        /// it only under CacheRefreshInitiationLock.
        /// </summary>
        public bool IsCacheRefreshInitiated { get; set; }

        public virtual bool IsDirty
        {
            get
            {
                return m_isDirty;
            }
        }


        /// <summary>
        /// True when the expiry time has passed or the cache was marked dirty; either case triggers
        /// a reload.
        /// </summary>
        protected bool NeedsRefresh
        {
            get
            {
                return IsCacheExpired() || m_isDirty;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Forces the next lookup to reload synchronously instead of serving current items, because
        /// the base RefreshCacheIfDirty checks IsDirty before expiry.
        /// </summary>
        public virtual void SetToDirty()
        {
            m_isDirty = true;
        }

        /// <summary>
        /// Checks to see if the cache has expired.
        /// </summary>
        public virtual bool IsCacheExpired()
        {
            // Compares local time, and the boundary counts as expired, so a check at exactly the
            // expiration instant returns true.
            if (DateTime.Now.CompareTo(m_cacheExpirationDateTime) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the current time and adds to next expiration to it.
        /// </summary>
        public virtual void ResetCacheExpiration()
        {
            m_cacheLastUpdatedDateTime = DateTime.Now;
            // For example, a refresh finishing at time T with a 15-minute interval expires at T
            // plus 15 minutes; the interval getter may read configuration or, in subclasses, the
            // server on its first call.
            m_cacheExpirationDateTime = m_cacheLastUpdatedDateTime.AddMinutes(this.CacheRefreshIntervalInMinutes);
        }

        /// <summary>
        /// Order matters: expiry and the dirty flag are reset only after ExecuteCacheRefresh
        /// succeeds, so a failed reload leaves the cache expired or dirty and the next lookup tries
        /// again.
        /// </summary>
        public virtual void RefreshCache()
        {
            string methodName = ("Refresh");
            try
            {
                // The logged method name becomes the runtime type's full name plus ".Refresh", so
                // log entries show which concrete cache failed.
                methodName = this.GetType().FullName + "." + methodName;
                this.ExecuteCacheRefresh();
                this.ResetCacheExpiration();
                
                this.m_isDirty = false;
            }
            catch (Exception ex)
            {
                // Each failure gets a fresh GUID as its transaction id, tying the log entry to
                // this single failure.
                string transactionId = Guid.NewGuid().ToString();
                string exceptionLogback = string.Empty;


                if (ex != null)
                {
                    exceptionLogback = ex.Message + ", " + ex.StackTrace;
                }

                StringBuilder logMessage = new StringBuilder();
                logMessage.Append("Client Cache Refresh Failed: ");
                logMessage.Append(ex.ToString());

                this.Connection.Logger.Log(
                    LogLevel.Error, // logLevel
                    LogAction.ProxyRequest, // logEntryType
                    InterActionConstants.ApplicationId.DotNetAPI, // application Id
                    "ClientCache", // source 
                    methodName, // method
                    logMessage.ToString(), // content
                    transactionId); // transaction Id

                // Rethrown after logging so synchronous callers see the failure; the background
                // thread swallows it instead.
                throw ex;
            }
        }


        /// <summary>
        /// Decides how a lookup gets fresh data: on the first call or when dirty, the caller blocks
        /// while the reload runs; when the cache is only expired, a background thread reloads and
        /// this caller carries on with the items already cached.
        /// </summary>
        internal virtual void RefreshCacheIfDirty(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> serverMethod)
        {
            if (IsInitialExecute || IsDirty)
            {
                this.RefreshCacheIfDirtyNow(connection, serverMethod);
                return;
            }

            // If its time to refresh, start a background thread to refresh it.  Our caller will do no
            // work for us in this case.
            if (this.NeedsRefresh)
            {
                bool lockAcquired = false;
                try
                {
                    // Only the first caller to see an expired cache starts a thread; others find
                    // IsCacheRefreshInitiated set and return without waiting.
                    Monitor.Enter(CacheRefreshInitiationLock, ref lockAcquired);

                    if (!IsCacheRefreshInitiated)
                    {
                        IsCacheRefreshInitiated = true;

                        ParameterizedThreadStart threadCallback = null;
                        if (threadCallback == null)
                        {
                            threadCallback =
                                delegate(object obj)
                                    {
                                        try
                                        {
                                            // Inside the background thread, RefreshCacheIfDirtyNow
                                            // reloads because the cache has expired.
                                            this.RefreshCacheIfDirtyNow(obj as Connection, serverMethod);
                                        }
                                        catch (Exception)
                                        {
                                            // RefreshCache has logged the failure; this thread has no
                                            // caller to pass it to, so the cache stays expired.
                                        }
                                        bool cacheRefreshInitatedCallbackLockAcquired = false;
                                        try
                                        {
                                            Monitor.Enter(CacheRefreshInitiationLock, ref cacheRefreshInitatedCallbackLockAcquired);
                                            // Cleared after the refresh attempt, failed or not, so a
                                            // later lookup can start a new thread.
                                            IsCacheRefreshInitiated = false;                                            
                                        }
                                        finally
                                        {
                                            if (cacheRefreshInitatedCallbackLockAcquired)
                                            {
                                                Monitor.Exit(CacheRefreshInitiationLock);
                                            }
                                        }
                                    };
                        }

                        Thread refreshThread = new Thread(threadCallback);
                        // A background thread does not keep the process alive, so a reload in
                        // progress is abandoned if the process exits.
                        refreshThread.IsBackground = true;
                        // The connection travels as the thread argument and is recovered with an
                        // as-cast in the delegate; serverMethod is captured directly.
                        refreshThread.Start(connection);
                    }
                }
                finally
                {
                    if (lockAcquired)
                    {
                        Monitor.Exit(CacheRefreshInitiationLock);
                    }
                }
            }
        }

        /// <summary>
        /// Filters the snapshot of cached items for one lookup; implementations here may return the
        /// given list itself when no filtering applies.
        /// </summary>
        protected abstract List<TBasicObject> RetrieveDomainObjectsFromCache(List<TBasicObject> matches, IBasicCriteria criteria);

        /// <summary>
        /// Refreshed the cache on the calling thread synchronously if the cache is dirty.
        /// </summary>
        protected void RefreshCacheIfDirtyNow(Connection connection, ServerMethod<TBasicObject, TBasicCriteria> serverMethod)
        {
            // Dirty, expired or first-time caches reload here.
            if (this.NeedsRefresh || IsInitialExecute)
            {
                bool lockAcquired = false;
                try
                {
                    // NeedsRefresh is checked again under LockObject: a caller that waited while
                    // another thread reloaded finds the cache fresh and skips a second server
                    // call, yet still clears IsInitialExecute.
                    Monitor.Enter(this.LockObject, ref lockAcquired);
                    if (NeedsRefresh)
                    {
                        // Reset the server connections 
                        if (connection.HasAuthenticated)
                        {
                            // An unauthenticated connection does not replace the stored one, so
                            // the reload keeps using the last authenticated Connection.
                            this.Connection = connection;
                        }
                        // The server method is always replaced, so the reload uses the caller's
                        // delegate.
                        this.ServerMethod = serverMethod;
                        this.RefreshCache();
                    }
                    // Reached only if no reload ran or the reload succeeded; a thrown reload
                    // leaves IsInitialExecute true.
                    IsInitialExecute = false;
                }
                finally
                {
                    if (lockAcquired)
                    {
                        Monitor.Exit(this.LockObject);
                    }
                }
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Read lazily and stored: the first call parses ClientCacheExpiration with the invariant
        /// culture, so "30" gives 30 minutes and "2.5" gives 2.5, and otherwise uses 15; later
        /// calls return the stored value, and a setting that does not parse throws from
        /// double.Parse.
        /// </summary>
        internal virtual double CacheRefreshIntervalInMinutes
        {
            get
            {
                if (m_cacheRefreshInMinutes == double.MaxValue)
                {
                    if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["ClientCacheExpiration"]))
                    {
                        m_cacheRefreshInMinutes = double.Parse(ConfigurationManager.AppSettings["ClientCacheExpiration"], NumberStyles.Any, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        m_cacheRefreshInMinutes = ClientCacheBase<TBasicObject, TBasicCriteria>.CacheRefreshIntervalInMinutesDefault;
                    }
                }
                return m_cacheRefreshInMinutes;
            }
        }

        public TBasicCriteria SearchCriteria { get; set; }
        public Connection Connection { get; set; }
        internal ServerMethod<TBasicObject, TBasicCriteria> ServerMethod { get; set; }
        /// <summary>
        /// The runtime type's full name, so each closed generic subclass gets a distinct name.
        /// </summary>
        internal string CacheName
        {
            get
            {
                return GetType().FullName;
            }
        }
        internal DateTime CacheExpirationDateTime
        {
            get
            {
                return m_cacheExpirationDateTime;
            }
        }
        internal DateTime LastRefreshDateTime
        {
            get
            {
                return m_cacheLastUpdatedDateTime;
            }
        }
        /// <summary>
        /// The monitor held around reloads and around most reads and changes of cached items in the
        /// subclasses; Monitor is reentrant, so a reload already holding it can call
        /// AddItemsToCache, which takes it again.
        /// </summary>
        protected object LockObject
        {
            get { return m_lock; }
        }

        #endregion

        /// <summary>
        /// Replaces the cache contents from the server; it is called by RefreshCache, which handles
        /// logging, expiry and the dirty flag around it.
        /// </summary>
        public abstract void ExecuteCacheRefresh();
    }
}
