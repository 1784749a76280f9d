/*
 * Proxy lookup request derived from BaseRequest. It filters by user id, by proxy use and by
 * whether proxies lacking a firm contact are included.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ProxyForSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class ProxyForSearchCriteriaData : BaseRequest
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    [DataMember(Order = 1, IsRequired = false)]
    public string UserId { get; set; }

    [DataMember(Order = 1, IsRequired = false)]
    public string ProxyUse { get; set; }
    
    /// <summary>
    /// Nullable, so omission leaves null rather than false.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public bool? IncludeProxiesWithNoFirmContact { get; set; }

    #endregion
  }
}
