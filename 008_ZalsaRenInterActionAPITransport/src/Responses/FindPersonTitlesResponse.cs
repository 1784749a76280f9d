/*
 * Returns person titles together with the display order setting for titles.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindPersonTitlesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindPersonTitlesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<TitleData> Titles { get; set; }
        /// <summary>
        /// A non-nullable enum: an absent element leaves the enum's default value, not null.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public TitleSuffixDisplayOrder TitleDisplayOrder { get; set; }

        public override int? GetItemCount()
        {
            // Counts only Titles; null when that list is missing.
            return Titles?.Count;
        }
    }
}
