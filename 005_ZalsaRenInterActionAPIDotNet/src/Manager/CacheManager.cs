/*
 * Lets callers of a connection ask for one client cache, named by a ClientCacheType, to be
 * reloaded. PopulateCache maps the type to a cache obtained from CacheFactory and calls
 * RefreshCache on it. RefreshCache first looks in CacheRegistry.CacheCollection for a cache
 * already stored under that type and refreshes it, and otherwise falls back to PopulateCache.
 * CacheManager holds no state of its own beyond what BaseManager keeps.
 */
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using DC = ZalsaRen.InterAction.API.DotNet.Manager;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    public class CacheManager : BaseManager
    {
        #region Constructor

        /// <summary>
        /// The constructor is internal, so only this assembly creates the manager, and each one is
        /// bound to the connection passed to BaseManager.
        /// </summary>
        internal CacheManager(Connection connection) : base(connection) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each type with a case is fetched from CacheFactory and refreshed straight away; the
        /// switch does nothing except choose the cache.
        /// </summary>
        public void PopulateCache(ClientCacheType clientCache)
        {
            IClientCache cache = null;
            switch (clientCache)
            {
                case ClientCacheType.FolderType:
                    cache = CacheFactory.GetFolderTypeCache();
                    break;
                case ClientCacheType.FolderClass:
                    cache = CacheFactory.GetFolderClassCache();
                    break;
                case ClientCacheType.PhoneType:
                    cache = CacheFactory.GetPhoneTypeCache();
                    break;
                case ClientCacheType.ElectronicAddressType:
                    cache = CacheFactory.GetElectronicAddressTypeCache();
                    break;
                case ClientCacheType.LocationType:
                    cache = CacheFactory.GetLocationTypeCache();
                    break;
                case ClientCacheType.ActivityType:
                    cache = CacheFactory.GetActivityTypeCache();
                    break;
                case ClientCacheType.ActivityTypeGroup:
                    cache = CacheFactory.GetActivityTypeGroupCache();
                    break;
                case ClientCacheType.Country:
                    cache = CacheFactory.GetCountryCache();
                    break;
                case ClientCacheType.State:
                    cache = CacheFactory.GetStateCache();
                    break;
                case ClientCacheType.RelationshipType:
                    cache = CacheFactory.GetRelationshipTypeCache();
                    break;
                case ClientCacheType.RelationshipStrengthRangeSets:
                    cache = CacheFactory.GetRelationshipStrengthRangeSetsCache();
                    break;
                case ClientCacheType.ApplicationDefaults:
                    cache = CacheFactory.GetApplicationDefaultsCache();
                    break;
                case ClientCacheType.AdditionalFieldDefinition:
                    cache = CacheFactory.GetAdditionalFieldDefinitionCache();
                    break;
                case ClientCacheType.User:
                    cache = CacheFactory.GetUserCache();
                    break;
                case ClientCacheType.MatterFieldDefinition:
                    cache = CacheFactory.GetMatterFieldDefinitionCache();
                    break;
                case ClientCacheType.OpportunityFieldDefinition:
                    cache = CacheFactory.GetOpportunityFieldDefinitionCache();
                    break;
                case ClientCacheType.EngagementFieldDefinition:
                    cache = CacheFactory.GetEngagementsFieldDefinitionCache();
                    break;
				case ClientCacheType.AccountPlanFieldDefinition:
                    cache = CacheFactory.GetAccountPlanFieldDefinitionCache();
                    break;
                case ClientCacheType.TaskTypes:
                    cache = CacheFactory.GetTaskTypesCache();
                    break;
                case ClientCacheType.TaskStatus:
                    cache = CacheFactory.GetTaskStatusCache();
                    break;
                case ClientCacheType.TaskPriority:
                    cache = CacheFactory.GetTaskPriorityCache();
                    break;
                case ClientCacheType.TaskGroup:
                    cache = CacheFactory.GetTaskGroupCache();
                    break;
                case ClientCacheType.MilestoneType:
                    cache = CacheFactory.GetMilestoneTypeCache();
                    break;
                case ClientCacheType.MilestoneSubType:
                    cache = CacheFactory.GetMilestoneSubTypeCache();
                    break;
                case ClientCacheType.MilestoneStatus:
                    cache = CacheFactory.GetMilestoneStatusCache();
                    break;
                case ClientCacheType.MilestonePriority:
                    cache = CacheFactory.GetMilestonePriorityCache();
                    break;
                case ClientCacheType.LogConfiguration:
                    cache = CacheFactory.GetLogConfigurationCache();
                    break;
                case ClientCacheType.UnitOfMeasure:
                    cache = CacheFactory.GetUnitOfMeasureCache();
                    break;
                case ClientCacheType.ProjectNomenclatureRoleType:
                    cache = CacheFactory.GetProjectNomenclatureRoleTypeCache();
                    break;
                case ClientCacheType.ProjectNomenclatureConstants:
                    cache = CacheFactory.GetProjectNomenclatureConstantsCache();
                    break;
                case ClientCacheType.ProjectNomenclatureModule:
                    cache = CacheFactory.GetProjectNomenclatureModuleCache();
                    break;
                case ClientCacheType.ProjectConstants:
                    cache = CacheFactory.GetProjectContantsCache();
                    break;
                // Group, and any value without a case, leaves cache null, so the method returns
                // without refreshing anything.
                default:
                    break;
            }
            // The null check covers only the default path, since every case assigns a factory
            // result.
            if (cache != null)
            {
                cache.RefreshCache();
            }
        }

        public void RefreshCache(ClientCacheType clientCache)
        {
            // The registry lookup takes priority: a cache stored under this type is refreshed
            // directly, without going through CacheFactory.
            if (CacheRegistry.CacheCollection.ContainsKey(clientCache) == true)
            {
                CacheRegistry.CacheCollection[clientCache].RefreshCache();
            }
            else
            {
                // Types not in the registry go through the factory mapping. Group has no case in
                // that mapping, so in that case nothing is refreshed.
                PopulateCache(clientCache);
            }
        }
        #endregion

        /// <summary>
        /// Members take implicit values in declaration order, from FolderType = 0 to Group = 32.
        /// The same value is the key in CacheRegistry.CacheCollection and selects the case in
        /// PopulateCache, so a new member needs a matching case there before it can be populated.
        /// </summary>
        public enum ClientCacheType
        {
            FolderType,
            FolderClass,
            PhoneType,
            ElectronicAddressType,
            LocationType,
            ActivityType,
            ActivityTypeGroup,
            Country,
            State,
            RelationshipType,
            RelationshipStrengthRangeSets,
            ApplicationDefaults,
            AdditionalFieldDefinition,
            User,
            MatterFieldDefinition,
            OpportunityFieldDefinition,
            EngagementFieldDefinition,
            AccountPlanFieldDefinition,
            TaskTypes,
            TaskStatus,
            TaskPriority,
            TaskGroup,
            MilestoneType,
            MilestoneSubType,
            MilestoneStatus,
            MilestonePriority,
            LogConfiguration,
            UnitOfMeasure,
            ProjectNomenclatureRoleType,
            ProjectNomenclatureConstants,
            ProjectNomenclatureModule,
            ProjectConstants,
            /// <summary>
            /// Group has no case in PopulateCache, so it can be refreshed only through a cache
            /// already registered under it.
            /// </summary>
            Group
        }
    }
}
