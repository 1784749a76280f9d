/*
 * Builds client-side caches of reference data on demand and shares them through CacheRegistry, a
 * registry keyed by CacheManager.ClientCacheType. Every getter first checks the registry for its
 * own key and, on a hit, casts the stored object to the expected cache class and returns it. On a
 * miss it takes a manager from CurrentConnection and wraps one of that manager's find methods as a
 * ServerMethod. It passes that finder, a fixed search criteria and, for some kinds, a project
 * module id to a new cache object, then registers it. Because the registry key carries no
 * connection, the connection used by whichever factory first misses a given key is the one that
 * cache is built with.
 */
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    /// <summary>
    /// The only state is the connection; the caches themselves live in CacheRegistry, reached
    /// through the type name rather than through this instance. Two factories with different
    /// connections therefore see the same registered caches once a key is filled.
    /// </summary>
    class CacheFactory
    {
        #region Private/Internal Members

        /// <summary>
        /// Same storage that CurrentConnection reads and writes; each getter reads it through that
        /// property only on its miss path, when it builds a new cache.
        /// </summary>
        internal Connection m_connection;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the connection with no check; a null connection is only noticed when a getter
        /// misses the registry and dereferences CurrentConnection, which then throws
        /// NullReferenceException.
        /// </summary>
        internal CacheFactory(Connection connection)
        {
            m_connection = connection;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Changing the connection affects only caches built after the change; entries already in
        /// the registry keep the connection and manager they were constructed with, because lookups
        /// use the cache type alone.
        /// </summary>
        internal Connection CurrentConnection
        {
            get
            {
                return m_connection;
            }

            set
            {
                m_connection = value;
            }
        }

        #endregion

        #region Cache Getters

        // returns the cache of FolderType objects
        internal ClientCacheFolderType<Domain.ContactLists.FolderType, SearchCriteria.FolderTypeSearchCriteria> GetFolderTypeCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.FolderType))
            {
                // Hit path: the stored object is cast straight to the concrete generic cache type,
                // so an entry of another type under the FolderType key would throw
                // InvalidCastException here rather than yield null.
                return (ClientCacheFolderType<Domain.ContactLists.FolderType, SearchCriteria.FolderTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.FolderType];
            }
            else
            {
                // This is the only point where CurrentConnection feeds into the FolderType cache;
                // the manager is the one the connection exposes at this moment.
                var folderManager = this.CurrentConnection.Folders;
                // FindFolderTypesServer is passed as a method group, not invoked, so this line
                // makes no request to the server; it only binds the manager instance into the
                // ServerMethod.
                var foundFolderTypes = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.ContactLists.FolderType, SearchCriteria.FolderTypeSearchCriteria>(folderManager.FindFolderTypesServer);
                // The cache gets the connection, the finder and
                // FolderTypeSearchCriteria.EasyCriteria.All; the factory supplies no other filter,
                // so changing this preset changes what the shared cache is built with for every
                // caller.
                var newCache = new ClientCacheFolderType<Domain.ContactLists.FolderType, SearchCriteria.FolderTypeSearchCriteria>(this.CurrentConnection, foundFolderTypes, SearchCriteria.FolderTypeSearchCriteria.EasyCriteria.All);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.FolderType, newCache);

                // The result is read back from the registry instead of returning newCache, so the
                // caller gets whatever RegisterCache left under the key. Later calls then take the
                // hit path and never read CurrentConnection again.
                return (ClientCacheFolderType<Domain.ContactLists.FolderType, SearchCriteria.FolderTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.FolderType];
            }
        }

        // returns the cache of FolderClass objects
        internal ClientCacheFolderClass<Domain.ContactLists.FolderClass, SearchCriteria.FolderClassSearchCriteria> GetFolderClassCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.FolderClass))
            {
                // Separate key from FolderType, so folder classes and folder types are cached
                // independently even though both finders come from the Folders manager.
                return (ClientCacheFolderClass<Domain.ContactLists.FolderClass, SearchCriteria.FolderClassSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.FolderClass];
            }
            else
            {
                // Folders is read again rather than shared with GetFolderTypeCache; if
                // CurrentConnection changed between the first calls of the two getters, the two
                // caches were built from different connections.
                var folderManager = this.CurrentConnection.Folders;
                // FindFolderClassesServer is bound here as the finder and is not called on this
                // line.
                var foundFolderClasses = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.ContactLists.FolderClass, SearchCriteria.FolderClassSearchCriteria>(folderManager.FindFolderClassesServer);
                // Uses FolderClassSearchCriteria.EasyCriteria.All, the folder-class counterpart of
                // the preset used for folder types.
                var newCache = new ClientCacheFolderClass<Domain.ContactLists.FolderClass, SearchCriteria.FolderClassSearchCriteria>(this.CurrentConnection, foundFolderClasses, SearchCriteria.FolderClassSearchCriteria.EasyCriteria.All);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.FolderClass, newCache);

                // Returns the registered instance, so a caller never holds a cache object that is
                // absent from the registry.
                return (ClientCacheFolderClass<Domain.ContactLists.FolderClass, SearchCriteria.FolderClassSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.FolderClass];
            }
        }

        // returns the cache of UnitOfMeasure objects
        internal ClientCacheActive<Domain.UnitsOfMeasure.UnitOfMeasure, SearchCriteria.UnitOfMeasureSearchCriteria> GetUnitOfMeasureCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.UnitOfMeasure))
            {
                // The cast target ClientCacheActive is shared with the phone type, location type,
                // electronic address type, country, state, relationship type and strength range
                // set caches; only the type arguments differ.
                return (ClientCacheActive<Domain.UnitsOfMeasure.UnitOfMeasure, SearchCriteria.UnitOfMeasureSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.UnitOfMeasure];
            }
            else
            {
                // The UnitsOfMeasure manager supplies the finder; it is fetched only on this miss
                // path.
                var unitOfMeasureManager = this.CurrentConnection.UnitsOfMeasure;
                // FindUnitsOfMeasureServer is referenced, not run, when the ServerMethod is
                // created.
                var foundUnitsOfMeasure = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.UnitsOfMeasure.UnitOfMeasure, SearchCriteria.UnitOfMeasureSearchCriteria>(unitOfMeasureManager.FindUnitsOfMeasureServer);
                // Unlike the other ClientCacheActive getters, this one passes a fresh
                // UnitOfMeasureSearchCriteria with IncludeInactive set to true instead of an
                // EasyCriteria preset; other criteria properties keep their defaults.
                var newCache = new ClientCacheActive<Domain.UnitsOfMeasure.UnitOfMeasure, SearchCriteria.UnitOfMeasureSearchCriteria>(this.CurrentConnection, foundUnitsOfMeasure, new SearchCriteria.UnitOfMeasureSearchCriteria() { IncludeInactive = true });

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.UnitOfMeasure, newCache);

                // Read back from the registry under UnitOfMeasure; the key, the cast type and the
                // registered type must stay in step, or the cast here fails.
                return (ClientCacheActive<Domain.UnitsOfMeasure.UnitOfMeasure, SearchCriteria.UnitOfMeasureSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.UnitOfMeasure];
            }
        }


        // returns the cache of PhoneType objects
        internal ClientCacheActive<Domain.PhonesAndAddresses.PhoneType, SearchCriteria.PhoneTypeSearchCriteria> GetPhoneTypeCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.PhoneType))
            {
                // The fully qualified PhoneType here and the shorter
                // Domain.PhonesAndAddresses.PhoneType on the final return name the same type, so
                // both casts target one closed generic type.
                return (ClientCacheActive<ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.PhoneType, SearchCriteria.PhoneTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.PhoneType];
            }
            else
            {
                // The Phones manager is the source of the finder; this getter does not cache the
                // manager itself, only the ServerMethod built from it.
                var phoneManager = this.CurrentConnection.Phones;
                // FindPhoneTypesServer is bound as a method group; the manager instance fetched on
                // the previous line goes with it.
                var foundPhoneTypes = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.PhoneType, SearchCriteria.PhoneTypeSearchCriteria>(phoneManager.FindPhoneTypesServer);
                // Built with PhoneTypeSearchCriteria.EasyCriteria.All, the same preset style as
                // the location, address, country and state caches.
                var newCache = new ClientCacheActive<ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.PhoneType, SearchCriteria.PhoneTypeSearchCriteria>(this.CurrentConnection, foundPhoneTypes, SearchCriteria.PhoneTypeSearchCriteria.EasyCriteria.All);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.PhoneType, newCache);

                // Returns the registry's object under PhoneType; the first call builds and
                // registers it, and later calls return that same object.
                return (ClientCacheActive<Domain.PhonesAndAddresses.PhoneType, SearchCriteria.PhoneTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.PhoneType];
            }
        }

        // returns the cache of LocationType objects
        internal ClientCacheActive<Domain.PhonesAndAddresses.LocationType, SearchCriteria.LocationTypeSearchCriteria> GetLocationTypeCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.LocationType))
            {
                // Hit path for location types; a mismatched registration under this key would
                // surface here as InvalidCastException.
                return (ClientCacheActive<Domain.PhonesAndAddresses.LocationType, SearchCriteria.LocationTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.LocationType];
            }
            else
            {
                // LocationTypes is its own manager on the connection, distinct from the Phones and
                // ElectronicAddresses managers used by the sibling getters.
                var locationTypeManager = this.CurrentConnection.LocationTypes;
                // FindLocationTypesServer is wrapped, not called, so constructing the finder costs
                // no round trip.
                var foundLocationTypes = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.LocationType, SearchCriteria.LocationTypeSearchCriteria>(locationTypeManager.FindLocationTypesServer);
                // The criteria preset is LocationTypeSearchCriteria.EasyCriteria.All.
                var newCache = new ClientCacheActive<ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.LocationType, SearchCriteria.LocationTypeSearchCriteria>(this.CurrentConnection, foundLocationTypes, SearchCriteria.LocationTypeSearchCriteria.EasyCriteria.All);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.LocationType, newCache);

                // The entry is fetched back after registration so the returned object is the
                // registered one.
                return (ClientCacheActive<ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.LocationType, SearchCriteria.LocationTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.LocationType];
            }
        }

        // returns the cache of ElectronicAddressType objects
        internal ClientCacheActive<Domain.PhonesAndAddresses.ElectronicAddressType, SearchCriteria.ElectronicAddressTypeSearchCriteria> GetElectronicAddressTypeCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.ElectronicAddressType))
            {
                // Hit path for electronic address types, cast to ClientCacheActive with
                // ElectronicAddressType and its criteria.
                return (ClientCacheActive<Domain.PhonesAndAddresses.ElectronicAddressType, SearchCriteria.ElectronicAddressTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ElectronicAddressType];
            }
            else
            {
                // The ElectronicAddresses manager supplies the finder on the miss path only.
                var electronicAddressManager = this.CurrentConnection.ElectronicAddresses;
                // FindElectronicAddressTypesServer is bound to the manager instance read on the
                // previous line.
                var foundElectronicAddressTypes = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.ElectronicAddressType, SearchCriteria.ElectronicAddressTypeSearchCriteria>(electronicAddressManager.FindElectronicAddressTypesServer);
                // Uses ElectronicAddressTypeSearchCriteria.EasyCriteria.All as the only criteria
                // the cache is given.
                var newCache = new ClientCacheActive<ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.ElectronicAddressType, SearchCriteria.ElectronicAddressTypeSearchCriteria>(this.CurrentConnection, foundElectronicAddressTypes, SearchCriteria.ElectronicAddressTypeSearchCriteria.EasyCriteria.All);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.ElectronicAddressType, newCache);

                // Reads the registered cache back under ElectronicAddressType before returning it.
                return (ClientCacheActive<ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.ElectronicAddressType, SearchCriteria.ElectronicAddressTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ElectronicAddressType];
            }
        }

        // returns the cache of Country objects
        internal ClientCacheActive<Domain.Country, SearchCriteria.CountrySearchCriteria> GetCountryCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.Country))
            {
                // Country entries live under ClientCacheType.Country and are cast back to
                // ClientCacheActive on each hit.
                return (ClientCacheActive<Domain.Country, SearchCriteria.CountrySearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.Country];
            }
            else
            {
                // The Countries manager is read from the connection current at first use.
                var countryManager = this.CurrentConnection.Countries;
                // FindCountriesServer is referenced as the finder; no countries are fetched on
                // this line.
                var foundCountries = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Country, SearchCriteria.CountrySearchCriteria>(countryManager.FindCountriesServer);
                // Built with CountrySearchCriteria.EasyCriteria.All.
                var newCache = new ClientCacheActive<ZalsaRen.InterAction.API.DotNet.Domain.Country, SearchCriteria.CountrySearchCriteria>(this.CurrentConnection, foundCountries, SearchCriteria.CountrySearchCriteria.EasyCriteria.All);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.Country, newCache);

                // Later calls to GetCountryCache return this registered object without touching
                // CurrentConnection.
                return (ClientCacheActive<Domain.Country, SearchCriteria.CountrySearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.Country];
            }
        }

        // returns the cache of State objects
        internal ClientCacheActive<Domain.State, SearchCriteria.StateSearchCriteria> GetStateCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.State))
            {
                // State entries are stored independently of countries; the two caches share no key
                // or object.
                return (ClientCacheActive<Domain.State, SearchCriteria.StateSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.State];
            }
            else
            {
                // The States manager supplies the finder.
                var stateManager = this.CurrentConnection.States;
                // FindStatesServer is wrapped as a ServerMethod bound to that manager.
                var foundStates = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.State, SearchCriteria.StateSearchCriteria>(stateManager.FindStatesServer);
                // Uses StateSearchCriteria.EasyCriteria.All, the same preset pattern as the
                // country cache.
                var newCache = new ClientCacheActive<ZalsaRen.InterAction.API.DotNet.Domain.State, SearchCriteria.StateSearchCriteria>(this.CurrentConnection, foundStates, SearchCriteria.StateSearchCriteria.EasyCriteria.All);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.State, newCache);

                // Returns whatever the registry holds under State after registration.
                return (ClientCacheActive<Domain.State, SearchCriteria.StateSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.State];
            }
        }

        // returns the cache of User objects
        internal ClientCachePerProcessUpdateOnFind<Domain.User, SearchCriteria.UserSearchCriteria> GetUserCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.User))
            {
                // The User cache is the only one here built as ClientCachePerProcessUpdateOnFind,
                // so this cast differs from every other getter's target.
                return (ClientCachePerProcessUpdateOnFind<Domain.User, SearchCriteria.UserSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.User];
            }
            else
            {
                // The Users manager is the finder's source.
                var userManager = this.CurrentConnection.Users;
                // The finder bound here is FindUsersForCache, not a method following the
                // Find...Server naming used by most other getters.
                var foundUsers = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.User, SearchCriteria.UserSearchCriteria>(userManager.FindUsersForCache);
                // Passes a default UserSearchCriteria with no properties set, rather than an
                // EasyCriteria preset.
                var newCache = new ClientCachePerProcessUpdateOnFind<Domain.User, SearchCriteria.UserSearchCriteria>(this.CurrentConnection, foundUsers, new SearchCriteria.UserSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.User, newCache);

                // Read back from the registry under User before being returned.
                return (ClientCachePerProcessUpdateOnFind<Domain.User, SearchCriteria.UserSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.User];
            }
        }
        // returns the cache of ActivityType objects
        internal ClientCacheBasic<Domain.Activities.ActivityType, SearchCriteria.ActivityTypeSearchCriteria> GetActivityTypeCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.ActivityType))
            {
                // Activity types use ClientCacheBasic with a default criteria, the same shape as
                // the activity type group, application default, task and milestone caches.
                return (ClientCacheBasic<Domain.Activities.ActivityType, SearchCriteria.ActivityTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ActivityType];
            }
            else
            {
                // The Activities manager supplies this finder and also the one in
                // GetActivityTypeGroupCache.
                var activityManager = this.CurrentConnection.Activities;
                // GetActivityTypesFromServer is bound as the finder; it is referenced here, not
                // called.
                var foundActivityTypes = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Activities.ActivityType, SearchCriteria.ActivityTypeSearchCriteria>(activityManager.GetActivityTypesFromServer);
                // A new ActivityTypeSearchCriteria with defaults is the only criteria given.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Activities.ActivityType, SearchCriteria.ActivityTypeSearchCriteria>(this.CurrentConnection, foundActivityTypes, new SearchCriteria.ActivityTypeSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.ActivityType, newCache);

                // Returns the registered ActivityType cache.
                return (ClientCacheBasic<Domain.Activities.ActivityType, SearchCriteria.ActivityTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ActivityType];
            }
        }

        // returns the cache of ActivityTypeGroup objects
        internal ClientCacheBasic<Domain.Activities.ActivityTypeGroup, SearchCriteria.ActivityTypeGroupSearchCriteria> GetActivityTypeGroupCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.ActivityTypeGroup))
            {
                // Activity type groups sit under their own key, separate from activity types,
                // though both come from the Activities manager.
                return (ClientCacheBasic<Domain.Activities.ActivityTypeGroup, SearchCriteria.ActivityTypeGroupSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ActivityTypeGroup];
            }
            else
            {
                // Activities is read again on this miss path, so this cache uses the connection
                // current at its own first call.
                var activityManager = this.CurrentConnection.Activities;
                // GetActivityTypeGroupsFromServer is wrapped as the finder.
                var foundActivityTypeGroups = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Activities.ActivityTypeGroup, SearchCriteria.ActivityTypeGroupSearchCriteria>(activityManager.GetActivityTypeGroupsFromServer);
                // Default ActivityTypeGroupSearchCriteria, no properties set.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Activities.ActivityTypeGroup, SearchCriteria.ActivityTypeGroupSearchCriteria>(this.CurrentConnection, foundActivityTypeGroups, new SearchCriteria.ActivityTypeGroupSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.ActivityTypeGroup, newCache);

                // Read back under ActivityTypeGroup after registration.
                return (ClientCacheBasic<Domain.Activities.ActivityTypeGroup, SearchCriteria.ActivityTypeGroupSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ActivityTypeGroup];
            }
        }

        // returns the cache of MatterFieldDefinition objects
        internal ClientCacheProjectFieldDefinition<Domain.Projects.MatterFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria> GetMatterFieldDefinitionCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.MatterFieldDefinition))
            {
                // Matter field definitions share ClientCacheProjectFieldDefinition and
                // ProjectFieldDefinitionSearchCriteria with the opportunity, engagement and
                // account plan caches; only the domain type, finder and module id differ.
                return (ClientCacheProjectFieldDefinition<Domain.Projects.MatterFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MatterFieldDefinition];
            }
            else
            {
                // The Matters manager provides the field definition finder.
                var matterManager = this.CurrentConnection.Matters;
                // A lambda forwarding srchCriteria to FindMatterFieldDefinitionsServer is used
                // instead of a method group; it captures the local matterManager, so the manager
                // read on the previous line stays bound for as long as the ServerMethod is
                // reachable.
                var foundMatterFieldDefinitions = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Projects.MatterFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>((SearchCriteria.ProjectFieldDefinitionSearchCriteria srchCriteria) => { return matterManager.FindMatterFieldDefinitionsServer(srchCriteria); });
                // Besides the default criteria, the cache receives ProjectModuleId.Matters, which
                // ties this cache to the matters module.
                var newCache = new ClientCacheProjectFieldDefinition<Domain.Projects.MatterFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>(this.CurrentConnection, foundMatterFieldDefinitions, new SearchCriteria.ProjectFieldDefinitionSearchCriteria(), InterActionConstants.ProjectModuleId.Matters);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.MatterFieldDefinition, newCache);

                // Returns the registered matter field definition cache.
                return (ClientCacheProjectFieldDefinition<Domain.Projects.MatterFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MatterFieldDefinition];
            }
        }
        // returns the cache of OpportunityFieldDefinition objects
        internal ClientCacheProjectFieldDefinition<Domain.Projects.OpportunityFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria> GetOpportunityFieldDefinitionCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.OpportunityFieldDefinition))
            {
                // Opportunity field definitions are cached under their own key with the same cache
                // class as matters.
                return (ClientCacheProjectFieldDefinition<Domain.Projects.OpportunityFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.OpportunityFieldDefinition];
            }
            else
            {
                // The Opportunities manager is captured by the lambda on the next line.
                var oppManager = this.CurrentConnection.Opportunities;
                // The lambda forwards the criteria unchanged to
                // FindOpportunityFieldDefinitionsServer and is not invoked here.
                var foundOpportunityFieldDefinitions = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Projects.OpportunityFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>((SearchCriteria.ProjectFieldDefinitionSearchCriteria srchCriteria) => { return oppManager.FindOpportunityFieldDefinitionsServer(srchCriteria); });
                // The module id passed is ProjectModuleId.Opportunities; the criteria is a default
                // ProjectFieldDefinitionSearchCriteria.
                var newCache = new ClientCacheProjectFieldDefinition<Domain.Projects.OpportunityFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>(this.CurrentConnection, foundOpportunityFieldDefinitions, new SearchCriteria.ProjectFieldDefinitionSearchCriteria(), InterActionConstants.ProjectModuleId.Opportunities);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.OpportunityFieldDefinition, newCache);

                // Read back from the registry under OpportunityFieldDefinition.
                return (ClientCacheProjectFieldDefinition<Domain.Projects.OpportunityFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.OpportunityFieldDefinition];
            }
        }
        // returns the cache of EngagementFieldDefinition objects
        internal ClientCacheProjectFieldDefinition<Domain.Projects.EngagementFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria> GetEngagementsFieldDefinitionCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.EngagementFieldDefinition))
            {
                // Engagement field definitions live under EngagementFieldDefinition; callers reach
                // them through GetEngagementsFieldDefinitionCache as named.
                return (ClientCacheProjectFieldDefinition<Domain.Projects.EngagementFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.EngagementFieldDefinition];
            }
            else
            {
                // The Engagements manager is captured for the finder.
                var engagementManager = this.CurrentConnection.Engagements;
                // The lambda forwards srchCriteria to FindEngagementFieldDefinitionsServer;
                // creating it makes no server call.
                var foundEngagementFieldDefinitions = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Projects.EngagementFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>((SearchCriteria.ProjectFieldDefinitionSearchCriteria srchCriteria) => { return engagementManager.FindEngagementFieldDefinitionsServer(srchCriteria); });
                // Paired with ProjectModuleId.Engagements and default criteria.
                var newCache = new ClientCacheProjectFieldDefinition<Domain.Projects.EngagementFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>(this.CurrentConnection, foundEngagementFieldDefinitions, new SearchCriteria.ProjectFieldDefinitionSearchCriteria(), InterActionConstants.ProjectModuleId.Engagements);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.EngagementFieldDefinition, newCache);

                // Returns the registered engagement field definition cache.
                return (ClientCacheProjectFieldDefinition<Domain.Projects.EngagementFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.EngagementFieldDefinition];
            }
        }
        // returns the cache of AccountPlanFieldDefinition objects
        internal ClientCacheProjectFieldDefinition<Domain.Projects.AccountPlanFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria> GetAccountPlanFieldDefinitionCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.AccountPlanFieldDefinition))
            {
                // Account plan field definitions use the same cache class as the other project
                // field definitions under their own key.
                return (ClientCacheProjectFieldDefinition<Domain.Projects.AccountPlanFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.AccountPlanFieldDefinition];
            }
            else
            {
                // The AccountPlans manager is captured by the lambda on the next line.
                var accountPlanManager = this.CurrentConnection.AccountPlans;
                // The lambda forwards the criteria to FindAccountPlanFieldDefinitionsServer
                // unchanged.
                var foundAccountPlanFieldDefinitions = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Projects.AccountPlanFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>((SearchCriteria.ProjectFieldDefinitionSearchCriteria srchCriteria) => { return accountPlanManager.FindAccountPlanFieldDefinitionsServer(srchCriteria); });
                // The module id here is ProjectModuleId.StrategicAccountManagement, not an id
                // named after account plans; this getter is where the AccountPlans manager and
                // that id are paired.
                var newCache = new ClientCacheProjectFieldDefinition<Domain.Projects.AccountPlanFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>(this.CurrentConnection, foundAccountPlanFieldDefinitions, new SearchCriteria.ProjectFieldDefinitionSearchCriteria(), InterActionConstants.ProjectModuleId.StrategicAccountManagement);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.AccountPlanFieldDefinition, newCache);

                // Read back under AccountPlanFieldDefinition before returning.
                return (ClientCacheProjectFieldDefinition<Domain.Projects.AccountPlanFieldDefinition, SearchCriteria.ProjectFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.AccountPlanFieldDefinition];
            }
        }

        // returns the cache of RelationshipType objects
        internal ClientCacheActive<Domain.Relationships.RelationshipType, SearchCriteria.RelationshipTypeSearchCriteria> GetRelationshipTypeCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.RelationshipType))
            {
                // Relationship types are cast back to ClientCacheActive with RelationshipType and
                // its criteria on a hit.
                return (ClientCacheActive<Domain.Relationships.RelationshipType, SearchCriteria.RelationshipTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.RelationshipType];
            }
            else
            {
                // The Relationships manager supplies this finder and the one for strength range
                // sets.
                var relationshipManager = this.CurrentConnection.Relationships;
                // FindRelationshipTypesServer is bound as the finder.
                var foundRelationshipTypes = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Relationships.RelationshipType, SearchCriteria.RelationshipTypeSearchCriteria>(relationshipManager.FindRelationshipTypesServer);
                // Built with RelationshipTypeSearchCriteria.EasyCriteria.All.
                var newCache = new ClientCacheActive<ZalsaRen.InterAction.API.DotNet.Domain.Relationships.RelationshipType, SearchCriteria.RelationshipTypeSearchCriteria>(this.CurrentConnection, foundRelationshipTypes, SearchCriteria.RelationshipTypeSearchCriteria.EasyCriteria.All);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.RelationshipType, newCache);

                // Returns the registered relationship type cache.
                return (ClientCacheActive<Domain.Relationships.RelationshipType, SearchCriteria.RelationshipTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.RelationshipType];
            }
        }

        // returns the cache of RelationshipStrengthRangeSet objects
        internal ClientCacheActive<Domain.Relationships.RelationshipStrengthRangeSet, SearchCriteria.RelationshipStrengthRangeSetSearchCriteria> GetRelationshipStrengthRangeSetsCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.RelationshipStrengthRangeSets))
            {
                // The key member is RelationshipStrengthRangeSets, plural, while the domain type
                // is singular; lookup, registration and both casts use that same plural key.
                return (ClientCacheActive<Domain.Relationships.RelationshipStrengthRangeSet, SearchCriteria.RelationshipStrengthRangeSetSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.RelationshipStrengthRangeSets];
            }
            else
            {
                // Relationships is read again here, independent of GetRelationshipTypeCache.
                var relationshipManager = this.CurrentConnection.Relationships;
                // FindRelationshipStrengthRangeSetsServer is wrapped, not called.
                var foundRelationshipStrengthRangeSets = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Relationships.RelationshipStrengthRangeSet, SearchCriteria.RelationshipStrengthRangeSetSearchCriteria>(relationshipManager.FindRelationshipStrengthRangeSetsServer);
                // Uses RelationshipStrengthRangeSetSearchCriteria.EasyCriteria.All.
                var newCache = new ClientCacheActive<Domain.Relationships.RelationshipStrengthRangeSet, SearchCriteria.RelationshipStrengthRangeSetSearchCriteria>(this.CurrentConnection, foundRelationshipStrengthRangeSets, SearchCriteria.RelationshipStrengthRangeSetSearchCriteria.EasyCriteria.All);

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.RelationshipStrengthRangeSets, newCache);

                // Read back under RelationshipStrengthRangeSets.
                return (ClientCacheActive<Domain.Relationships.RelationshipStrengthRangeSet, SearchCriteria.RelationshipStrengthRangeSetSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.RelationshipStrengthRangeSets];
            }
        }

        // returns the cache of ApplicationDefaults objects
        internal ClientCacheBasic<Domain.ApplicationDefault, SearchCriteria.ApplicationDefaultSearchCriteria> GetApplicationDefaultsCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.ApplicationDefaults))
            {
                // The key is ApplicationDefaults, plural, for a cache of ApplicationDefault
                // objects.
                return (ClientCacheBasic<Domain.ApplicationDefault, SearchCriteria.ApplicationDefaultSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ApplicationDefaults];
            }
            else
            {
                // The ApplicationDefaults manager on the connection supplies the finder.
                var appDefaultManager = this.CurrentConnection.ApplicationDefaults;
                // FindApplicationDefaultsServer is bound as a method group.
                var foundApplicationDefaults = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.ApplicationDefault, SearchCriteria.ApplicationDefaultSearchCriteria>(appDefaultManager.FindApplicationDefaultsServer);
                // Default ApplicationDefaultSearchCriteria with no properties set.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.ApplicationDefault, SearchCriteria.ApplicationDefaultSearchCriteria>(this.CurrentConnection, foundApplicationDefaults, new SearchCriteria.ApplicationDefaultSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.ApplicationDefaults, newCache);

                // Returns the registered application defaults cache.
                return (ClientCacheBasic<Domain.ApplicationDefault, SearchCriteria.ApplicationDefaultSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ApplicationDefaults];
            }
        }

        // returns the cache of TaskType objects
        internal ClientCacheBasic<Domain.Tasks.TaskType, SearchCriteria.TaskTypeSearchCriteria> GetTaskTypesCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.TaskTypes))
            {
                // Task types are stored under the plural TaskTypes key; the four task getters each
                // use a separate key and cache.
                return (ClientCacheBasic<Domain.Tasks.TaskType, SearchCriteria.TaskTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.TaskTypes];
            }
            else
            {
                // The Tasks manager is shared as a source by the task type, status, priority and
                // group getters, each reading it on its own miss.
                var taskManager = this.CurrentConnection.Tasks;
                // GetTaskTypeDomainObjects is the finder here, following the Get...DomainObjects
                // naming used by the task and milestone managers.
                var foundTaskTypes = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Tasks.TaskType, SearchCriteria.TaskTypeSearchCriteria>(taskManager.GetTaskTypeDomainObjects);
                // Default TaskTypeSearchCriteria, so the cache gets no filter from the factory.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Tasks.TaskType, SearchCriteria.TaskTypeSearchCriteria>(this.CurrentConnection, foundTaskTypes, new SearchCriteria.TaskTypeSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.TaskTypes, newCache);

                // Read back under TaskTypes after registration.
                return (ClientCacheBasic<Domain.Tasks.TaskType, SearchCriteria.TaskTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.TaskTypes];
            }
        }

        // returns the cache of TaskStatus objects
        internal ClientCacheBasic<Domain.Tasks.TaskStatus, SearchCriteria.TaskStatusSearchCriteria> GetTaskStatusCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.TaskStatus))
            {
                // Task status entries are cast back to ClientCacheBasic with TaskStatus and its
                // criteria.
                return (ClientCacheBasic<Domain.Tasks.TaskStatus, SearchCriteria.TaskStatusSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.TaskStatus];
            }
            else
            {
                // The Tasks manager is read again for this cache.
                var taskManager = this.CurrentConnection.Tasks;
                // GetTaskStatusDomainObjects is referenced as the finder.
                var foundTaskStatus = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Tasks.TaskStatus, SearchCriteria.TaskStatusSearchCriteria>(taskManager.GetTaskStatusDomainObjects);
                // Default TaskStatusSearchCriteria.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Tasks.TaskStatus, SearchCriteria.TaskStatusSearchCriteria>(this.CurrentConnection, foundTaskStatus, new SearchCriteria.TaskStatusSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.TaskStatus, newCache);

                // Returns the registered task status cache.
                return (ClientCacheBasic<Domain.Tasks.TaskStatus, SearchCriteria.TaskStatusSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.TaskStatus];
            }
        }

        // returns the cache of TaskPriority objects
        internal ClientCacheBasic<Domain.Tasks.TaskPriority, SearchCriteria.TaskPrioritySearchCriteria> GetTaskPriorityCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.TaskPriority))
            {
                // Task priorities are cached under TaskPriority.
                return (ClientCacheBasic<Domain.Tasks.TaskPriority, SearchCriteria.TaskPrioritySearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.TaskPriority];
            }
            else
            {
                // Tasks supplies the finder on the miss path.
                var taskManager = this.CurrentConnection.Tasks;
                // GetTaskPriorityDomainObjects is bound, not invoked.
                var foundTaskPriority = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Tasks.TaskPriority, SearchCriteria.TaskPrioritySearchCriteria>(taskManager.GetTaskPriorityDomainObjects);
                // Default TaskPrioritySearchCriteria.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Tasks.TaskPriority, SearchCriteria.TaskPrioritySearchCriteria>(this.CurrentConnection, foundTaskPriority, new SearchCriteria.TaskPrioritySearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.TaskPriority, newCache);

                // Read back under TaskPriority.
                return (ClientCacheBasic<Domain.Tasks.TaskPriority, SearchCriteria.TaskPrioritySearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.TaskPriority];
            }
        }

        // returns the cache of TaskGroup objects
        internal ClientCacheBasic<Domain.Tasks.TaskGroup, SearchCriteria.TaskGroupSearchCriteria> GetTaskGroupCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.TaskGroup))
            {
                // Task groups are cached under TaskGroup as ClientCacheBasic.
                return (ClientCacheBasic<Domain.Tasks.TaskGroup, SearchCriteria.TaskGroupSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.TaskGroup];
            }
            else
            {
                // Tasks is read again for this cache.
                var taskManager = this.CurrentConnection.Tasks;
                // GetTaskGroupDomainObjects is bound as the finder.
                var foundTaskGroup = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Tasks.TaskGroup, SearchCriteria.TaskGroupSearchCriteria>(taskManager.GetTaskGroupDomainObjects);
                // Default TaskGroupSearchCriteria.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Tasks.TaskGroup, SearchCriteria.TaskGroupSearchCriteria>(this.CurrentConnection, foundTaskGroup, new SearchCriteria.TaskGroupSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.TaskGroup, newCache);

                // Returns the registered task group cache.
                return (ClientCacheBasic<Domain.Tasks.TaskGroup, SearchCriteria.TaskGroupSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.TaskGroup];
            }
        }

        // returns the cache of MilestoneType objects
        internal ClientCacheBasic<Domain.Milestones.MilestoneType, SearchCriteria.MilestoneTypeSearchCriteria> GetMilestoneTypeCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.MilestoneType))
            {
                // Milestone types open the four milestone getters, each with its own key and
                // ClientCacheBasic instance.
                return (ClientCacheBasic<Domain.Milestones.MilestoneType, SearchCriteria.MilestoneTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MilestoneType];
            }
            else
            {
                // The Milestones manager is read from the connection on this miss.
                var milestoneManager = this.CurrentConnection.Milestones;
                // GetMilestoneTypeDomainObjects is referenced as the finder.
                var foundMilestoneType = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Milestones.MilestoneType, SearchCriteria.MilestoneTypeSearchCriteria>(milestoneManager.GetMilestoneTypeDomainObjects);
                // Default MilestoneTypeSearchCriteria.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Milestones.MilestoneType, SearchCriteria.MilestoneTypeSearchCriteria>(this.CurrentConnection, foundMilestoneType, new SearchCriteria.MilestoneTypeSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.MilestoneType, newCache);

                // Read back under MilestoneType.
                return (ClientCacheBasic<Domain.Milestones.MilestoneType, SearchCriteria.MilestoneTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MilestoneType];
            }
        }

        // returns the cache of MilestoneSubType objects
        internal ClientCacheBasic<Domain.Milestones.MilestoneSubType, SearchCriteria.MilestoneSubTypeSearchCriteria> GetMilestoneSubTypeCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.MilestoneSubType))
            {
                // Milestone subtypes are cached separately from milestone types under
                // MilestoneSubType.
                return (ClientCacheBasic<Domain.Milestones.MilestoneSubType, SearchCriteria.MilestoneSubTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MilestoneSubType];
            }
            else
            {
                // Milestones is read again for this cache.
                var milestoneManager = this.CurrentConnection.Milestones;
                // GetMilestoneSubTypeDomainObjects is bound, not called.
                var foundMilestoneSubType = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Milestones.MilestoneSubType, SearchCriteria.MilestoneSubTypeSearchCriteria>(milestoneManager.GetMilestoneSubTypeDomainObjects);
                // Default MilestoneSubTypeSearchCriteria.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Milestones.MilestoneSubType, SearchCriteria.MilestoneSubTypeSearchCriteria>(this.CurrentConnection, foundMilestoneSubType, new SearchCriteria.MilestoneSubTypeSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.MilestoneSubType, newCache);

                // Returns the registered milestone subtype cache.
                return (ClientCacheBasic<Domain.Milestones.MilestoneSubType, SearchCriteria.MilestoneSubTypeSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MilestoneSubType];
            }
        }

        // returns the cache of MilestoneStatus objects
        internal ClientCacheBasic<Domain.Milestones.MilestoneStatus, SearchCriteria.MilestoneStatusSearchCriteria> GetMilestoneStatusCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.MilestoneStatus))
            {
                // Milestone statuses are cached under MilestoneStatus.
                return (ClientCacheBasic<Domain.Milestones.MilestoneStatus, SearchCriteria.MilestoneStatusSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MilestoneStatus];
            }
            else
            {
                // The Milestones manager supplies the finder.
                var milestoneManager = this.CurrentConnection.Milestones;
                // GetMilestoneStatusDomainObjects is wrapped as a ServerMethod.
                var foundMilestoneStatus = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Milestones.MilestoneStatus, SearchCriteria.MilestoneStatusSearchCriteria>(milestoneManager.GetMilestoneStatusDomainObjects);
                // Default MilestoneStatusSearchCriteria.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Milestones.MilestoneStatus, SearchCriteria.MilestoneStatusSearchCriteria>(this.CurrentConnection, foundMilestoneStatus, new SearchCriteria.MilestoneStatusSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.MilestoneStatus, newCache);

                // Read back under MilestoneStatus.
                return (ClientCacheBasic<Domain.Milestones.MilestoneStatus, SearchCriteria.MilestoneStatusSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MilestoneStatus];
            }
        }

        // returns the cache of MilestonePriority objects
        internal ClientCacheBasic<Domain.Milestones.MilestonePriority, SearchCriteria.MilestonePrioritySearchCriteria> GetMilestonePriorityCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.MilestonePriority))
            {
                // Milestone priorities are cached under MilestonePriority.
                return (ClientCacheBasic<Domain.Milestones.MilestonePriority, SearchCriteria.MilestonePrioritySearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MilestonePriority];
            }
            else
            {
                // Milestones is read again on this miss.
                var milestoneManager = this.CurrentConnection.Milestones;
                // GetMilestonePriorityDomainObjects is bound as the finder.
                var foundMilestonePriority = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Milestones.MilestonePriority, SearchCriteria.MilestonePrioritySearchCriteria>(milestoneManager.GetMilestonePriorityDomainObjects);
                // Default MilestonePrioritySearchCriteria.
                var newCache = new ClientCacheBasic<ZalsaRen.InterAction.API.DotNet.Domain.Milestones.MilestonePriority, SearchCriteria.MilestonePrioritySearchCriteria>(this.CurrentConnection, foundMilestonePriority, new SearchCriteria.MilestonePrioritySearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.MilestonePriority, newCache);

                // Returns the registered milestone priority cache.
                return (ClientCacheBasic<Domain.Milestones.MilestonePriority, SearchCriteria.MilestonePrioritySearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.MilestonePriority];
            }
        }

        // returns the cache of AdditionalFieldDefinition objects
        internal ClientCacheAdditionalFieldDefinition<Domain.AdditionalFields.AdditionalFieldDefinition, SearchCriteria.AdditionalFieldDefinitionSearchCriteria> GetAdditionalFieldDefinitionCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.AdditionalFieldDefinition))
            {
                // Additional field definitions use their own cache class,
                // ClientCacheAdditionalFieldDefinition.
                return (ClientCacheAdditionalFieldDefinition<Domain.AdditionalFields.AdditionalFieldDefinition, SearchCriteria.AdditionalFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.AdditionalFieldDefinition];
            }
            else
            {
                // The AdditionalFields manager supplies the finder.
                var addFldManager = this.CurrentConnection.AdditionalFields;
                // FindAdditionalFieldDefinitionsServer is referenced as a method group.
                var foundAdditionalFieldDefinition = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields.AdditionalFieldDefinition, SearchCriteria.AdditionalFieldDefinitionSearchCriteria>(addFldManager.FindAdditionalFieldDefinitionsServer);
                // The criteria sets four flags explicitly: IncludeFolderSpecific false, and
                // IncludeGlobal, IncludeInactive and IncludeAllUserCustomFields true. The shared
                // cache is therefore built without folder-specific definitions in its criteria.
                var newCache = new ClientCacheAdditionalFieldDefinition<ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields.AdditionalFieldDefinition, SearchCriteria.AdditionalFieldDefinitionSearchCriteria>(this.CurrentConnection, foundAdditionalFieldDefinition, new SearchCriteria.AdditionalFieldDefinitionSearchCriteria() { IncludeFolderSpecific = false, IncludeGlobal = true, IncludeInactive = true, IncludeAllUserCustomFields = true });

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.AdditionalFieldDefinition, newCache);

                // Read back under AdditionalFieldDefinition.
                return (ClientCacheAdditionalFieldDefinition<Domain.AdditionalFields.AdditionalFieldDefinition, SearchCriteria.AdditionalFieldDefinitionSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.AdditionalFieldDefinition];
            }
        }

        // returns the cache of LogConfiguration objects
        internal ClientCacheLogConfig GetLogConfigurationCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.LogConfiguration))
            {
                // ClientCacheLogConfig is non-generic, so the cast needs no type arguments; its
                // domain and criteria types are fixed by the class rather than by this call.
                return (ClientCacheLogConfig)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.LogConfiguration];
            }
            else
            {
                // The connection's Logger supplies the log configuration finder.
                var logMgr = this.CurrentConnection.Logger;
                // FindLogConfigurationsServer is wrapped as a ServerMethod over LogConfiguration
                // and LogConfigurationSearchCriteria.
                var foundConfigurations = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.LogConfiguration, SearchCriteria.LogConfigurationSearchCriteria>(logMgr.FindLogConfigurationsServer);
                // Default LogConfigurationSearchCriteria.
                var newCache = new ClientCacheLogConfig(this.CurrentConnection, foundConfigurations, new SearchCriteria.LogConfigurationSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.LogConfiguration, newCache);

                // Returns the registered log configuration cache.
                return (ClientCacheLogConfig)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.LogConfiguration];
            }
        }

        // returns the cache of ProjectNomenclatureRoleType
        internal ClientCacheProjectNomenclatureRoleType<Domain.ProjectNomenclatureRoleType, SearchCriteria.ProjectNomenclatureSearchCriteria> GetProjectNomenclatureRoleTypeCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.ProjectNomenclatureRoleType))
            {
                // The three nomenclature caches share ProjectNomenclatureSearchCriteria as their
                // criteria type but are stored under separate keys.
                return (ClientCacheProjectNomenclatureRoleType<Domain.ProjectNomenclatureRoleType, SearchCriteria.ProjectNomenclatureSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ProjectNomenclatureRoleType];
            }
            else
            {
                // The Nomenclature manager supplies all three nomenclature finders, each fetched
                // on its own miss.
                var nomencManager = this.CurrentConnection.Nomenclature;
                // FindProjectNomenclatureServerRoleType is bound as the finder for role types.
                var foundProjectNomenclatureRoleType = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.ProjectNomenclatureRoleType, SearchCriteria.ProjectNomenclatureSearchCriteria>(nomencManager.FindProjectNomenclatureServerRoleType);
                // The criteria sets NomenclatureType to Role; this value and the finder are what
                // separate this cache from the constants and module caches.
                var newCache = new ClientCacheProjectNomenclatureRoleType<Domain.ProjectNomenclatureRoleType, SearchCriteria.ProjectNomenclatureSearchCriteria>(this.CurrentConnection, foundProjectNomenclatureRoleType, new SearchCriteria.ProjectNomenclatureSearchCriteria() { NomenclatureType = Common.Enumeration.NomenclatureType.Role });

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.ProjectNomenclatureRoleType, newCache);

                // Read back under ProjectNomenclatureRoleType.
                return (ClientCacheProjectNomenclatureRoleType<Domain.ProjectNomenclatureRoleType, SearchCriteria.ProjectNomenclatureSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ProjectNomenclatureRoleType];
            }
        }

        // returns the cache of ProjectNomenclatureConstants
        internal ClientCacheProjectNomenclatureConstants<Domain.ProjectNomenclatureConstants, SearchCriteria.ProjectNomenclatureSearchCriteria> GetProjectNomenclatureConstantsCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.ProjectNomenclatureConstants))
            {
                // Nomenclature constants are cached under ProjectNomenclatureConstants.
                return (ClientCacheProjectNomenclatureConstants<Domain.ProjectNomenclatureConstants, SearchCriteria.ProjectNomenclatureSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ProjectNomenclatureConstants];
            }
            else
            {
                // Nomenclature is read again for this cache.
                var nomencManager = this.CurrentConnection.Nomenclature;
                // FindProjectNomenclatureServerConstants is the finder.
                var foundProjectNomenclatureConstants = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.ProjectNomenclatureConstants, SearchCriteria.ProjectNomenclatureSearchCriteria>(nomencManager.FindProjectNomenclatureServerConstants);
                // The criteria sets NomenclatureType to Constants.
                var newCache = new ClientCacheProjectNomenclatureConstants<Domain.ProjectNomenclatureConstants, SearchCriteria.ProjectNomenclatureSearchCriteria>(this.CurrentConnection, foundProjectNomenclatureConstants, new SearchCriteria.ProjectNomenclatureSearchCriteria() { NomenclatureType = Common.Enumeration.NomenclatureType.Constants });

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.ProjectNomenclatureConstants, newCache);

                // Returns the registered nomenclature constants cache.
                return (ClientCacheProjectNomenclatureConstants<Domain.ProjectNomenclatureConstants, SearchCriteria.ProjectNomenclatureSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ProjectNomenclatureConstants];
            }
        }

        // returns the cache of ProjectNomenclatureModule
        internal ClientCacheProjectNomenclatureModule<Domain.ProjectNomenclatureModule, SearchCriteria.ProjectNomenclatureSearchCriteria> GetProjectNomenclatureModuleCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.ProjectNomenclatureModule))
            {
                // Nomenclature modules are cached under ProjectNomenclatureModule.
                return (ClientCacheProjectNomenclatureModule<Domain.ProjectNomenclatureModule, SearchCriteria.ProjectNomenclatureSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ProjectNomenclatureModule];
            }
            else
            {
                // Nomenclature supplies this finder on the miss path.
                var nomencManager = this.CurrentConnection.Nomenclature;
                // FindProjectNomenclatureServerModule is bound, not called.
                var foundProjectNomenclatureModule = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.ProjectNomenclatureModule, SearchCriteria.ProjectNomenclatureSearchCriteria>(nomencManager.FindProjectNomenclatureServerModule);
                // The criteria sets NomenclatureType to Module.
                var newCache = new ClientCacheProjectNomenclatureModule<Domain.ProjectNomenclatureModule, SearchCriteria.ProjectNomenclatureSearchCriteria>(this.CurrentConnection, foundProjectNomenclatureModule, new SearchCriteria.ProjectNomenclatureSearchCriteria() { NomenclatureType = Common.Enumeration.NomenclatureType.Module });

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.ProjectNomenclatureModule, newCache);

                // Read back under ProjectNomenclatureModule.
                return (ClientCacheProjectNomenclatureModule<Domain.ProjectNomenclatureModule, SearchCriteria.ProjectNomenclatureSearchCriteria>)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ProjectNomenclatureModule];
            }
        }

        // returns the cache of ProjectConstants
        internal ClientCacheProjectConstants GetProjectContantsCache()
        {
            // check if already in dictionary
            if (CacheRegistry.CacheCollection.ContainsKey(CacheManager.ClientCacheType.ProjectConstants))
            {
                // ClientCacheProjectConstants is non-generic; callers reach it through
                // GetProjectContantsCache as spelled.
                return (ClientCacheProjectConstants)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ProjectConstants];
            }
            else
            {
                // The Projects manager supplies the finder.
                var projectManager = this.CurrentConnection.Projects;
                // FindProjectConstantsServer is wrapped over ProjectConstant and
                // ProjectConstantSearchCriteria.
                var foundProjectConstants = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Projects.ProjectConstant, SearchCriteria.ProjectConstantSearchCriteria>(projectManager.FindProjectConstantsServer);
                // Default ProjectConstantSearchCriteria.
                var newCache = new ClientCacheProjectConstants(this.CurrentConnection, foundProjectConstants, new SearchCriteria.ProjectConstantSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(CacheManager.ClientCacheType.ProjectConstants, newCache);

                // Returns the registered project constants cache.
                return (ClientCacheProjectConstants)CacheRegistry.CacheCollection[CacheManager.ClientCacheType.ProjectConstants];
            }
        }

        // returns the cache of CacheManager.ClientCacheType.Group objects
        internal ClientCacheGroup GetGroupCache()
        {
            // check if already in dictionary
            const CacheManager.ClientCacheType clientCacheCategory = CacheManager.ClientCacheType.Group;
            // The key is held in the constant clientCacheCategory, so the lookup, the cast and the
            // registration below all use one value.
            if (CacheRegistry.CacheCollection.ContainsKey(clientCacheCategory))
            {
                // Casts to the non-generic ClientCacheGroup.
                return (ClientCacheGroup)CacheRegistry.CacheCollection[clientCacheCategory];
            }
            else
            {
                // The Groups manager supplies the finder.
                var groupManager = this.CurrentConnection.Groups;
                // FindGroupsServer is bound as a method group.
                var foundGroups = new ServerMethod<ZalsaRen.InterAction.API.DotNet.Domain.Group, SearchCriteria.GroupSearchCriteria>(groupManager.FindGroupsServer);
                // Default GroupSearchCriteria.
                var newCache = new ClientCacheGroup(this.CurrentConnection, foundGroups, new SearchCriteria.GroupSearchCriteria());

                // add to dictionary
                CacheRegistry.RegisterCache(clientCacheCategory, newCache);

                // Unlike the other getters, this returns the instance just built rather than
                // reading the registry back, so the caller gets newCache even if the registry
                // holds a different object under Group.
                return newCache;
            }
        }
        #endregion
    }
}
