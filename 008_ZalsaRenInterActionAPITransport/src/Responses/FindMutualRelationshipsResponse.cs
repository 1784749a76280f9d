using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Mutual Relationships Response
    /// </summary>
    [DataContract(Name = "FindMutualRelationshipsResponse",
        Namespace = "http://contacts-crm.example/v1.2/API/Transport")]
    public class FindMutualRelationshipsResponse : BaseResponse
    {
        /// <summary>
        /// Relationships
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public IList<RelationshipData> Relationships { get; set; }
        /// <summary>
        /// Source Contact
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public IList<ContactData> Contacts { get; set; }

        /// <summary>
        /// Target contacts
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public IList<ContactData> RelatedContacts { get; set; }
    }
}
