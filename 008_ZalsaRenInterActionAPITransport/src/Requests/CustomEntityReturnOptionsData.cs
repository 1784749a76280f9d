/*
 * Return options for custom entity records, with two optional flags for attaching the entity
 * definition and its field definitions.
 */
using System;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;
  
namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "CustomEntityReturnOptionsData",Namespace="http://www.crmservice.example/v1.0/API/Transport")]
  public class CustomEntityReturnOptionsData : ReturnOptionsData
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    /// <summary>
    /// Both flags are nullable, so an absent element is kept as null rather than read as false.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public Boolean? IncludeCustomEntityDefinition { get; set; }

    [DataMember( Order = 1, IsRequired = false )]
    public Boolean? IncludeCustomEntityFieldDefinition { get; set; }
    #endregion
  }
}
