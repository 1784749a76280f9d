using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Both settings are optional strings. The modes they name are interpreted by the server.
    /// </summary>
    [DataContract(Name = "SynchronizationSettingsData", Namespace = Constants.ContractNamespace)]
    public class SynchronizationSettingsData : TransportDataObject
    {

        /// <summary>
        /// Identifies the upsert mode used when synchronizing PIM entries
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string PIMSynchronizationSetting { get; set; }

        /// <summary>
        /// Identifies the setting used for whether or not to synchronize user contacts to firm contact.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserToFirmContactSynchronizationSetting { get; set; }

    }

}
