using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// One of UserId or UserAccountName identifies the account. ContactId is required, so
    /// deserialization fails when it is absent.
    /// </summary>
    [DataContract(Name = "AssociatedContactForUserData", Namespace = Constants.ContractNamespaceV12)]
    public class AssociatedContactForUserData : TransportDataObject
    {
        /// <summary>
        /// Optional. UserId of the user account. If not set, 
        /// UserAccountName must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserId { get; set; }

        /// <summary>
        /// Optional. UserAccountName of the user account. 
        /// If not set, UserId must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserAccountName { get; set; }

        /// <summary>
        /// Required. Contact Id of the contact to be associated with the user account.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public string ContactId { get; set; }
    }
}
