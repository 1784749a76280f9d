/*
 * Names a milestone priority search criteria contract that adds no members of its own to
 * BaseRequest.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.MilestonePrioritySearchCriteriaDataName, Namespace = TransportConstants.TransportNamespace)]
    public class MilestonePrioritySearchCriteriaData : BaseRequest
    {
    }
}
