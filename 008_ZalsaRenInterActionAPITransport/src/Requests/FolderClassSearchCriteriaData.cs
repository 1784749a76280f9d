/*
 * Declares folder class search criteria on top of BaseRequest. It holds an optional id plus two
 * nullable switches, one for inactive folder classes and one for project folder classes.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.FolderClassSearchCriteriaDataName, Namespace = TransportConstants.TransportNamespace)]
    public class FolderClassSearchCriteriaData : BaseRequest
    {
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Id { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeInactive { set; get; }

        /// <summary>
        /// Nullable like IncludeInactive, so leaving it null keeps it distinct from an explicit
        /// false.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeProjectFolderClasses { set; get; }
    }
}
