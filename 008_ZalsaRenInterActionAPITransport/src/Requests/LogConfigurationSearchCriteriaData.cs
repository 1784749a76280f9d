/*
 * Criteria for looking up log configuration entries by id, application, level ceiling and IP
 * address, each of them optional.
 */
using System;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "LogConfigurationSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class LogConfigurationSearchCriteriaData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties

    [DataMember(Order = 1, IsRequired = false)]
    public String Id { get; set; }

    /// <summary>
    /// Nullable int, so an omitted application id stays null instead of becoming 0.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public int? ApplicationId { get; set; }

    /// <summary>
    /// The level bound is a plain string, not a typed level.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public String LevelLessThanOrEqualTo { get; set; }

    [DataMember(Order = 1, IsRequired = false)]
    public String IpAddress { get; set; }


    #endregion
  }
}
