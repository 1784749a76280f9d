using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// A utility class used to transform UsageEntryData objects received in client requests into UsageLogModel objects used by the core.
    /// </summary>
    public class UsageDataTranslator
    {
        /// <summary>
        /// Translates a UsageEntryData object into a UsageLogModel core model object.
        /// </summary>
        /// <param name="usageEntryData">UsageEntryData object</param>
        /// <returns></returns>
        public UsageLogModel TranslateToModel(UsageEntryData usageEntryData)
        {
            // Convert.ToInt32 on a string throws if the text is not an integer, so this relies on
            // the entry having been checked first. A null UserId or ProxyUserId becomes 0 rather
            // than an error.
            return new UsageLogModel()
            {
                Area = usageEntryData.Area,
                ClientEnvironment = usageEntryData.ClientEnvironment, 
                ClientType = usageEntryData.Client,
                ClientVersion = usageEntryData.ClientVersion, 
                ElementId = usageEntryData.ElementId, 
                ElementName = usageEntryData.ElementName,
                EventDateTimeUTC = usageEntryData.EventDateTimeUTC, 
                EventType = usageEntryData.EventType, 
                UserId = System.Convert.ToInt32(usageEntryData.UserId), 
                ProxyUserId = System.Convert.ToInt32(usageEntryData.ProxyUserId)
            };
        }

        /// <summary>
        /// Translates UsageEntriesData object into a list of UsageLogModel core model objects.
        /// </summary>
        /// <param name="entriesData">UsageEntriesData</param>
        /// <returns></returns>
        public List<UsageLogModel> TranslateToModels(UsageEntriesData entriesData)
        {
            // Entries keep the order they had in the request. A null Entries list makes this throw
            // instead of giving an empty list.
            return entriesData.Entries.Select(TranslateToModel).ToList();
        }
    }
}
