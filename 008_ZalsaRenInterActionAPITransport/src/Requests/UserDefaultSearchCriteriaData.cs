/*
 * Holds optional filters for a user-default lookup: a user id, a user-default id, a name and a
 * starts-with switch. Each is left null when not sent.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The request to Find User Defaults.
    /// </summary>
    [DataContract(Name = "UserDefaultSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class UserDefaultSearchCriteriaData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string UserId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UserDefaultId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Nullable, so a request that omits it can be told apart from one that sends false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }
    }
}
