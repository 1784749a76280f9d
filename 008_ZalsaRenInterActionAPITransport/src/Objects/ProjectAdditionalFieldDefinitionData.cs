/*
 * Extends the shared field definition with a plural name and a display order for projects.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "ProjectAdditionalFieldDefinitionData")]
    public class ProjectAdditionalFieldDefinitionData : AdditionalFieldDefinitionData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string PluralName { get; set; }

        /// <summary>
        /// A plain short, so an omitted element reads as 0.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public short DisplayOrder { get; set; }
    }
}
