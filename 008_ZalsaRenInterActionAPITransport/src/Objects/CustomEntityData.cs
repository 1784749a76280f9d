/*
 * Carries one custom-entity record: its identifiers and a list of field values, each field naming
 * its definition by id and identifier. All members share Order 1, so the serializer writes them
 * alphabetically by name rather than in declaration order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "CustomEntityData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class CustomEntityData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }


        [DataMember(Order = 1)]
        public List<CustomEntityFieldData> Fields { get; set; }

        [DataMember(Order = 1)]
        public string CustomEntityDefinitionId { get; set; }

        [DataMember(Order = 1)]
        public string CustomEntityIdentifier { get; set; }
    }

    [DataContract(Name = "CustomEntityFieldData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class CustomEntityFieldData : TransportDataObject
    {
        public CustomEntityFieldData()
        {
            // Empty only when built with new; a serializer that skips constructors leaves it null
            // when the element is absent.
            Value = new List<object>();
        }

        [DataMember(Order = 1)]
        public List<object> Value { get; set; }
        [DataMember(Order = 1)]
        public string CustomEntityFieldDefinitionId { get; set; }
        [DataMember(Order = 1)]
        public string CustomEntityFieldIdentifier { get;  set; }
    }
}
