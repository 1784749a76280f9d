/*
 * Request for custom entity definitions, narrowed by one optional identifier string and inheriting
 * BaseRequest's RequestId, extension data and ToString.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract( Name = "CustomEntityDefinitionSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport" )]
  public class CustomEntityDefinitionSearchCriteriaData : BaseRequest
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    /// <summary>
    /// Null when the element is omitted.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false)]
    public string EntityIdentifier { get; set; }
    #endregion
  }
}
