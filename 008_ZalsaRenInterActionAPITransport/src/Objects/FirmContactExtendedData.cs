using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Extra contact details serialized alongside a firm contact; every member is optional on the
    /// wire.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class FirmContactExtendedData : TransportDataObject
    {
        /// <summary>
        /// The Source Folder Id of this Contact, read-only
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string SourceFolderId { get; set; }

        /// <summary>
        /// The "Also Known As" of the Contact's Company        
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string CompanyAlsoKnownAs { get; set; }

        /// <summary>
        /// Primary Key of Company        
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]        
        public string CompanyId { get; set; }

        /// <summary>
        /// Indicates whether or not this Contact is managed by an external system        
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsExternalSystemManaged { get; set; }

        /// <summary>
        /// The External System ID of the Contact        
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]        
        public string ExternalSystemId { get; set; }

        /// <summary>
        /// The Source ID of the External System with which this Contact is affiliated        
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]        
        public string ExternalSystemSourceId { get; set; }

        /// <summary>
        /// The "My Knows" Relationship of the Contact
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]        
        public RelationshipData MyKnowsRelationship { get; set; }

        /// <summary>
        /// Collection of Sponsors assigned to this Contact
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]        
        public List<SponsorData> Sponsors { get; set; }

        /// <summary>
        /// Collection of Flags assigned to this Contact
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]        
        public List<FlagData> Flags { get; set; }

        /// <summary>
        /// The MLV Contact Type of the Instance        
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string MLVContactType { get; set; }
    }
}
