/*
 * Defines the serialized reply to a custom entity search: the matched entities, their definitions
 * and field definitions, related projects and contacts, and paging data. A data contract
 * serializer reads and writes every property, and GetItemCount reports only the entity list.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindCustomEntitiesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindCustomEntitiesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<CustomEntityData> CustomEntities { get; set; }

        [DataMember(Order = 1, IsRequired = false)]
        public List<CustomEntityDefinitionData> CustomEntityDefinition { get; set; }

        [DataMember(Order = 1, IsRequired = false)]
        public List<CustomEntityFieldDefinitionData> CustomEntityFieldDefinition { get; set; }
        
        [DataMember(Order = 1, IsRequired = false)]
        public bool HasNextPage { get; set; }

        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }

        /// <summary>
        /// IsRequired is true here and on Contacts, so deserializing a reply that lacks either
        /// element throws instead of leaving the list null.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public List<ProjectData> Projects { get; set; }

        [DataMember(Order = 1, IsRequired = true)]
        public List<ContactData> Contacts { get; set; }
        public override int? GetItemCount()
        {
            // Null when CustomEntities was absent, 0 for an empty list; the definition lists are
            // not counted.
            return CustomEntities?.Count;
        }
    }
}
