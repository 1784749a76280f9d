/*
 * Project nomenclature lookup by id, project type id and nomenclature type, each an optional
 * string.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ProjectNomenclatureSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class ProjectNomenclatureSearchCriteriaData : TransportDataObject
  {
    #region Public Properties
    [DataMember(Order = 1, IsRequired = false)]
    public string Id { get; set; }
    [DataMember(Order = 1, IsRequired = false)]
    public string ProjectTypeId { get; set; }
    /// <summary>
    /// The type is a string rather than an enum, so this class passes any value through unchecked.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public string NomenclatureType { get; set; }
    #endregion
  }
}
