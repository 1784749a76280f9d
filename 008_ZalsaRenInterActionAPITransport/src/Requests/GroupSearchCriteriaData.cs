/*
 * Declares group search criteria. It holds optional filters by id, name and user, with nullable
 * switches for inactive groups and starts-with matching.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Derives from TransportDataObject, not BaseRequest, as ContactSearchCriteriaData does.
    /// </summary>
    [DataContract(Name = TransportConstants.GroupSearchCriteriaDataName, Namespace = TransportConstants.TransportNamespace)]
    public class GroupSearchCriteriaData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Id { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Name { set; get; }

        /// <summary>
        /// Filters by a user id, held as a string like the other ids.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string UserId { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeInactive { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? StartsWithSearch { set; get; }
    }
}
