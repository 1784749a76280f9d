using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Data contract for a folder template. Every member uses Order 1, so the serializer writes
    /// them alphabetically by name within this type; renaming a property changes both its element
    /// name and its position on the wire.
    /// </summary>
    [DataContract(Name = "FolderTemplateData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class FolderTemplateData : TransportDataObject
    {
        /// <summary>
        ///     Gets or sets the Id.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the Name.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        /// <value>
        ///     The description.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string Description { get; set; }

        /// <summary>
        ///     Gets or sets the folder class identifier.
        /// </summary>
        /// <value>
        ///     The folder class identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string FolderClassId { get; set; }

        /// <summary>
        ///     Gets or sets the folder type identifier.
        /// </summary>
        /// <value>
        ///     The folder type identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string FolderTypeId { get; set; }

        /// <summary>
        ///     Gets or sets the person company allowed.
        /// </summary>
        /// <value>
        ///     The person company allowed.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string PersonCompanyAllowed { get; set; }

        /// <summary>
        ///     Gets or sets the is large folder.
        /// </summary>
        /// <value>
        ///     The is large folder.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsLargeFolder { get; set; }

        /// <summary>
        ///     Gets or sets the is flag used.
        /// </summary>
        /// <value>
        ///     The is flag used.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsFlagUsed { get; set; }

        /// <summary>
        ///     Gets or sets the is initially flagged.
        /// </summary>
        /// <value>
        ///     The is initially flagged.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsInitiallyFlagged { get; set; }

        /// <summary>
        ///     Gets or sets the flag description.
        /// </summary>
        /// <value>
        ///     The flag description.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string FlagDescription { get; set; }

        /// <summary>
        ///     Gets or sets the folder access rights.
        /// </summary>
        /// <value>
        ///     The folder access rights.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public FolderAccessRightsData FolderAccessRights { get; set; }

        /// <summary>
        ///     Gets or sets the additional field definitions.
        /// </summary>
        /// <value>
        ///     The additional field definitions.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactAdditionalFieldDefinitionData> AdditionalFieldDefinitions { get; set; }

        /// <summary>
        ///     Gets or sets the lastupdate date time.
        /// </summary>
        /// <value>
        ///     The lastupdate date time.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }

        /// <summary>
        ///     Gets or sets the lastupdate identifier.
        /// </summary>
        /// <value>
        ///     The lastupdate identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        /// <summary>
        ///     Gets or sets the create date time.
        /// </summary>
        /// <value>
        ///     The create date time.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }

        /// <summary>
        ///     Gets or sets the create identifier.
        /// </summary>
        /// <value>
        ///     The create identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }

        /// <summary>
        ///     Gets or sets the update action.
        /// </summary>
        /// <value>
        ///     The update action.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
    }
}
