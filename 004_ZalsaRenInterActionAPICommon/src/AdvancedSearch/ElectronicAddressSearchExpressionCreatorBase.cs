/*
 * Maps attribute names, bare or prefixed with the creator's attribute path, to SearchAttribute
 * descriptors for electronic address searches, and exposes typed helper properties from which
 * callers build search expressions. Parse tests the name against each known attribute in turn,
 * ignoring case, and takes the descriptor from the matching property. GetAttribute is the
 * interface entry point and only forwards to Parse. Every property getter builds a new
 * SearchAttribute on each access, stamped with the ElectronicAddress domain and the current path,
 * so the path string is the only state shared between members.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    #region ElectronicAddressSearchExpressionCreatorBase Class

	public class ElectronicAddressSearchExpressionCreatorBase : ISearchExpressionCreator
	{
		#region constructor
		/// <summary>
		/// Prefix that qualified names must carry in Parse, and the AttributePath recorded on every
		/// SearchAttribute built here. It defaults to "ElectronicAddress".
		/// </summary>
		protected string m_attributePath = "ElectronicAddress";
		public ElectronicAddressSearchExpressionCreatorBase()
		{			
		}

		/// <summary>
		/// Lets the same attributes be reused under another path. The value is stored as given;
		/// with a null path the qualified forms become ".TypeId" and so on, because string
		/// concatenation treats null as empty.
		/// </summary>
		public ElectronicAddressSearchExpressionCreatorBase(string attributePath)
		{
			m_attributePath = attributePath;
		}
		#endregion

		#region method to parse attribute names		
		/// <summary>
		/// Accepts the bare name or the path-qualified form, ignoring case. With the default path,
		/// "TypeId", "typeid" and "ElectronicAddress.TYPEID" all resolve to the TypeId descriptor.
		/// A null or unmatched name fails every comparison, because string.Compare orders null
		/// before any string. It then ends in an ErrorCodeWithParametersCommonException that
		/// carries InvalidSearchAttribute and the name.
		/// </summary>
		public SearchAttribute Parse(string attributeName)
		{
			// A second creator with the same path supplies the helper properties. Its getters
			// produce the same descriptors this instance would.
			ElectronicAddressSearchExpressionCreatorBase searchExpressionAttribute = new ElectronicAddressSearchExpressionCreatorBase(this.m_attributePath);			
			SearchAttribute _searchExpressionAttribute = null;

			if (string.Compare(attributeName, "AddressText", true) == 0 ||
				string.Compare(attributeName, m_attributePath + ".AddressText", true) == 0)
			{
				_searchExpressionAttribute = searchExpressionAttribute.AddressText.GetSearchAttribute();
			}			
			else if ( string.Compare(attributeName, "TypeId", true) == 0 ||
				string.Compare(attributeName, m_attributePath + ".TypeId", true) == 0)
			{
				_searchExpressionAttribute = searchExpressionAttribute.TypeId.GetSearchAttribute();
			}
			else if ( string.Compare(attributeName, "LocationTypeId", true ) == 0 ||
				string.Compare(attributeName, m_attributePath + ".LocationTypeId", true) == 0)
			{
				_searchExpressionAttribute = searchExpressionAttribute.LocationTypeId.GetSearchAttribute();			
			}
			else if ( string.Compare(attributeName, "TrueExpression", true ) == 0 ||
				string.Compare(attributeName, m_attributePath + ".TrueExpression", true) == 0)
			{
				// The true and false pseudo-attributes are read from the SearchExpression their
				// property builds, since they have no expression helper.
				_searchExpressionAttribute = this.TrueExpression.SearchAttribute;
			}
			else if ( string.Compare(attributeName, "FalseExpression", true) == 0 ||
				string.Compare(attributeName, m_attributePath + ".FalseExpression", true) == 0)
			{
				_searchExpressionAttribute = this.FalseExpression.SearchAttribute;
			}
			else
			{
				throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, new object[] { attributeName });
			}

			return _searchExpressionAttribute;
		}
		
		/// <summary>
		/// Not virtual here, so calls through the interface behave exactly like Parse.
		/// </summary>
		public SearchAttribute GetAttribute(string AttributeName)
		{
			return Parse(AttributeName);
		}
		#endregion


		#region TrueExpression
		///<summary>
		/// Item1 'true' value condition for A = 'True' expression
		///</summary>
		public SearchExpression TrueExpression
		{
			get
			{
				// Builds a fresh string-typed attribute named "TrueExpression" and pairs it with
				// IsEqualTo and an empty value. FalseExpression below differs only in the name.
				SearchAttribute trueSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.ElectronicAddress, AttributeName = "TrueExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_attributePath };
				return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, trueSearchAttribute, "");
			}
		}
		#endregion

		#region FalseExpression
		///<summary>
		/// Item0 'false' value condition for A = 'False' expression
		///</summary>
		public SearchExpression FalseExpression
		{
			get
			{
				SearchAttribute falseSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.ElectronicAddress, AttributeName = "FalseExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_attributePath };
				return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, falseSearchAttribute, "");
			}
		}
		#endregion

		#region AddressText
		///<summary>
		/// Electronic Address Text value
		///</summary>
		public StringExpressionHelper AddressText
		{
			get
			{
				// Text attributes use StringType wrapped in a StringExpressionHelper. The two id
				// attributes below use DomainId wrapped in a DomainIdExpressionHelper.
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.ElectronicAddress, AttributeName = "AddressText", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_attributePath };
				return new StringExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region TypeId
		///<summary>
		/// Electronic address type identifier associated with this electronic address.
		///</summary>
		public DomainIdExpressionHelper TypeId
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.ElectronicAddress, AttributeName = "TypeId", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_attributePath };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region LocationTypeId
		///<summary>
		/// Electronic address location type associated with this electronic address.
		///</summary>
		public DomainIdExpressionHelper LocationTypeId
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.ElectronicAddress, AttributeName = "LocationTypeId", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_attributePath };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion
		
	}
	#endregion
}
