/*
 * Extends the shared return options for folders with three nullable switches. They ask for data
 * change management configuration, additional field definitions and flag descriptions.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.FolderReturnOptionsDataName, Namespace = TransportConstants.TransportNamespace)]
    public class FolderReturnOptionsData : ReturnOptionsData
    {
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeDataChangeManagementConfiguration { set; get; }

        /// <summary>
        /// A bool? here, whereas ContactReturnOptionsData types a member of the same name as an
        /// enum-tagged string.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeAdditionalFieldDefinitions { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeFlagDescriptions { set; get; }
    }
}
