/*
 * Extends the shared return options for groups with one nullable switch, IncludeUsers, which may
 * be left unset.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.GroupReturnOptionsDataName, Namespace = TransportConstants.TransportNamespace)]
    public class GroupReturnOptionsData : ReturnOptionsData
    {
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeUsers { set; get; }
    }
}
