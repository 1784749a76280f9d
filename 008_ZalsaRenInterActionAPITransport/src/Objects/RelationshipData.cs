namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A container for sending and receiving Relationship information Attribute information to and from the API server, for use in the Microsoft based API.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class RelationshipData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets the Id member.
        /// </summary>
        [DataMember(Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the ContactId member.
        /// </summary>
        [DataMember(Order = 1)]
        public string ContactId { get; set; }

        /// <summary>
        /// Gets or sets the RelatedContactId member.
        /// </summary>
        [DataMember(Order = 1)]
        public string RelatedContactId { get; set; }

        /// <summary>
        /// Gets or sets the RelationshipTypeId member.
        /// </summary>
        [DataMember(Order = 1)]
        public string RelationshipTypeId { get; set; }

        /// <summary>
        /// Gets or sets the Description member.
        /// </summary>
        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the IsFormer member.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsFormer { get; set; }

        /// <summary>
        /// Gets or sets the IsPrivate member.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsPrivate { get; set; }

        /// <summary>
        /// Gets or sets the ConverseRelationshipId member.
        /// </summary>
        [DataMember(Order = 1)]
        public string ConverseRelationshipId { get; set; }

        /// <summary>
        /// Gets or sets the OriginatedBy member.
        /// </summary>
        [DataMember(Order = 1)]
        public int OriginatedBy { get; set; }

        /// <summary>
        /// Gets or sets the StrengthLevelId member.
        /// </summary>
        [DataMember(Order = 1)]
        public string StrengthLevelId { get; set; }

        /// <summary>
        /// Gets or sets the CalculatedStrength member.
        /// </summary>
        [DataMember(Order = 1)]
        public int CalculatedStrength { get; set; }

        /// <summary>
        /// Gets or sets the CalculatedStrengthLevelId member.
        /// </summary>
        [DataMember(Order = 1)]
        public string CalculatedStrengthLevelId { get; set; }

        /// <summary>
        /// Gets or sets the IsExternalSystemManaged member.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsExternalSystemManaged { get; set; }

        /// <summary>
        /// Gets or sets the ExternalSystemId1 member.
        /// </summary>
        [DataMember(Order = 1)]
        public string ExternalSystemId1 { get; set; }

        /// <summary>
        /// Gets or sets the ExternalSystemId2 member.
        /// </summary>
        [DataMember(Order = 1)]
        public string ExternalSystemId2 { get; set; }

        /// <summary>
        /// Gets or sets the ExternalSystemSourceId member.
        /// </summary>
        [DataMember(Order = 1)]
        public string ExternalSystemSourceId { get; set; }

        /// <summary>
        /// Gets or sets the LastEditDateTime member.
        /// </summary>
        [DataMember(Order = 1)]
        public string LastEditDateTime { get; set; }

        /// <summary>
        /// Gets or sets the LastEditId member.
        /// </summary>
        [DataMember(Order = 1)]
        public string LastEditId { get; set; }

        /// <summary>
        /// Gets or sets the CreateDateTime member.
        /// </summary>
        [DataMember(Order = 1)]
        public string CreateDateTime { get; set; }

        /// <summary>
        /// Gets or sets the CreateId member.
        /// </summary>
        [DataMember(Order = 1)]
        public string CreateId { get; set; }

        /// <summary>
        /// Gets or sets a string that provides context around what instruction is to be performed in a server request.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
    }
}
