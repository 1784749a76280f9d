/*
 * Carries an activity advanced-search request over the service contract. It holds a client-written
 * compound expression string and a nested options object, both optional. ToString writes both as
 * labelled text through the StringBuilderTools helper from the logging library.
 */
using System.Linq;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests{
  [DataContract(Name = "ActivityAdvancedSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class ActivityAdvancedSearchCriteriaData : TransportDataObject
  {
    #region Serialized Properties
    #region  Client Defined Expression Elements
    /// <summary>
    /// Both members share Order 1, so the serializer writes them in alphabetical order by name. A
    /// missing element leaves the property null.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public string CompoundSearchExpression { get; set; }

    #endregion

    [DataMember( Order = 1, IsRequired = false )]
    public ActivityAdvancedSearchOptionsData ActivitySearchOptionsData { get; set; }

    #endregion

    #region Public Methods

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      StringBuilderTools.Append( sb, CompoundSearchExpression, "CompoundSearchExpression" );
      StringBuilderTools.Append( sb, ActivitySearchOptionsData, "ActivitySearchOptionsData" );
      return sb.ToString();
    }
    #endregion
  }
}
