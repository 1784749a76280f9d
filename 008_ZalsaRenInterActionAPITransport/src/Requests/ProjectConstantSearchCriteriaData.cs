/*
 * Project constant lookup by project type id and constant id.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ProjectConstantSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class ProjectConstantSearchCriteriaData : TransportDataObject
  {
    #region Public Properties
    /// <summary>
    /// IsRequired is left at its default of false, so either id may be omitted.
    /// </summary>
    [DataMember(Order = 1)]
    public string ProjectTypeId { get; set; }
    [DataMember(Order = 1)]
    public string Id { get; set; }
    #endregion
  }
}
