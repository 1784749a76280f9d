using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// BaseFindContacts Response
    /// </summary>
    [DataContract(Name = "BaseFindContactsResponse",
        Namespace = "http://contacts-crm.example/v1.1/API/Transport")]
    public class BaseFindContactsResponse : BaseResponse
    {
        /// <summary>
        /// HasNextPage
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }

        /// <summary>
        /// TotalCount
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        /// <summary>
        /// Additional Field Definitions
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactAdditionalFieldDefinitionData> AdditionalFieldDefinitions { get; set; }
    }
}
