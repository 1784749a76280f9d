/*
 * Filter for relationship types made of six nullable flags. Four mark validity for person,
 * company, person-related and company-related contacts, and two limit results to types the current
 * user can create and to key types. ToString passes every flag, null or set, to StringBuilderTools
 * in declaration order with brackets. RelationshipAdvancedSearchOptionsData hands this object to
 * the same helper when its RelationshipType is set.
 */
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "RelationshipTypeAdvancedSearchOptionsData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class RelationshipTypeAdvancedSearchOptionsData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Public Properties
    /// <summary>
    /// Each flag is nullable, so an omitted element stays null and is kept distinct from an
    /// explicit false.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public bool? IsValidForPersonContact { get; set; }

    [DataMember(Order = 1, IsRequired = false)]
    public bool? IsValidForCompanyContact { get; set; }

    [DataMember(Order = 1, IsRequired = false)]
    public bool? IsValidForPersonRelatedContact { get; set; }

    [DataMember(Order = 1, IsRequired = false)]
    public bool? IsValidForCompanyRelatedContact { get; set; }

    [DataMember(Order = 1, IsRequired = false)]
    public bool? OnlyTypesCurrentUserCanCreate { get; set; }

    [DataMember(Order = 1, IsRequired = false)]
    public bool? OnlyKeyRelationshipTypes { get; set; }
    #endregion

    #region Public Methods

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      // The order here follows the property declarations, not the alphabetical order in which the
      // serializer writes these Order 1 members.
      StringBuilderTools.Append( sb, IsValidForPersonContact,          "IsValidForPersonContact",         BracketIndicator.WithBrackets );
      StringBuilderTools.Append( sb, IsValidForCompanyContact,         "IsValidForCompanyContact",        BracketIndicator.WithBrackets );
      StringBuilderTools.Append( sb, IsValidForPersonRelatedContact,   "IsValidForPersonRelatedContact",  BracketIndicator.WithBrackets );
      StringBuilderTools.Append( sb, IsValidForCompanyRelatedContact,  "IsValidForCompanyRelatedContact", BracketIndicator.WithBrackets );
      StringBuilderTools.Append( sb, OnlyTypesCurrentUserCanCreate,    "OnlyTypesCurrentUserCanCreate",   BracketIndicator.WithBrackets );
      StringBuilderTools.Append( sb, OnlyKeyRelationshipTypes,         "OnlyKeyRelationshipTypes",        BracketIndicator.WithBrackets );
      return sb.ToString();   
    }
    #endregion
  }
}
