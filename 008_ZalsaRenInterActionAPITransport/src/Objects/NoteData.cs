using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Data contract for a note attached to a contact or folder.
    /// </summary>
    [DataContract(Name = "NoteData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class NoteData : TransportDataObject
    {
        /// <summary>
        ///     Gets or sets the Id.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        [DataMember(Order = 1)]
        public string Id { get; set; }


        /// <summary>
        ///     Gets or sets the body.
        /// </summary>
        /// <value>
        ///     The body.
        /// </value>
        [DataMember(Order = 1)]
        public string Body { get; set; }

        /// <summary>
        ///     Gets or sets the contact identifier.
        /// </summary>
        /// <value>
        ///     The contact identifier.
        /// </value>
        [DataMember(Order = 1)]
        public string ContactId { get; set; }

        /// <summary>
        ///     Gets or sets the folder identifier.
        /// </summary>
        /// <value>
        ///     The folder identifier.
        /// </value>
        [DataMember(Order = 1)]
        public string FolderId { get; set; }

        /// <summary>
        ///     Gets or sets the logged in user contact note.
        /// </summary>
        /// <value>
        ///     The logged in user contact note.
        /// </value>
        [DataMember(Order = 1)]
        public bool IsUserContactNote { get; set; }

        /// <summary>
        ///     Gets or sets the lastupdate date time.
        /// </summary>
        /// <value>
        ///     The lastupdate date time.
        /// </value>
        [DataMember(Order = 1)]
        public string LastEditDateTime { get; set; }

        /// <summary>
        ///     Gets or sets the lastupdate identifier.
        /// </summary>
        /// <value>
        ///     The lastupdate identifier.
        /// </value>
        [DataMember(Order = 1)]
        public string LastEditId { get; set; }

        /// <summary>
        ///     Gets or sets the create date time.
        /// </summary>
        /// <value>
        ///     The create date time.
        /// </value>
        [DataMember(Order = 1)]
        public string CreateDateTime { get; set; }

        /// <summary>
        ///     Gets or sets the create identifier.
        /// </summary>
        /// <value>
        ///     The create identifier.
        /// </value>
        [DataMember(Order = 1)]
        public string CreateId { get; set; }

        /// <summary>
        ///     Gets or sets whether the note is managed by an external system.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsExternalSystemManaged { get; set; }

        /// <summary>
        ///     Gets or sets the external system reference identifier.
        /// </summary>
        /// <value>
        ///     The external system reference identifier.
        /// </value>
        [DataMember(Order = 1)]
        public string ExternalSystemId { get; set; }

        /// <summary>
        ///     Gets or sets the external system source identifier.
        /// </summary>
        [DataMember(Order = 1)]
        public string ExternalSystemSourceId { get; set; }

        /// <summary>
        ///     Gets or sets the update action.
        /// </summary>
        /// <value>
        ///     The update action.
        /// </value>
        [DataMember(Order = 1)]
        public string UpdateAction { get; set; }
    }
}
