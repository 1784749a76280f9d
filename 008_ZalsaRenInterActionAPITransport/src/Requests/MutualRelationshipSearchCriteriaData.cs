/*
 * Search criteria for a mutual relationship, given as a contact id and a related contact id; both
 * are optional strings, so either may arrive null.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(
    Name = "MutualRelationshipSearchCriteriaData",
    Namespace = "http://www.interaction.example/v1.2/API/Transport")]
    public class MutualRelationshipSearchCriteriaData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string RelatedContactId { get; set; }
    }
}
