/*
 * Filters cached log configurations by id, application, IP address and priority, on top of the
 * basic cache's id lookup.
 */
#region Namespaces

using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using System.Collections.Generic;

#endregion

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheLogConfig
        : ClientCacheBasic<LogConfiguration, LogConfigurationSearchCriteria>
    {
        #region Constructors

        internal ClientCacheLogConfig(Connection connection, ServerMethod<LogConfiguration, LogConfigurationSearchCriteria> method, LogConfigurationSearchCriteria criteria)
            : base(connection, method, criteria)
        {
        }

        protected override List<LogConfiguration> RetrieveDomainObjectsFromCache(List<LogConfiguration> allCachedObjects, IBasicCriteria criteria)
        {
            // The base result may be allCachedObjects itself, so it is copied; removing from it
            // directly would change the list the loops below enumerate and throw.
            List<LogConfiguration> matches = base.RetrieveDomainObjectsFromCache(allCachedObjects, criteria);
            List<LogConfiguration> allMatches = new List<LogConfiguration>();

            foreach (LogConfiguration config in matches)
            {
                allMatches.Add(config);
            }


            LogConfigurationSearchCriteria logCriteria = (LogConfigurationSearchCriteria)criteria;

            if (logCriteria.ApplicationId != null)
            {
                // Each filter scans the full cache and removes only items still in allMatches, so
                // the filters narrow the result in turn and never add anything back.
                foreach (LogConfiguration currentConfig in allCachedObjects)
                {
                    // A configuration without an application id is dropped whenever the search
                    // names one.
                    if ((currentConfig.ApplicationId == null) || !currentConfig.ApplicationId.Equals(logCriteria.ApplicationId))
                    {
                        if (allMatches.Contains(currentConfig))
                        {
                            allMatches.Remove(currentConfig);
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(logCriteria.IpAddress))
            {
                foreach (LogConfiguration currentConfig in allCachedObjects)
                {
                    // Configurations with an empty mask stay in; others stay only if the searched
                    // address starts with their mask.
                    if (!string.IsNullOrEmpty(currentConfig.MachineIPMask))
                    {
                        if (!logCriteria.IpAddress.StartsWith(currentConfig.MachineIPMask) && allMatches.Contains(currentConfig))
                        {
                            allMatches.Remove(currentConfig);
                        }
                    }
                }
            }

            if (logCriteria.Priority != null)
            {
                foreach (LogConfiguration currentConfig in allCachedObjects)
                {
                    // Higher numbers are dropped: with a search priority of 3, configurations of
                    // priority 1 to 3 stay and priority 4 goes.
                    if (currentConfig.Priority > logCriteria.Priority && allMatches.Contains(currentConfig))
                    {
                        allMatches.Remove(currentConfig);
                    }
                }
            }

            return allMatches;
        }
    }
    #endregion

}
