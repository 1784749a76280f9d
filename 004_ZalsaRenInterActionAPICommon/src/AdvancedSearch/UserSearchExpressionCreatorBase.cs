/*
 * Maps user attribute names to SearchAttribute descriptors and provides typed helper properties
 * for building user search expressions. Parse runs a case-insensitive comparison chain over each
 * bare and module-qualified name and reads the descriptor from this instance's properties. It
 * throws InvalidSearchAttribute for anything unknown. GetAttribute forwards to Parse and is
 * virtual. UserSearchExpressionCreator hides Parse with a static version that always uses a
 * default-module base instance, and routes GetAttribute through it. Every getter builds a fresh
 * descriptor on each access.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    #region UserSearchExpressionCreatorBase Class

	public class UserSearchExpressionCreatorBase : ISearchExpressionCreator
	{	
		#region constructor
		/// <summary>
		/// Qualifier for attribute names and the AttributePath of every descriptor. It defaults to
		/// "User".
		/// </summary>
		protected string m_module = "User";
		public UserSearchExpressionCreatorBase()
		{			
		}

		/// <summary>
		/// Overrides the module. Both the accepted qualified names and the descriptor paths change
		/// with it.
		/// </summary>
		public UserSearchExpressionCreatorBase( string Module )
		{
			m_module = Module;
		}
		#endregion
		
		
		#region method to parse attribute names
		/// <summary>
		/// For example, under the default module "user.firstname" and "FirstName" both return the
		/// FirstName descriptor, whose path is "User". With a module of "Owner", "Owner.FirstName"
		/// matches and "User.FirstName" throws.
		/// </summary>
		public SearchAttribute Parse(string AttributeName)
		{
			SearchAttribute searchExpressionAttribute = null;
			
			// The first matching branch wins. All names are distinct, so reordering does not
			// change results. A new attribute needs both a branch here and a property below.
			if ( string.Compare( AttributeName, "Id", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".Id", true ) == 0 )
			{
				// Descriptors come straight from this instance, so they carry its m_module.
				searchExpressionAttribute = this.Id.GetSearchAttribute();
			}			
			else if ( string.Compare( AttributeName, "AccountName", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".AccountName", true ) == 0 )
			{
				searchExpressionAttribute = this.AccountName.GetSearchAttribute();
			}			
			else if ( string.Compare( AttributeName, "FirstName", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".FirstName", true ) == 0 )
			{
				searchExpressionAttribute = this.FirstName.GetSearchAttribute();
			}			
			else if ( string.Compare( AttributeName, "LastName", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".LastName", true ) == 0 )
			{
				searchExpressionAttribute = this.LastName.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "IsActive", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".IsActive", true ) == 0 )
			{
				searchExpressionAttribute = this.IsActive.GetSearchAttribute();
			}			
			else if ( string.Compare( AttributeName, "IsProfessional", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".IsProfessional", true ) == 0 )
			{
				searchExpressionAttribute = this.IsProfessional.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "ContactId", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".ContactId", true ) == 0 )
			{
				searchExpressionAttribute = this.ContactId.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "GroupId", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".GroupId", true ) == 0 )
			{
				// GroupId is matched like the others, but its descriptor is tagged with the Group
				// domain rather than User.
				searchExpressionAttribute = this.GroupId.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "IsProcessSpecific", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".IsProcessSpecific", true ) == 0 )
			{
				searchExpressionAttribute = this.IsProcessSpecific.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "IsAssociatedToContact", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".IsAssociatedToContact", true ) == 0 )
			{
				searchExpressionAttribute = this.IsAssociatedToContact.GetSearchAttribute();
			}
			else if ( string.Compare( AttributeName, "TrueExpression", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".TrueExpression", true ) == 0 )
			{
				// True and false pseudo-attributes are read from their SearchExpression, which
				// exposes the descriptor it was built with.
				searchExpressionAttribute = this.TrueExpression.SearchAttribute;
			}
			else if ( string.Compare( AttributeName, "FalseExpression", true ) == 0 ||
				string.Compare( AttributeName, m_module + ".FalseExpression", true ) == 0 )
			{
				searchExpressionAttribute = this.FalseExpression.SearchAttribute;
			}
			else
			{
				// Null never equals any compared string, so null and unknown names both end in
				// this exception, which carries the name as its parameter.
				throw new ErrorCodeWithParametersCommonException( ErrorCode.InvalidSearchAttribute, new object[] { AttributeName } );
			}

			return searchExpressionAttribute;
		}
		#endregion
		
		
		#region Extended method to parse attribute names
		/// <summary>
		/// Virtual; UserSearchExpressionCreator overrides it to go through its static Parse.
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
				// empty value. FalseExpression differs only in the name.
				SearchAttribute trueSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "TrueExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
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
				SearchAttribute falseSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "FalseExpression", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
				return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, falseSearchAttribute, "");
			}
		}
		#endregion

		#region Id
		///<summary>
		/// A domain object identifier.
		///</summary>
		public DomainIdExpressionHelper Id
		{
			get
			{
				// Id and ContactId are DomainId attributes in the User domain.
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "Id", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_module };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region AccountName
		///<summary>
		/// The actual value that is used by the operating system to identify a User's account on the server..
		///</summary>
		public StringExpressionHelper AccountName
		{
			get
			{
				// AccountName, FirstName and LastName are string attributes wrapped in
				// StringExpressionHelper.
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "AccountName", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
				return new StringExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region FirstName
		///<summary>
		/// A User's first name.
		///</summary>
		public StringExpressionHelper FirstName
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "FirstName", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
				return new StringExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region LastName
		///<summary>
		/// A User's last name.
		///</summary>
		public StringExpressionHelper LastName
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "LastName", AttributeType = SearchAttributeTypeIndicator.StringType, AttributePath = m_module };
				return new StringExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region ContactId
		///<summary>
		/// The identifier of a contact associated with a User.
		///</summary>
		public DomainIdExpressionHelper ContactId
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "ContactId", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_module };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region GroupId
		///<summary>
		/// A domain object identifier.
		///</summary>
		public DomainIdExpressionHelper GroupId
		{
			get
			{
				// Unlike the other user attributes, this one is stamped with the Group domain
				// while still using this creator's module as its path.
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.Group, AttributeName = "GroupId", AttributeType = SearchAttributeTypeIndicator.DomainId, AttributePath = m_module };
				return new DomainIdExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region IsActive
		///<summary>
		/// Is this user account active.
		///</summary>
		public BoolExpressionHelper IsActive
		{
			get
			{
				// IsActive and the other Is attributes are bool-typed and wrapped in
				// BoolExpressionHelper.
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "IsActive", AttributeType = SearchAttributeTypeIndicator.BoolType, AttributePath = m_module };
				return new BoolExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region IsProcessSpecific
		///<summary>
		/// Is this user account process specific.
		///</summary>
		public BoolExpressionHelper IsProcessSpecific
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "IsProcessSpecific", AttributeType = SearchAttributeTypeIndicator.BoolType, AttributePath = m_module };
				return new BoolExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region IsProfessional
		///<summary>
		/// Is this user account a professional account.
		///</summary>
		public BoolExpressionHelper IsProfessional
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "IsProfessional", AttributeType = SearchAttributeTypeIndicator.BoolType, AttributePath = m_module };
				return new BoolExpressionHelper(localSearchAttribute);
			}
		}
		#endregion

		#region IsAssociatedToContact
		///<summary>
		/// Is this user account associated to a contact.
		///</summary>
		public BoolExpressionHelper IsAssociatedToContact
		{
			get
			{
				SearchAttribute localSearchAttribute = new SearchAttribute() { AttributeDomainType = SearchDomainTypeIndicator.User, AttributeName = "IsAssociatedToContact", AttributeType = SearchAttributeTypeIndicator.BoolType, AttributePath = m_module };
				return new BoolExpressionHelper(localSearchAttribute);
			}
		}
		#endregion
		
	}
	#endregion

	#region UserSearchExpressionCreator Class
	/// <summary>
	/// Declares no constructor, so instances use the default "User" module. Its lookups match the
	/// base class under that module.
	/// </summary>
	public class UserSearchExpressionCreator : UserSearchExpressionCreatorBase
	{
		/// <summary>
		/// Static, so it can be called without an instance. It parses against a new default-module
		/// base creator; for example, Parse("User.LastName") returns the LastName descriptor with
		/// path "User".
		/// </summary>
		public static new SearchAttribute Parse(string AttributeName)
		{
			return new UserSearchExpressionCreatorBase().Parse(AttributeName);
		}
		/// <summary>
		/// The unqualified Parse here binds to the static hiding method. Calls through
		/// ISearchExpressionCreator or a base-typed reference therefore use the default "User"
		/// module.
		/// </summary>
		public override SearchAttribute GetAttribute(string AttributeName)
		{
			return Parse(AttributeName);
		}
	}
	#endregion
}
