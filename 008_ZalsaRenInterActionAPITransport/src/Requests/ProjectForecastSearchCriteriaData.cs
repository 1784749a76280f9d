/*
 * Forecast criteria built on ProjectAdvancedSearchCriteriaData, whose base members serialize
 * first, followed by these. It does not override ToString, so its text shows only the inherited
 * expression and options.
 */
using System;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ProjectForecastSearchCriteriaData",Namespace="http://www.crmservice.example/v1.0/API/Transport")]
  public class ProjectForecastSearchCriteriaData : ProjectAdvancedSearchCriteriaData
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    /// <summary>
    /// Dates travel as strings; this type enforces no format.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public String StartDate { get; set; }
    [DataMember( Order = 1, IsRequired = false )]
    public String EndDate { get; set; }
    [DataMember( Order = 1, IsRequired = false )]
    public Boolean? IncludeOnHoldProjects { get; set; }
    [DataMember( Order = 1, IsRequired = false )]
    public Boolean? IncludeRestrictedProjects { get; set; }
    [DataMember( Order = 1, IsRequired = false )]
    public String RequiredUnitOfMeasure { get; set; }
    #endregion
  }
}
