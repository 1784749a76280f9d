/*
 * Return options contract for project forecasts with no members beyond those inherited from
 * ReturnOptionsData.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ProjectForecastReturnOptionsData",Namespace="http://www.crmservice.example/v1.0/API/Transport")]
  public class ProjectForecastReturnOptionsData : ReturnOptionsData
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    #endregion
  }
}
