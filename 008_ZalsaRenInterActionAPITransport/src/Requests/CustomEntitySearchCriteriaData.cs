/*
 * Custom entity query built from an entity identifier plus two lists of CustomEntityFieldData, one
 * under WhereFields and one under SelectFields. All three members are optional.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract( Name = "CustomEntitySearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport" )]
  public class CustomEntitySearchCriteriaData : BaseRequest
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    [DataMember( Order = 1, IsRequired = false)]
    public string EntityIdentifier { get; set; }

    /// <summary>
    /// Null when omitted; the order of entries in each list is kept as sent.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public List<CustomEntityFieldData> WhereFields { get; set; }

    [DataMember( Order = 1, IsRequired = false )]
    public List<CustomEntityFieldData> SelectFields { get; set; } 
    #endregion
  }
}
