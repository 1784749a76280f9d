/*
 * Return options contract for custom entity definitions, declaring no members beyond those
 * inherited from ReturnOptionsData.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract( Name = "CustomEntityDefinitionReturnOptionsData", Namespace = "http://www.crmservice.example/v1.0/API/Transport" )]
  public class CustomEntityDefinitionReturnOptionsData : ReturnOptionsData
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    #endregion
  }

}
