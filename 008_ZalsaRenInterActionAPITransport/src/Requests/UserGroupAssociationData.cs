using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The user is identified by UserId or UserAccountName, and the group by GroupId or GroupName.
    /// AssociationAction is required, so a message without it fails to deserialize.
    /// </summary>
    [DataContract(Name = "UserGroupAssociationData", Namespace = Constants.ContractNamespaceV12)]
    public class UserGroupAssociationData : TransportDataObject
    {
        /// <summary>
        /// Optional. UserId of the user account. If not set, 
        /// UserAccountName must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserId { get; set; }

        /// <summary>
        /// Optional. GroupId of the group. If not set, 
        /// GroupName must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string GroupId { get; set; }

        /// <summary>
        /// Optional. UserAccountName of the user account. 
        /// If not set, UserId must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserAccountName { get; set; }

        /// <summary>
        /// Optional. GroupName of the group. If not set, 
        /// GroupId must be a non-empty string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string GroupName { get; set; }

        /// <summary>
        /// Required. AssociationAction flag of the user group association.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public string AssociationAction { get; set; }
    }
}
