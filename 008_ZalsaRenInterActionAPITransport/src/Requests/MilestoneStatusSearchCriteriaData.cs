/*
 * Defines the MilestoneStatusSearchCriteriaData data contract, a BaseRequest subtype that adds no
 * members, so only its contract name and base members reach the wire.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = "MilestoneStatusSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class MilestoneStatusSearchCriteriaData : BaseRequest
    {

    }
}
