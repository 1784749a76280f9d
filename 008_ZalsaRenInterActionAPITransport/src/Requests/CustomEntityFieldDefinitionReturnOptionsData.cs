/*
 * Return options contract for custom entity field definitions that adds nothing to
 * ReturnOptionsData beyond its own contract name and namespace.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract( Name = "CustomEntityFieldDefinitionReturnOptionsData", Namespace = "http://www.crmservice.example/v1.0/API/Transport" )]
  public class CustomEntityFieldDefinitionReturnOptionsData : ReturnOptionsData
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    #endregion
  }

}
