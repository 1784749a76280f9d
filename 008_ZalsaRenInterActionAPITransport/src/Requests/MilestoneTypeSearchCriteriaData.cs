/*
 * Milestone type request that adds no criteria, so only BaseRequest's RequestId and extension data
 * apply.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "MilestoneTypeSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class MilestoneTypeSearchCriteriaData : BaseRequest
  {
    #region Serialized Properties
    #endregion
  }
}
