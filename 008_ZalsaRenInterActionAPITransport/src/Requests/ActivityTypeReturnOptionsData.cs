/*
 * Declares an activity-type return options contract with no members of its own; being internal, it
 * is visible only within this assembly.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ActivityTypeReturnOptionsData",Namespace="http://www.crmservice.example/v1.0/API/Transport")]
  internal class ActivityTypeReturnOptionsData : ReturnOptionsData
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    // None
    #endregion
  }
}
