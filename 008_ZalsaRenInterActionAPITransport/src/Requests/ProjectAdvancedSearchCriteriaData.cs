/*
 * Project advanced-search request holding an optional compound expression string and nested
 * project options, which ToString writes through StringBuilderTools.
 * ProjectForecastSearchCriteriaData extends this type and inherits both members and this ToString.
 */
using System.Linq;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests{
  [DataContract(Name = "ProjectAdvancedSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class ProjectAdvancedSearchCriteriaData : TransportDataObject
  {
    #region Serialized Properties
    #region  Client Defined Expression Elements
    [DataMember( Order = 1, IsRequired = false)]
    public string ServerCompoundSearchExpression { get; set; }

    #endregion


    /// <summary>
    /// This shares Order 1 with the expression, so the two are written alphabetically:
    /// ServerCompoundSearchExpression comes before ServerProjectSearchOptions.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public ProjectAdvancedSearchOptionsData ServerProjectSearchOptions { get; set; }

    #endregion

    #region Public Methods

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      StringBuilderTools.Append( sb, ServerCompoundSearchExpression,   "ServerCompoundSearchExpression" );
      StringBuilderTools.Append( sb, ServerProjectSearchOptions,       "ServerProjectSearchOptions" );
      return sb.ToString();
    }

    #endregion
  }
}
