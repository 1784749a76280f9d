/*
 * Root of the contact creator chain. It maps a case-insensitive attribute name, either bare or
 * prefixed with the module name, to a SearchAttribute for one of the core contact fields.
 * TryGetAttribute returns null on a miss, so derived creators can call it first and then try their
 * own names. Parse turns a miss into InvalidSearchAttribute. Each property getter builds a fresh
 * SearchAttribute from m_SearchDomain and m_module and wraps it in a typed expression helper,
 * which callers use either to write expressions or to fetch the attribute.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Exceptions;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    /// <summary>
    /// The four constructors let callers set the module prefix, the search domain, both, or
    /// neither. Every attribute this class produces carries those two values.
    /// </summary>
    public class ContactSearchExpressionCreatorBase : ISearchExpressionCreator
    {
        /// <summary>
        /// Only the two constructors that take a SearchDomain set this field; otherwise it keeps
        /// the enum's default value. Most getters copy it into AttributeDomainType, and CompanyId
        /// also compares it with NotSet.
        /// </summary>
        SearchDomainTypeIndicator m_SearchDomain;
        /// <summary>
        /// This prefix is accepted before attribute names and is stored as each attribute's
        /// AttributePath. Nested creators are given longer values such as "Project.Member".
        /// </summary>
        protected string m_module = "Contact";

        public ContactSearchExpressionCreatorBase()
        {
        }

        public ContactSearchExpressionCreatorBase(string Module)
        {
            m_module = Module;
        }

        public ContactSearchExpressionCreatorBase(SearchDomainTypeIndicator SearchDomain)
        {
            m_SearchDomain = SearchDomain;
        }

        public ContactSearchExpressionCreatorBase(SearchDomainTypeIndicator SearchDomain, string Module)
        {
            m_SearchDomain = SearchDomain;
            m_module = Module;
        }

        /// <summary>
        /// Names are compared ignoring case against both "Name" and m_module + ".Name". For
        /// example, with module "Project.Member", "project.member.lastname" selects LastName. A
        /// miss returns null instead of throwing, which lets the derived TryGetAttribute overrides
        /// add their own names afterwards.
        /// </summary>
        protected virtual SearchAttribute TryGetAttribute(string AttributeName)
        {
            SearchAttribute returnValue = null;

            if (string.Compare(AttributeName, "Id", true) == 0 ||
             string.Compare(AttributeName, m_module + ".Id", true) == 0)
            {
                returnValue = Id.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "FirstName", true) == 0 ||
             string.Compare(AttributeName, m_module + ".FirstName", true) == 0)
            {
                returnValue = FirstName.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "MiddleName", true) == 0 ||
             string.Compare(AttributeName, m_module + ".MiddleName", true) == 0)
            {
                returnValue = MiddleName.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "LastName", true) == 0 ||
             string.Compare(AttributeName, m_module + ".LastName", true) == 0)
            {
                returnValue = LastName.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "CompanyName", true) == 0 ||
             string.Compare(AttributeName, m_module + ".CompanyName", true) == 0)
            {
                returnValue = CompanyName.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "JobTitle", true) == 0 ||
             string.Compare(AttributeName, m_module + ".JobTitle", true) == 0)
            {
                returnValue = JobTitle.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "CompanyId", true) == 0 ||
             string.Compare(AttributeName, m_module + ".CompanyId", true) == 0)
            {
                returnValue = CompanyId.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "ContactEntityType", true) == 0 ||
             string.Compare(AttributeName, m_module + ".ContactEntityType", true) == 0)
            {
                returnValue = ContactEntityType.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "TrueExpression", true) == 0 ||
             string.Compare(AttributeName, m_module + ".TrueExpression", true) == 0)
            {
                // For the two special names, the attribute is taken from a complete expression,
                // because those properties return a SearchExpression rather than a helper.
                returnValue = TrueExpression.SearchAttribute;
            }
            else if (string.Compare(AttributeName, "FalseExpression", true) == 0 ||
             string.Compare(AttributeName, m_module + ".FalseExpression", true) == 0)
            {
                returnValue = FalseExpression.SearchAttribute;
            }
            
            return returnValue;
        }

        /// <summary>
        /// Parse is the throwing form of TryGetAttribute. It reports an unknown name with
        /// ErrorCode.InvalidSearchAttribute and includes the name in the exception.
        /// </summary>
        public virtual SearchAttribute Parse(string AttributeName)
        {
            SearchAttribute returnValue = TryGetAttribute(AttributeName);

            if (returnValue == null)
            {
                throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
            }

            return returnValue;
        }

        /// <summary>
        /// GetAttribute is virtual, so derived creators can replace how a name is resolved. Here it
        /// simply calls Parse.
        /// </summary>
        public virtual SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }


        // it is a special attribute used to write a expression to find true
        public SearchExpression TrueExpression
        {
            // Each read builds a new IsEqualTo expression whose value is an empty string. The
            // attribute name is SearchExpression.true_Expression, and the domain and path come
            // from this creator's fields.
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = m_SearchDomain;
                searchattribute.AttributeName = SearchExpression.true_Expression;
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_module;

                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchattribute, "");
            }
        }
        // it is a special attribute used to write a expression to find false
        public SearchExpression FalseExpression
        {
            // This mirrors TrueExpression, but uses SearchExpression.false_Expression as the
            // attribute name.
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = m_SearchDomain;
                searchattribute.AttributeName = SearchExpression.false_Expression;
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_module;

                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchattribute, "");
            }
        }

        /// <summary>
        /// The Id attribute is DomainId-typed, so its helper compares domain identifiers rather
        /// than text.
        /// </summary>
        public DomainIdExpressionHelper Id
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = m_SearchDomain;
                searchattribute.AttributeName = "Id";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.DomainId;
                searchattribute.AttributePath = m_module;

                return new DomainIdExpressionHelper(searchattribute);
            }
        }
        /// <summary>
        /// This is a plain StringType attribute, unlike LastName and CompanyName, which get the
        /// sounds-like type.
        /// </summary>
        public StringExpressionHelper FirstName
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = m_SearchDomain;
                searchattribute.AttributeName = "FirstName";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_module;

                return new StringExpressionHelper(searchattribute);
            }
        }
        public StringExpressionHelper MiddleName
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = m_SearchDomain;
                searchattribute.AttributeName = "MiddleName";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_module;

                return new StringExpressionHelper(searchattribute);
            }
        }

        /// <summary>
        /// LastName uses StringWithSoundsLikeType, and its helper is the sounds-like variant, so it
        /// supports more than plain string matching.
        /// </summary>
        public StringWithSoundsLikeExpressionHelper LastName
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = m_SearchDomain;
                searchattribute.AttributeName = "LastName";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringWithSoundsLikeType;
                searchattribute.AttributePath = m_module;

                return new StringWithSoundsLikeExpressionHelper(searchattribute);
            }
        }
        /// <summary>
        /// CompanyName is the other sounds-like attribute in this class, built the same way as
        /// LastName.
        /// </summary>
        public StringWithSoundsLikeExpressionHelper CompanyName
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = m_SearchDomain;
                searchattribute.AttributeName = "CompanyName";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringWithSoundsLikeType;
                searchattribute.AttributePath = m_module;

                return new StringWithSoundsLikeExpressionHelper(searchattribute);
            }
        }
        public DomainIdExpressionHelper CompanyId
        {
            get
            {
                // Domain Id of the company is of the Firm Contact type
                SearchDomainTypeIndicator companyDomainIndicator = SearchDomainTypeIndicator.FirmContact;

                // FirmContact is kept only while this creator's domain is NotSet; any other domain
                // replaces it. For example, a creator built with domain X gives CompanyId domain
                // X.
                if (m_SearchDomain != SearchDomainTypeIndicator.NotSet)
                {
                    companyDomainIndicator = m_SearchDomain;
                }

                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = companyDomainIndicator;
                searchattribute.AttributeName = "CompanyId";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.DomainId;
                searchattribute.AttributePath = m_module;

                return new DomainIdExpressionHelper(searchattribute);
            }
        }
        /// <summary>
        /// JobTitle is a plain StringType attribute in the creator's domain.
        /// </summary>
        public StringExpressionHelper JobTitle
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = m_SearchDomain;
                searchattribute.AttributeName = "JobTitle";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_module;

                return new StringExpressionHelper(searchattribute);
            }
        }
        /// <summary>
        /// This is EnumType, and the helper is typed by ContactEntityTypeIndicator, so values are
        /// given as that enum.
        /// </summary>
        public EnumExpressionHelper<ContactEntityTypeIndicator> ContactEntityType
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = m_SearchDomain;
                searchattribute.AttributeName = "ContactEntityType";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.EnumType;
                searchattribute.AttributePath = m_module;

                return new EnumExpressionHelper<ContactEntityTypeIndicator>(searchattribute);
            }
        }
    }
}
