/*
 * Project security lookup criteria holding one optional list of project id strings.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract( Name = "ProjectSecuritySearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport" )]
  public class ProjectSecuritySearchCriteriaData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    /// <summary>
    /// A null list and an empty list differ on the wire: nil versus an empty element.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public List<string> ProjectIds { get; set; }
    #endregion
  }
}
