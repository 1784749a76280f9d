/*
 * Contact advanced-search request pairing an optional compound expression string with nested
 * contact options. ToString writes both, with labels, through StringBuilderTools.
 */
using System.Linq;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common.Logging;

namespace ZalsaRen.InterAction.API.Transport.Requests{
[DataContract(Name = "ContactAdvancedSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
public class ContactAdvancedSearchCriteriaData : TransportDataObject{
	#region Serialized Properties
  #region Client Defined Expression Elements
	[DataMember( Order = 1, IsRequired = false )]
	public string CompoundSearchExpressionData { get; set; }
	#endregion
	
	[DataMember(Order = 1, IsRequired = false)]
	public ContactAdvancedSearchOptionsData ContactSearchOptionsData { get; set; }
	#endregion

	#region Public Methods
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
    // The labels differ from the property names. Log text shows ServerCompoundSearchExpression and
    // ServerContactSearchOptions, while serialized elements use the property names.
    StringBuilderTools.Append( sb, CompoundSearchExpressionData, "ServerCompoundSearchExpression" );
    StringBuilderTools.Append( sb, ContactSearchOptionsData,     "ServerContactSearchOptions" );
    return sb.ToString();
	}
	#endregion
}
}
