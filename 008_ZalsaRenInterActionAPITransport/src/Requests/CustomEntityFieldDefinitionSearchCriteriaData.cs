/*
 * Request for the field definitions of a custom entity, selected by an optional identifier string.
 * As a BaseRequest it also carries RequestId and extension data.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract( Name = "CustomEntityFieldDefinitionSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport" )]
  public class CustomEntityFieldDefinitionSearchCriteriaData : BaseRequest
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    [DataMember( Order = 1, IsRequired = false)]
    public string EntityIdentifier { get; set; }
    #endregion
  }
}
