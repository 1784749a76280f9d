/*
 * Criteria for project field definitions, filtered by definition id, project type id and whether
 * the definition is applied directly to that type.
 */
using System;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ProjectFieldDefinitionSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class ProjectFieldDefinitionSearchCriteriaData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    [DataMember(Order = 1, IsRequired = false)]
    public string Id { get; set; }

    [DataMember(Order = 1, IsRequired = false)]
    public string TypeId { get; set; }

    /// <summary>
    /// Nullable, so omitting it leaves null, which is distinct from an explicit false.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public Boolean? IsDirectlyAppliedToType { get; set; }

    #endregion
  }
}
