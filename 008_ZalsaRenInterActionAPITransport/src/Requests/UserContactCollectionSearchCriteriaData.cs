/*
 * Search criteria for a user's contact collection in the V12 contract namespace; all three string
 * members are optional and are written as nil elements when unset.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = "UserContactCollectionSearchCriteriaData", Namespace = Constants.ContractNamespaceV12)]
    public class UserContactCollectionSearchCriteriaData : TransportDataObject
    {
       [DataMember(IsRequired = false, Order = 1)]
        public string UserId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CollectionId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UserAccountName { get; set; }
    }
}
