using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The user and the proxy are each identified by an id or an account name. Unlike the group
    /// association, AssociationAction is optional here. Any default for a missing action is applied
    /// on the receiving side.
    /// </summary>
    [DataContract(Name = "UserProxyAssociationData", Namespace = Constants.ContractNamespaceV12)]
    public class UserProxyAssociationData : TransportDataObject
    {
        /// <summary>
        /// Optional. UserId of the user account. If not set, 
        /// UserAccountName must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserId { get; set; }

        /// <summary>
        /// Optional. ProxyUserId of the proxy user account. 
        /// If not set, ProxyUserAccountName must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ProxyUserId { get; set; }

        /// <summary>
        /// Optional. UserAccountName of the user account. 
        /// If not set, UserId must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserAccountName { get; set; }

        /// <summary>
        /// Optional. ProxyUserAccountName of the proxy user account. 
        /// If not set, ProxyUserId must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ProxyUserAccountName { get; set; }

        /// <summary>
        /// Optional. AssociationAction flag of the userProxy association.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string AssociationAction { get; set; }
    }
}
