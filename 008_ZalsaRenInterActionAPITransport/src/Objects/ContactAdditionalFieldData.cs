/*
 * Defines a contact's additional field value: the inherited DefinitionId and Values, plus the
 * contact and folder it belongs to.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "ContactAdditionalFieldData")]
    public class ContactAdditionalFieldData : AdditionalFieldData
    {
        [DataMember(Order = 1)]
        public string ContactId { get; set; }

        [DataMember(Order = 1)]
        public string FolderId { get; set; }

        /// <summary>
        /// Plain bool; an omitted element reads as false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsUserContactField { get; set; }
    }
}
