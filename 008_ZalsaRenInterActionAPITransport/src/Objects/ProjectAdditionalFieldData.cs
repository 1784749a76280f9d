/*
 * Defines a project's additional field value: the inherited DefinitionId and Values plus the
 * project id they belong to.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "ProjectAdditionalFieldData")]
    public class ProjectAdditionalFieldData : AdditionalFieldData
    {
        [DataMember(Order = 1)]
        public string ProjectId { get; set; }
    }
}
