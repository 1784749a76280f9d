/*
 * Maps a dotted project attribute name to a SearchAttribute. Parse compares the name, ignoring
 * case, with a fixed list of project fields, bare or prefixed with "Project". For three-word
 * names, it hands off to the nested member-role and member creators or to custom fields, chosen by
 * the second word. Anything else raises InvalidSearchAttribute. Each property getter builds a new
 * SearchAttribute on every read, mostly in the Project domain with m_attributePath as its path.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Exceptions;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    /// <summary>
    /// Unlike the contact creators, there is no null-returning TryGetAttribute stage. Lookup is a
    /// single chain that either matches or throws.
    /// </summary>
    public class ProjectSearchExpressionCreator : ISearchExpressionCreator
    {
        /// <summary>
        /// This is the prefix accepted before attribute names and the root of every path this
        /// creator builds. The nested creators append ".ProjectMemberRole", ".Member" or ".Fields"
        /// to it.
        /// </summary>
        protected string m_attributePath = "Project";

        /// <summary>
        /// Being static, Parse builds its own default creator, so the accepted prefix is always
        /// "Project". A derived instance that calls GetAttribute still reaches this lookup unless
        /// GetAttribute is overridden, as AccountPlanSearchExpressionCreator does.
        /// </summary>
        public static SearchAttribute Parse(string AttributeName)
        {
            // The split is used only by the three-word branches. For example,
            // "Project.Member.LastName" gives three words with "Member" at index 1. The first word
            // is not checked against "Project".
            string[] attributeNameWords = AttributeName.Split('.');
            SearchAttribute returnValue = null;

            ProjectSearchExpressionCreator writer = new ProjectSearchExpressionCreator();
            string moduleName = writer.m_attributePath;

            // The true argument makes the match ignore case. "id" and "Project.Id" both select Id.
            if (string.Compare(AttributeName, "Id", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".Id", true) == 0)
            {
                returnValue = writer.Id.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "Name", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".Name", true) == 0)
            {
                returnValue = writer.Name.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "IsFrequentlyUsed", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".IsFrequentlyUsed", true) == 0)
            {
                returnValue = writer.IsFrequentlyUsed.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "ProjectNumber", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".ProjectNumber", true) == 0)
            {
                returnValue = writer.ProjectNumber.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "PrimaryProjectTypeId", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".PrimaryProjectTypeId", true) == 0)
            {
                returnValue = writer.PrimaryProjectTypeId.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "ProjectTypeId", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".ProjectTypeId", true) == 0)
            {
                returnValue = writer.ProjectTypeId.GetSearchAttribute();
            }
            else if (attributeNameWords.Length > 2 && string.Compare(attributeNameWords[1], "ProjectMemberRole", true) == 0)
            {
                // The full name goes to a new member-role creator rooted at
                // "Project.ProjectMemberRole", which resolves the rest.
                returnValue = writer.ProjectMemberRole.Parse(AttributeName);
            }
            else if (attributeNameWords.Length > 2 && string.Compare(attributeNameWords[1], "Member", true) == 0)
            {
                // Member is a contact creator with module "Project.Member", so
                // "Project.Member.FirstName" matches its "Project.Member.FirstName" form.
                // "Project.Member.Fields.Region" resolves as a contact additional field named
                // "Region".
                returnValue = writer.Member.Parse(AttributeName);
            }
            else if (attributeNameWords.Length > 2 && string.Compare(attributeNameWords[1], "Fields", true) == 0)
            {
                // The third word becomes the field name. "Project.Fields.Budget" gives attribute
                // name "Budget" with path "Project.Fields" and domain ProjectFields, and any
                // further words are ignored, so "Project.Fields.A.B" gives "A". Overwriting the
                // name is local, because Fields returns a new attribute.
                returnValue = writer.Fields.GetSearchAttribute();
                returnValue.AttributeName = attributeNameWords[2];
            }
            else if (string.Compare(AttributeName, "ClientNumber", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".ClientNumber", true) == 0)
            {
                returnValue = writer.ClientNumber.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "FeesUnitOfMeasure", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".FeesUnitOfMeasure", true) == 0)
            {
                returnValue = writer.FeesUnitOfMeasure.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "SizeUnitOfMeasure", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".SizeUnitOfMeasure", true) == 0)
            {
                returnValue = writer.SizeUnitOfMeasure.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "TrueExpression", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".TrueExpression", true) == 0)
            {
                // For the two special names, the attribute is taken from a complete expression,
                // because those properties return a SearchExpression rather than a helper.
                returnValue = writer.TrueExpression.SearchAttribute;
            }
            else if (string.Compare(AttributeName, "FalseExpression", true) == 0 ||
             string.Compare(AttributeName, moduleName + ".FalseExpression", true) == 0)
            {
                returnValue = writer.FalseExpression.SearchAttribute;
            }
            else
            {
                // The rejected name is passed as the exception's parameter.
                throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
            }

            return returnValue;
        }

        /// <summary>
        /// GetAttribute is virtual, so a subclass can replace how names are resolved. Here it
        /// forwards to the static Parse.
        /// </summary>
        public virtual SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }
      
        //  it is a special attribute used to write a expression to find true
        public SearchExpression TrueExpression
        {
            // Each read builds a new IsEqualTo expression with an empty value. Here the attribute
            // name is the literal "TrueExpression", in the Project domain.
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "TrueExpression";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_attributePath;

                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchattribute, "");
            }
        }
        //  it is a special attribute used to write a expression to find false
        public SearchExpression FalseExpression
        {
            // This mirrors TrueExpression, using the literal name "FalseExpression".
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "FalseExpression";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_attributePath;

                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchattribute, "");
            }
        }

        /// <summary>
        /// The Id attribute is DomainId-typed, so its helper compares domain identifiers.
        /// </summary>
        public DomainIdExpressionHelper Id
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "Id";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.DomainId;
                searchattribute.AttributePath = m_attributePath;

                return new DomainIdExpressionHelper(searchattribute);
            }
        }
        public StringExpressionHelper Name
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "Name";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_attributePath;

                return new StringExpressionHelper(searchattribute);
            }
        }
        /// <summary>
        /// IsFrequentlyUsed is BoolType, and its helper builds boolean comparisons.
        /// </summary>
        public BoolExpressionHelper IsFrequentlyUsed
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "IsFrequentlyUsed";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.BoolType;
                searchattribute.AttributePath = m_attributePath;

                return new BoolExpressionHelper(searchattribute);
            }
        }
        public StringExpressionHelper ProjectNumber
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "ProjectNumber";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_attributePath;

                return new StringExpressionHelper(searchattribute);
            }
        }
        /// <summary>
        /// PrimaryProjectTypeId stays in the Project domain, unlike ProjectTypeId below.
        /// </summary>
        public DomainIdExpressionHelper PrimaryProjectTypeId
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "PrimaryProjectTypeId";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.DomainId;
                searchattribute.AttributePath = m_attributePath;

                return new DomainIdExpressionHelper(searchattribute);
            }
        }
        /// <summary>
        /// ProjectTypeId is the one attribute here in the AppliedProjectType domain; the other
        /// direct attributes use Project.
        /// </summary>
        public DomainIdExpressionHelper ProjectTypeId
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.AppliedProjectType;
                searchattribute.AttributeName = "ProjectTypeId";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.DomainId;
                searchattribute.AttributePath = m_attributePath;

                return new DomainIdExpressionHelper(searchattribute);
            }
        }

        /// <summary>
        /// Every read returns a new creator rooted at "Project.ProjectMemberRole".
        /// </summary>
        public ProjectMemberRoleSearchExpressionCreatorBase ProjectMemberRole
        {
            get { return new ProjectMemberRoleSearchExpressionCreatorBase(m_attributePath + ".ProjectMemberRole"); }
        }
        public StringExpressionHelper ClientNumber
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "ClientNumber";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_attributePath;

                return new StringExpressionHelper(searchattribute);
            }
        }
        /// <summary>
        /// FeesUnitOfMeasure and SizeUnitOfMeasure are DomainId-typed, so both are compared by
        /// identifier rather than by text.
        /// </summary>
        public DomainIdExpressionHelper FeesUnitOfMeasure
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "FeesUnitOfMeasure";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.DomainId;
                searchattribute.AttributePath = m_attributePath;

                return new DomainIdExpressionHelper(searchattribute);
            }
        }

        public DomainIdExpressionHelper SizeUnitOfMeasure
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.Project;
                searchattribute.AttributeName = "SizeUnitOfMeasure";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.DomainId;
                searchattribute.AttributePath = m_attributePath;

                return new DomainIdExpressionHelper(searchattribute);
            }
        }

        /// <summary>
        /// Every read returns a new contact creator with module "Project.Member". Its
        /// m_SearchDomain keeps the default value, because the constructor that takes only a module
        /// is used.
        /// </summary>
        public ContactSearchExpressionWithAdditionalFieldsCreatorBase Member
        {
            get { return new ContactSearchExpressionWithAdditionalFieldsCreatorBase(m_attributePath + ".Member"); }
        }

        /// <summary>
        /// The domain is fixed to ProjectFields with path "Project.Fields". During lookup, Parse
        /// replaces the placeholder name "Fields" with the third word of the dotted name.
        /// </summary>
        public FieldExpressionHelper Fields
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.ProjectFields;
                searchattribute.AttributeName = "Fields";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.FieldType;
                searchattribute.AttributePath = m_attributePath+".Fields";

                return new FieldExpressionHelper(searchattribute);
            }
        }
    }
}
