using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The response for the FindPhones API operation.
    /// </summary>
    [DataContract(Name = "FindPhonesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindPhonesResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets the phones that match the requested search criteria.
        /// </summary>
        /// <value>The phones that match the requested search criteria.</value>
        [DataMember(Order = 1, IsRequired = false)]
        public List<PhoneData> Phones { get; set; }
        
        /// <summary>
        /// Gets or sets the total count of phones with query criteria unrestricted by page size.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }
        /// <summary>
        /// Gets or sets the primary phone.
        /// </summary>
        /// <value>The primary phone.</value>
        [DataMember(Order = 1, IsRequired = false)]
        public PhoneData PrimaryPhone { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance has next page.
        /// </summary>
        /// <value><c>true</c> if this instance has next page; otherwise, <c>false</c>.</value>
        [DataMember(Order = 1, IsRequired = false)]
        public bool HasNextPage { get; set; }

        /// <summary>
        /// Counts only the current page of Phones. TotalCount may be larger, and PrimaryPhone is
        /// not counted. Null when Phones is null, which is distinct from an empty page.
        /// </summary>
        public override int? GetItemCount()
        {
            return Phones?.Count;
        }
    }
}
