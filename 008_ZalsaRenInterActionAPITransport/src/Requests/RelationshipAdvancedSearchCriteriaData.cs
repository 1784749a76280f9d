/*
 * Relationship advanced-search request with an optional compound expression string and a nested
 * options object. ToString writes both through StringBuilderTools, labelled by property name.
 */
using System.Linq;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "RelationshipAdvancedSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class RelationshipAdvancedSearchCriteriaData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    #region  Client Defined Expression Elements
    [DataMember( Order = 1, IsRequired = false )]
    public string CompoundSearchExpression { get; set; }

    #endregion

    /// <summary>
    /// The nested options carry IncludeFormer and a relationship type filter. ToString passes this
    /// object whole to the helper.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public RelationshipAdvancedSearchOptionsData RelationshipSearchOptions { get; set; }

    #endregion

    #region Public Methods
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      // Unlike RelationshipAdvancedSearchOptionsData, this call passes no bracket indicator.
      StringBuilderTools.Append( sb, CompoundSearchExpression, "CompoundSearchExpression" );
      StringBuilderTools.Append( sb, RelationshipSearchOptions,     "RelationshipSearchOptions" );
      return sb.ToString();
    }
    #endregion
  }
}
