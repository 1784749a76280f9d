/*
 * User advanced-search request carrying an optional compound expression string and nested user
 * options. ToString writes both through StringBuilderTools under their property names.
 */
using System.Linq;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "UserAdvancedSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class UserAdvancedSearchCriteriaData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    #region  Client Defined Expression Elements
    [DataMember(Order = 1, IsRequired = false)]
    public string CompoundSearchExpression { get; set; }

    #endregion

    /// <summary>
    /// The nested options type has no members, so it serializes as an empty element when set and is
    /// left null when omitted.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public UserAdvancedSearchOptionsData UserSearchOptions { get; set; }

    #endregion

    #region Public Methods
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      StringBuilderTools.Append( sb, CompoundSearchExpression, "CompoundSearchExpression" );
      StringBuilderTools.Append( sb, UserSearchOptions, "UserSearchOptions" );
      return sb.ToString();
    }
    #endregion
  }
}
