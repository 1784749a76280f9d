/*
 * Carries the languages returned by a search; GetItemCount reports how many came back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindLanguagesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindLanguagesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<LanguageData> Languages { get; set; }

        public override int? GetItemCount()
        {
            // Null-conditional, so a missing list gives null.
            return Languages?.Count;
        }
    }
}
