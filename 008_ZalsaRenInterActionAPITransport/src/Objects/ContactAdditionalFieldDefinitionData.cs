/*
 * Extends the shared field definition with contact scope: a user flag, a person/company allowance
 * string, a folder id and a category name.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "ContactAdditionalFieldDefinitionData")]
    public class ContactAdditionalFieldDefinitionData : AdditionalFieldDefinitionData
    {
        /// <summary>
        /// Nullable, so omitting IsUser leaves it null rather than false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsUser { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string PersonCompanyAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string FolderId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CategoryName { get; set; }
    }
}
