/*
 * Describes a project role as a data contract: its id and names, display order, and a mix of
 * nullable and plain flags.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{

    [DataContract(
    Name = "ProjectRoleData",
    Namespace = "http://www.interaction.example/v1.0/API/Transport")]
    public class ProjectRoleData : TransportDataObject
    {
        /// <summary>
        /// Id is a public field, not a property; DataContractSerializer serializes fields marked
        /// DataMember the same way, so it still appears on the wire.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id;

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Nullable members can be omitted and read back as null, while the plain bools below read
        /// as false when absent and are always written.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? DisplayOrder { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsUniqueForProject { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsKey { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string PluralName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool CanRemoveAllContacts { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsActive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsSearchable { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string PersonCompanyAllowed { get; set; }
    }
}
