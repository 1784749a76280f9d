/*
 * Describes one field of a custom entity type: its storage container, data type, identifier and
 * display name, plus whether it is searchable, required and visible and where it sorts.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "CustomEntityFieldDefinitionData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class CustomEntityFieldDefinitionData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }
        [DataMember(Order = 1)]
        public string DatabaseContainerName { get; set; }
        [DataMember(Order = 1)]
        public string DataType { get; set; }
        [DataMember(Order = 1)]
        public string DatabaseContainerIndicator { get; set; }
        [DataMember(Order = 1)]
        public string FieldIdentifier { get; set; }
        [DataMember(Order = 1)]
        public string DisplayName { get; set; }
        [DataMember(Order = 1)]
        public string AllowedValuesDatabaseTableName { get; set; }
        /// <summary>
        /// The bool and int members are value types, so an omitted element deserializes as false or
        /// 0 and cannot be told apart from a value that was sent.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsSearchable { get; set; }
        [DataMember(Order = 1)]
        public bool IsRequired { get; set; }
        [DataMember(Order = 1)]
        public bool IsVisible { get; set; }
        [DataMember(Order = 1)]
        public int DisplayOrder { get; set; }
    }
}
