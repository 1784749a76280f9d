/*
 * Turns project member role attribute names into SearchAttribute descriptors and exposes helpers
 * for building expressions on them. Parse compares the name, ignoring case, against each
 * attribute's bare and module-qualified form and reads the descriptor from this instance's own
 * properties. GetAttribute forwards to Parse and is virtual, so derived creators can replace the
 * lookup. Each property builds a new ProjectMemberRole-domain SearchAttribute whose path is
 * m_module.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    #region ProjectMemberRoleSearchExpressionCreatorBase Class

	public class ProjectMemberRoleSearchExpressionCreatorBase : ISearchExpressionCreator
	{	
		#region constructor
		/// <summary>
		/// Qualifier for attribute names and the AttributePath of every descriptor. It defaults to
		/// "ProjectMemberRole".
		/// </summary>
		protected string m_module = "ProjectMemberRole";
		public ProjectMemberRoleSearchExpressionCreatorBase()
		{			
		}

		public ProjectMemberRoleSearchExpressionCreatorBase( string Module )
		{
			m_module = Module;
		}
		#endregion
		
		
		#region method to parse attribute names
		/// <summary>
		/// For example, "projectmemberrole.contactid" and "ContactId" both resolve to the ContactId
		/// descriptor under the default module. Only Id, ContactId and the true and false
		/// pseudo-attributes are recognised.
		/// </summary>
		public SearchAttribute Parse(string AttributeName)
		{
			SearchAttribute searchExpressionAttribute = null;
			
			if ( string.Compare( AttributeName, "Id", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".Id", true ) == 0 )
			{
				// Reads directly from this instance, so the descriptor carries this creator's
				// m_module as its path.
				searchExpressionAttribute = this.Id.GetSearchAttribute();
			}			
			else if ( string.Compare( AttributeName, "ContactId", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".ContactId", true ) == 0 )
			{
				searchExpressionAttribute = this.ContactId.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "TrueExpression", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".TrueExpression", true ) == 0 )
			{
				searchExpressionAttribute = this.TrueExpression.SearchAttribute;
			}
			else if ( string.Compare( AttributeName, "FalseExpression", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".FalseExpression", true ) == 0 )
			{
				searchExpressionAttribute = this.FalseExpression.SearchAttribute;
			}
			else
			{
				// A null name never matches, because string.Compare treats null as less than any
				// string. Null and unknown names both fail here with InvalidSearchAttribute.
				throw new ErrorCodeWithParametersCommonException( ErrorCode.InvalidSearchAttribute, new object[] { AttributeName } );
			}

			return searchExpressionAttribute;
		}
		#endregion
		
		
		#region Extended method to parse attribute names
		/// <summary>
		/// Virtual so subclasses can change lookup. Callers that use Parse directly bypass any
		/// override.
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
				// Fresh string-typed "TrueExpression" attribute compared with IsEqualTo against an
				// empty value. The false variant differs only in its name.
				SearchAttribute trueSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.ProjectMemberRole, AttributeName = "TrueExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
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
				SearchAttribute falseSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.ProjectMemberRole, AttributeName = "FalseExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
				return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, falseSearchAttribute, "");
			}
		}
		#endregion

		#region Id
		///<summary>
		/// Project member role identifier.
		///</summary>
		public DomainIdExpressionHelper Id
		{
			get
			{
				// Both Id and ContactId are DomainId attributes in the ProjectMemberRole domain.
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.ProjectMemberRole, AttributeName = "Id", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_module };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region ContactId
		///<summary>
		/// Project role contact.
		///</summary>
		public DomainIdExpressionHelper ContactId
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.ProjectMemberRole, AttributeName = "ContactId", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_module };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion
		
	}
	#endregion

}
