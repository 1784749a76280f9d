using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// FindContactCollections Response
    /// </summary>
    [DataContract(Name = "FindContactCollectionsResponse",
        Namespace = "http://contacts-crm.example/v6.1/API/Transport")]
    public class FindContactCollectionsResponse : BaseResponse
    {
        /// <summary>
        /// Contact Collections
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactCollectionData> ContactCollections { get; set; }
    }
}
