using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Contains select list value data.
    /// </summary>
    [DataContract(Name="FieldValueData",Namespace=TransportData.Constants.NamespaceData)]
    public class FieldValueData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets the value of the ID.
        /// </summary>
        [DataMember(Order=1)]
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [DataMember(Order=1)]
        public string Value { get; set; }
        /// <summary>
        /// Gets or sets the DisplayValue.
        /// </summary>
        [DataMember(IsRequired=false, Order=1)]
        public string DisplayValue { get; set; }
        /// <summary>
        /// Gets or sets the secondary value.
        /// </summary>
        [DataMember(IsRequired=false, Order=1)]
        public string SecondaryValue { get; set; }
        /// <summary>
        /// Gets or sets the related data.
        /// </summary>
        [DataMember(IsRequired=false, Order = 1)]
        public string RelatedData { get; set; }
        /// <summary>
        /// Gets or sets the LastEditDateTime.
        /// </summary>
        [DataMember(IsRequired=false, Order=1)]
        public string LastEditDateTime { get; set; }
        /// <summary>
        /// Gets or sets the LastEditId.
        /// </summary>
        /// <value>The LastEditId.</value>
        [DataMember(IsRequired=false, Order=1)]
        public string LastEditId { get; set; }
        /// <summary>
        /// Gets or sets the CreateDateTime.
        /// </summary>
        [DataMember(IsRequired=false, Order=1)]
        public string CreateDateTime { get; set; }
        /// <summary>
        /// Gets or sets the CreateId.
        /// </summary>
        /// <value>The CreateId.</value>
        [DataMember(IsRequired=false, Order=1)]
        public string CreateId { get; set; }
        /// <summary>
        /// Gets or sets the is external system managed.
        /// </summary>
        /// <value>The is external system managed.</value>
        [DataMember(Order=1)]
        public bool IsExternalSystemManaged { get; set; }
        /// <summary>
        /// Gets or sets the ExternalSystemId.
        /// </summary>
        /// <value>The ExternalSystemId.</value>
        [DataMember(IsRequired=false, Order=1)]
        public string ExternalSystemId { get; set; }
        /// <summary>
        /// Gets or sets the ExternalMultiValueSystemId.
        /// </summary>
        /// <value>The external multi-value system ID.</value>
        [DataMember(IsRequired=false, Order=1)]
        public string ExternalMultiValueSystemId { get; set; }
        /// <summary>
        /// Gets or sets the ExternalSystemSourceId.
        /// </summary>
        /// <value>The ExternalSystemSourceId.</value>
        [DataMember(IsRequired=false, Order=1)]
        public string ExternalSystemSourceId { get; set; }
        /// <summary>
        /// Gets or sets the IsEditable.
        /// </summary>
        /// <value>The IsEditable.</value>
        [DataMember(IsRequired=false, Order=1)]
        public bool IsEditable { get; set; }

        /// <summary>
        /// All members share Order 1 and are serialized alphabetically, so this one follows the
        /// others by name, not by where it is declared.
        /// </summary>
        [DataMember(IsRequired=false, Order=1)]
        public string UpdateAction { get; set; }
    }
}
