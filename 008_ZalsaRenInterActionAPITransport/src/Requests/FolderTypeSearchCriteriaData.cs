/*
 * Declares folder type search criteria on top of BaseRequest. It holds an optional id plus two
 * nullable switches, one for inactive folder types and one for project folder types.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.FolderTypeSearchCriteriaDataName, Namespace = TransportConstants.TransportNamespace)]
    public class FolderTypeSearchCriteriaData : BaseRequest
    {
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Id { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeInactive { set; get; }

        /// <summary>
        /// Nullable like IncludeInactive, so null stays distinct from an explicit false.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeProjectFolderTypes { set; get; }
    }
}
