/*
 * Resolves relationship type attribute names to SearchAttribute descriptors and exposes helper
 * properties for building expressions over them. Parse matches the name case-insensitively against
 * each bare and module-qualified form. It reads every descriptor, including the true and false
 * pseudo-attributes, from a second creator with the same module. GetAttribute is a virtual
 * forwarder to Parse. The real attributes use the RelationshipPerspective domain, while the true
 * and false pseudo-attributes use Relationship.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    #region RelationshipTypeSearchExpressionCreatorBase Class

	public class RelationshipTypeSearchExpressionCreatorBase : ISearchExpressionCreator
	{	
		#region constructor
		/// <summary>
		/// Qualifier accepted before attribute names and stored as the AttributePath of each
		/// descriptor. It defaults to "RelationshipType".
		/// </summary>
		protected string m_module = "RelationshipType";
		public RelationshipTypeSearchExpressionCreatorBase()
		{			
		}

		public RelationshipTypeSearchExpressionCreatorBase( string Module )
		{
			m_module = Module;
		}
		#endregion

		#region method to parse attribute names		
		/// <summary>
		/// Under the default module, "RelationshipType.Name", "name" and "NAME" all return the Name
		/// descriptor. "Relationship.Name" matches neither form and throws. CategoryName is checked
		/// by its full name, so a name such as "Category" is rejected.
		/// </summary>
		public SearchAttribute Parse(string AttributeName)
		{
			// This copy shares only the module string with this instance, so descriptors from it
			// equal those this instance would build.
			RelationshipTypeSearchExpressionCreatorBase SearchExpressionAttribute = new RelationshipTypeSearchExpressionCreatorBase(this.m_module);			
			SearchAttribute searchExpressionAttribute = null;
			
			if ( string.Compare( AttributeName, "Id", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".Id", true ) == 0 )
			{
				searchExpressionAttribute = SearchExpressionAttribute.Id.GetSearchAttribute();
			}			
			else if ( string.Compare( AttributeName, "Name", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".Name", true ) == 0 )
			{
				searchExpressionAttribute = SearchExpressionAttribute.Name.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "IsActive", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".IsActive", true ) == 0 )
			{
				searchExpressionAttribute = SearchExpressionAttribute.IsActive.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "CategoryName", true) == 0 ||
				string.Compare( AttributeName, m_module + ".CategoryName", true ) == 0 )
			{
				searchExpressionAttribute = SearchExpressionAttribute.CategoryName.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "TrueExpression", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".TrueExpression", true ) == 0 )
			{
				// Unlike the other creators in this namespace, even the pseudo-attributes are
				// taken from the copy. The result is the same because the getters depend only on
				// m_module.
				searchExpressionAttribute = SearchExpressionAttribute.TrueExpression.SearchAttribute;
			}
			else if ( string.Compare( AttributeName, "FalseExpression", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".FalseExpression", true ) == 0 )
			{
				searchExpressionAttribute = SearchExpressionAttribute.FalseExpression.SearchAttribute;
			}
			else
			{
				// Null and unmatched names reach this branch, because string.Compare orders null
				// before any string and so never returns 0 here.
				throw new ErrorCodeWithParametersCommonException( ErrorCode.InvalidSearchAttribute, new object[] { AttributeName } );
			}

			return searchExpressionAttribute;
		}
		/// <summary>
		/// Virtual so a subclass can substitute its own lookup. Direct calls to Parse still use the
		/// chain above.
		/// </summary>
		public virtual SearchAttribute GetAttribute(string AttributeName)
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
				// The pseudo-attributes are tagged with the Relationship domain, not the
				// RelationshipPerspective domain used by the real attributes below.
				SearchAttribute trueSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Relationship, AttributeName = "TrueExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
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
				SearchAttribute falseSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Relationship, AttributeName = "FalseExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
				return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, falseSearchAttribute, "");
			}
		}
		#endregion

		#region RelationshipTypeSearchExpressionAttributes

        #region Id
        ///<summary>
        /// A domain object identifier.
        ///<remarks>
        /// A domain object identifier.
        ///</remarks>
        ///</summary>
        public DomainIdExpressionHelper Id
        {
            get
            {
                // Domain id attribute under RelationshipPerspective, with the module as its path.
                SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.RelationshipPerspective, AttributeName = "Id", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_module };
                return new DomainIdExpressionHelper(localSearchAttribute);
            }
        }
        #endregion

        #region Name
        ///<summary>
        /// The full name of the relationship.
        ///<remarks>
        /// The full name of the relationship.
        ///</remarks>
        ///</summary>
        public StringExpressionHelper Name
        {
            get
            {
                SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.RelationshipPerspective, AttributeName = "Name", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
                return new StringExpressionHelper(localSearchAttribute);
            }
        }
        #endregion

        #region CategoryName
        ///<summary>
        /// The full name of the relationship category this relationship type belongs to.
        ///</summary>
        public StringExpressionHelper CategoryName
        {
            get
            {
                // CategoryName is a plain string attribute, so it supports the
                // StringExpressionHelper operations such as BeginsWith and Contains.
                SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.RelationshipPerspective, AttributeName = "CategoryName", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
                return new StringExpressionHelper(localSearchAttribute);
            }
        }
        #endregion

        #region IsActive
        ///<summary>
        /// Is this row active.
        ///<remarks>
        /// Is this row active.
        ///</remarks>
        ///</summary>
        public BoolExpressionHelper IsActive
        {
            get
            {
                // Bool-typed, so only BoolExpressionHelper operations apply to it.
                SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.RelationshipPerspective, AttributeName = "IsActive", AttributeType = SearchAttributeTypeIndicator.BoolType, AttributePath = m_module };
                return new BoolExpressionHelper(localSearchAttribute);
            }
        }
        #endregion
		#endregion

	}
	#endregion

}
