/*
 * Wraps a list of custom entity field definitions and an optional total for data contract
 * serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindCustomEntityFieldDefinitionsResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindCustomEntityFieldDefinitionsResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<CustomEntityFieldDefinitionData> CustomEntityFieldDefinitions { get; set; }

        /// <summary>
        /// Nullable, so an absent element stays null and is distinct from a real count of 0.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }

        public override int? GetItemCount()
        {
            // Counts only this list and ignores TotalCount.
            return CustomEntityFieldDefinitions?.Count;
        }
    }
}
