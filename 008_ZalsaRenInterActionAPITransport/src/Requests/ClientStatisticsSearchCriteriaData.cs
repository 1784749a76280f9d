/*
 * Criteria for client statistics over a month range and a set of activity type ids. Its contract
 * sits in the v1.1 namespace, unlike the v1.0 namespace used by the other request types here.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract( Name = "ClientStatisticsSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.1/API/Transport" )]
  public class ClientStatisticsSearchCriteriaData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    [DataMember( Order = 1, IsRequired = false )]
    public IList<string> ActivityTypeIds { get; set; }

    /// <summary>
    /// Non-nullable, so an omitted month or year deserializes as 0, not null.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public Int32 StartMonth { get; set; }

    [DataMember( Order = 1, IsRequired = false )]
    public Int32 StartYear { get; set; }

    [DataMember( Order = 1, IsRequired = false )]
    public Int32 EndMonth { get; set; }

    [DataMember( Order = 1, IsRequired = false )]
    public Int32 EndYear { get; set; }
    #endregion
  }
}
