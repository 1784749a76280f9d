/*
 * Describes a custom entity type by its table and id-column names, its identifier, singular and
 * plural display names, a list of field definitions and string audit fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "CustomEntityDefinitionData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class CustomEntityDefinitionData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }
        [DataMember(Order = 1)]
        public string DatabaseTableName { get; set; }
        [DataMember(Order = 1)]
        public string DatabaseIdColumnName { get; set; }
        [DataMember(Order = 1)]
        public string EntityIdentifier { get; set; }
        [DataMember(Order = 1)]
        public string DisplayName { get; set; }
        [DataMember(Order = 1)]
        public string DisplayNamePlural { get;  set; }
        [DataMember(Order = 1)]
        public List<CustomEntityFieldDefinitionData> FieldDefinitions { get; set; }
        /// <summary>
        /// The element name comes from the property name, so renaming this property changes the
        /// wire format and breaks existing clients.
        /// </summary>
        [DataMember(Order = 1)]
        public string FieldIdentiferForIdField { get; set; }
        /// <summary>
        /// Audit values are plain strings, so the contract enforces no date format; IsRequired =
        /// false lets a message omit them, which leaves them null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }
    }
}
