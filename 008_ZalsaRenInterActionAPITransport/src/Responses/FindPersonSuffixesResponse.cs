/*
 * Returns person suffixes together with the display order setting for suffixes.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindPersonSuffixesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindPersonSuffixesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<SuffixData> Suffixes { get; set; }
        /// <summary>
        /// A non-nullable enum: when the element is absent it keeps the enum's default value rather
        /// than null.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public TitleSuffixDisplayOrder SuffixDisplayOrder { get; set; }

        public override int? GetItemCount()
        {
            // Counts only Suffixes; the display order does not affect it.
            return Suffixes?.Count;
        }
    }
}
