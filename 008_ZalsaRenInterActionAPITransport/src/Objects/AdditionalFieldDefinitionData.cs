/*
 * Defines the abstract serialized form shared by contact and project additional field definitions:
 * identity, data type, multi-value settings, audit strings and a slot for each of the seven typed
 * constraints. Subclasses add their own scope members; on the wire base-class members come before
 * derived ones, and within each class the Order 1 members run alphabetically.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldDefinitionData")]
    public abstract class AdditionalFieldDefinitionData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// DataType is a plain string; nothing in this class ties it to which constraint slot is
        /// filled, so a reader picks the matching slot itself.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string DataType { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsActive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsMultiValue { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsMultiValueUnique { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? UsesSecondaryField { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string SecondaryFieldName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string DictionariedFieldId { get; set; }

        /// <summary>
        /// Each slot is declared with its concrete constraint class rather than the abstract base,
        /// and any of the seven may be null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public AdditionalFieldBooleanConstraintData BooleanConstraint { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public AdditionalFieldDateConstraintData DateConstraint { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public AdditionalFieldIntegerConstraintData IntegerConstraint { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public AdditionalFieldDecimalConstraintData DecimalConstraint { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public AdditionalFieldStringConstraintData StringConstraint { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public AdditionalFieldUserConstraintData UserConstraint { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public AdditionalFieldListConstraintData ListConstraint { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }

        /// <summary>
        /// Unlike the nullable flags above, IsSystem is a plain bool, so a message that omits it
        /// reads as false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsSystem { get; set; }
    }
}
