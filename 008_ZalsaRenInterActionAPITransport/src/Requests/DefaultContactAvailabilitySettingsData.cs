/*
 * Carries one required string, the default availability indicator for contacts.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// On the wire the contract is named SynchronizationSettingsData, not after this class, so
    /// clients must match that name within ContractNamespace.
    /// </summary>
    [DataContract(Name = "SynchronizationSettingsData", Namespace = Constants.ContractNamespace)]
    public class DefaultContactAvailabilitySettingsData : TransportDataObject
    {
        /// <summary>
        /// Identifies the default availability of contacts
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public string DefaultContactAvailabilityIndicator { get; set; }
    }
}
