/*
 * Resolves phone attribute names, bare or prefixed with the creator's path, to SearchAttribute
 * descriptors, and offers typed helper properties for building phone search expressions. Parse
 * walks a chain of case-insensitive comparisons and pulls the descriptor from the matching
 * property, or throws for an unknown name. GetAttribute only forwards to Parse. Each getter
 * creates a new SearchAttribute in the Phone domain on every access. The attribute type of that
 * SearchAttribute (string, domain id or bool) matches the helper class the getter returns.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    #region PhoneSearchExpressionCreatorBase Class

	public class PhoneSearchExpressionCreatorBase : ISearchExpressionCreator
	{	
		#region constructor
		/// <summary>
		/// Prefix for qualified names and the AttributePath written into every descriptor. It
		/// defaults to "Phone".
		/// </summary>
		protected string m_AttributePath = "Phone";
		public PhoneSearchExpressionCreatorBase()
		{			
		}

		/// <summary>
		/// Replaces the default path. Qualified names and descriptors then use this value instead
		/// of "Phone".
		/// </summary>
		public PhoneSearchExpressionCreatorBase( string attributePath )
		{
			m_AttributePath = attributePath;
		}
		#endregion
		
		#region method to parse attribute names		
		/// <summary>
		/// Each attribute matches either its bare name or path + "." + name, with case ignored.
		/// With the default path, "phone.extension" and "Extension" both yield the Extension
		/// descriptor. With a path of "Contact.Phone", "Contact.Phone.Number" matches but
		/// "Phone.Number" does not.
		/// </summary>
		public SearchAttribute Parse(string attributeName)
		{
			// The helper properties are read from a new creator built with this instance's path.
			// Its descriptors therefore match what this instance would produce.
			PhoneSearchExpressionCreatorBase SearchExpressionAttribute = new PhoneSearchExpressionCreatorBase(this.m_AttributePath);			
			SearchAttribute _searchExpressionAttribute = null;
			
			// Branches are tested top to bottom and the first match wins. The names are distinct,
			// so the order does not change the result. An attribute without its own branch here is
			// rejected even if a property for it exists below.
			if ( string.Compare( attributeName, "Number", true ) == 0 ||
				string.Compare( attributeName, m_AttributePath + ".Number", true ) == 0 )
			{
				_searchExpressionAttribute = SearchExpressionAttribute.Number.GetSearchAttribute();
			}			
			else if ( string.Compare( attributeName, "LocationTypeId", true ) == 0 ||
				string.Compare( attributeName, m_AttributePath + ".LocationTypeId", true ) == 0 )
			{
				_searchExpressionAttribute = SearchExpressionAttribute.LocationTypeId.GetSearchAttribute();
			}
			else if ( string.Compare( attributeName, "TypeId", true ) == 0 ||
				string.Compare( attributeName, m_AttributePath + ".TypeId", true ) == 0 )
			{
				_searchExpressionAttribute = SearchExpressionAttribute.TypeId.GetSearchAttribute();
			}
			else if ( string.Compare( attributeName, "Extension", true ) == 0 ||
				string.Compare( attributeName, m_AttributePath + ".Extension", true ) == 0 )
			{
				_searchExpressionAttribute = SearchExpressionAttribute.Extension.GetSearchAttribute();
			}
			else if ( string.Compare( attributeName, "IsGlobal", true ) == 0 ||
				string.Compare( attributeName, m_AttributePath + ".IsGlobal", true ) == 0 )
			{
				_searchExpressionAttribute = SearchExpressionAttribute.IsGlobal.GetSearchAttribute();
			}
			else if ( string.Compare( attributeName, "FolderId", true ) == 0 ||
				string.Compare( attributeName, m_AttributePath + ".FolderId", true ) == 0 )
			{
				_searchExpressionAttribute = SearchExpressionAttribute.FolderId.GetSearchAttribute();
			}
			else if ( string.Compare( attributeName, "TrueExpression", true ) == 0 ||
				string.Compare( attributeName, m_AttributePath + ".TrueExpression", true ) == 0 )
			{
				// True and false pseudo-attributes come from this instance's SearchExpression
				// properties rather than from an expression helper.
				_searchExpressionAttribute = this.TrueExpression.SearchAttribute;
			}
			else if ( string.Compare( attributeName, "FalseExpression", true ) == 0 ||
				string.Compare( attributeName, m_AttributePath + ".FalseExpression", true ) == 0 )
			{
				_searchExpressionAttribute = this.FalseExpression.SearchAttribute;
			}
			else
			{
				// Unknown or null names end here, and the offending name is passed as the error's
				// only parameter.
				throw new ErrorCodeWithParametersCommonException( ErrorCode.InvalidSearchAttribute, new object[] { attributeName } );
			}

			return _searchExpressionAttribute;
		}
		/// <summary>
		/// Not virtual in this class, so it returns exactly what Parse returns.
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
				// Fresh string-typed attribute named "TrueExpression", compared with IsEqualTo
				// against an empty value. FalseExpression differs only in the name.
				SearchAttribute trueSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Phone, AttributeName = "TrueExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_AttributePath };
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
				SearchAttribute falseSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Phone, AttributeName = "FalseExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_AttributePath };
				return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, falseSearchAttribute, "");
			}
		}
		#endregion

		#region Number
		///<summary>
		/// Phone number.
		///</summary>
		public StringExpressionHelper Number
		{
			get
			{
				// Number and Extension are string attributes, so callers get
				// StringExpressionHelper operations for them.
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Phone, AttributeName = "Number", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_AttributePath };
				return new StringExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region LocationTypeId
		///<summary>
		/// Phone location type associated with this phone.
		///</summary>
		public DomainIdExpressionHelper LocationTypeId
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Phone, AttributeName = "LocationTypeId", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_AttributePath };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region TypeId
		///<summary>
		/// Phone numnber type associated with this phone.
		///</summary>
		public DomainIdExpressionHelper TypeId
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Phone, AttributeName = "TypeId", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_AttributePath };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region Extension
		///<summary>
		/// Phone extension number.
		///</summary>
		public StringExpressionHelper Extension
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Phone, AttributeName = "Extension", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_AttributePath };
				return new StringExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region IsGlobal
		///<summary>
		/// Determines if the phone number is global or local.
		///</summary>
		public BoolExpressionHelper IsGlobal
		{
			get
			{
				// IsGlobal is the only bool-typed phone attribute and is wrapped in a
				// BoolExpressionHelper.
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Phone, AttributeName = "IsGlobal", AttributeType = SearchAttributeTypeIndicator.BoolType, AttributePath = m_AttributePath };
				return new BoolExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region FolderId
		///<summary>
		/// Folder in which this phone object is stored.
		///</summary>
		public DomainIdExpressionHelper FolderId
		{
			get
			{
				// FolderId, like TypeId and LocationTypeId, is a DomainId attribute in the Phone
				// domain.
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Phone, AttributeName = "FolderId", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_AttributePath };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion
		
	}
	#endregion
}
