/*
 * Milestone subtype request with no criteria of its own; it carries only what BaseRequest
 * provides.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "MilestoneSubTypeSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class MilestoneSubTypeSearchCriteriaData : BaseRequest
  {

    #region Serialized Properties
    #endregion
  }
}
