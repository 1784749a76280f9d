using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// TransportDataObject representing the active status of an user account.
    /// </summary>
    [DataContract(Name = "UserAccountStatusData", Namespace = Constants.ContractNamespaceV12)]
    public class UserAccountStatusData : TransportDataObject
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
        /// Optional. IsActiveAccount flag of the user account.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsActiveAccount { get; set; }
    }
}
