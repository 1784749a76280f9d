/*
 * Options for relationship advanced search: a nullable flag for former relationships and a nested
 * relationship type filter. ToString renders both with brackets.
 */
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "RelationshipAdvancedSearchOptionsData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class RelationshipAdvancedSearchOptionsData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    [DataMember( Order = 1, IsRequired = false )]
    public bool? IncludeFormer { get; set; }

    /// <summary>
    /// Stays null when the element is absent.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public RelationshipTypeAdvancedSearchOptionsData RelationshipType { get; set; }
    #endregion

    #region Public Methods

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      // IncludeFormer is passed to the helper on every call, whether null or not. RelationshipType
      // is passed only when it is set, so a missing type adds no entry.
      StringBuilderTools.Append( sb, IncludeFormer,            "IncludeFormer",    BracketIndicator.WithBrackets );
      if( RelationshipType != null )
      {
        StringBuilderTools.Append( sb, RelationshipType,       "RelationshipType", BracketIndicator.WithBrackets );  
      }
      return sb.ToString();   
    }

    #endregion
  }
}
