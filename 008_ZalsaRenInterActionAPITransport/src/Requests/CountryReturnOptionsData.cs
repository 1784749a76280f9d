/*
 * Extends the shared return options for countries with one nullable switch, IncludeStates, which
 * may be left unset.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.CountryReturnOptionsDataName, Namespace = TransportConstants.TransportNamespace)]
    public class CountryReturnOptionsData : ReturnOptionsData
    {

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeStates { set; get; }

    }
}
