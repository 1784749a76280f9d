/*
 * Unit of measure lookup by id or ISO code, with nullable flags for including inactive units and
 * for searchability.
 */
using System;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "UnitOfMeasureSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class UnitOfMeasureSearchCriteriaData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties

    [DataMember(Order = 1, IsRequired = false)]
    public String Id { get; set; }
    /// <summary>
    /// The ISO code is a plain string with no format enforced here.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public String ISOCode { get; set; }
    /// <summary>
    /// Both flags are nullable, so an omitted element stays null rather than false.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public Boolean? IncludeInactive { get; set; }
    [DataMember(Order = 1, IsRequired = false)]
    public Boolean? IsSearchable { get; set; }
    #endregion
  }
}
