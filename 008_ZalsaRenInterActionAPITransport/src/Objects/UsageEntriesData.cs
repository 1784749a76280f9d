using System;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	/// <summary>
	/// Data contract object for transporting a collection data regarding usage information
	/// </summary>
	[DataContract(Name = "UsageEntriesData", Namespace = Constants.ContractNamespace)]
    public class UsageEntriesData : TransportDataObject
	{
        /// <summary>
        /// CorrelationId assigned by the LogUsageEntries Api
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public System.Guid BatchId { get; set; }

        /// <summary>
        /// Contain a collection of UsageEntryData items
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]        
        public List<UsageEntryData> Entries { get; set; }
	}
}
