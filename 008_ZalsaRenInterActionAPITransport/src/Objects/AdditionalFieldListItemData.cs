/*
 * Defines one entry of a list additional field as serialized inside
 * AdditionalFieldListConstraintData.ListItems.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldListItemData")]
    public class AdditionalFieldListItemData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Carries the id of its owning definition, so an item read on its own can still be tied
        /// back to it.
        /// </summary>
        [DataMember(Order = 1)]
        public string AdditionalFieldDefinitionId { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public string ExternalSystemName { get; set; }

        /// <summary>
        /// Plain bools, so an omitted element reads as false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsActive { get; set; }

        [DataMember(Order = 1)]
        public bool IsSearchable { get; set; }

        [DataMember(Order = 1)]
        public string UpdateAction { get; set; }
    }
}
