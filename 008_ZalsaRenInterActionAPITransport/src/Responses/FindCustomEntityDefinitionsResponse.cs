/*
 * Carries the custom entity definitions returned by a definition search as a data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindCustomEntityDefinitionsResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindCustomEntityDefinitionsResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<CustomEntityDefinitionData> CustomEntityDefinitions { get; set; }

        public override int? GetItemCount()
        {
            // Yields null rather than 0 when the element was missing, so no list can be told apart
            // from an empty one.
            return CustomEntityDefinitions?.Count;
        }
    }
}
