/*
 * Builds the SearchExpression and SearchAttribute objects used by the advanced search.
 * FieldExpressionHelper writes a field definition id into the SearchAttribute it holds and pairs
 * it with an operator and its values. The relationship and folder creator classes expose
 * properties that each build a fresh SearchAttribute (domain type, name, value type, path) and
 * wrap it in a typed helper; their Parse methods turn a name string back into one of those
 * attributes or throw. ExpressionOperatorDecorator turns operator text into an
 * ExpressionOperatorIndicator, and CompoundSearchExpressionCreator folds several expressions into
 * one left-nested compound joined by a single logical operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
   /// <summary>
   /// Builds comparison expressions on fields chosen by a DomainId. Every method writes the id's
   /// string form into the one SearchAttribute held by the instance and passes that same instance
   /// to the new SearchExpression. A later call on the same helper therefore overwrites
   /// AttributeName on the object that earlier expressions were given.
   /// </summary>
   public class FieldExpressionHelper
    {
        /// <summary>
        /// Supplied by the constructor and reused by every builder method and by
        /// GetSearchAttribute; it is never replaced after construction.
        /// </summary>
        protected SearchAttribute m_searchAttribute;

        /// <summary>
        /// Leaves m_searchAttribute null, so any builder method called on an instance made this way
        /// dereferences null on its first line and throws NullReferenceException.
        /// </summary>
        public FieldExpressionHelper() { }

        /// <summary>
        /// Keeps the caller's attribute object rather than a copy, so the builder methods change
        /// AttributeName on the caller's instance too.
        /// </summary>
        public FieldExpressionHelper(SearchAttribute searchAttribute)
        {
            m_searchAttribute = searchAttribute;
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is equal to the specified value
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression IsEqualTo(DomainId DefinitionId, string Value)
        {
            // The DefinitionId becomes the attribute name by way of ToString. Domain type, value
            // type and path stay as they were set on the attribute passed to the constructor.
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            
            // The value goes through as a single string operand. Other builders pass an object
            // list (In, Between) or a null list (IsNull, IsNotNull).
            return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is not equal to the specified value
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression IsNotEqualTo(DomainId DefinitionId, string Value)
        {
            // The same rename-then-build pattern as IsEqualTo, with only the operator changed.
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.IsNotEqualTo, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is a like the specified value 
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression Like(DomainId DefinitionId, string Value)
        {
            // Builds a Like expression. The Value string is passed unchanged, so any pattern
            // characters are left for the consumer of the expression to interpret.
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.Like, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value begins with the specified value
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression BeginsWith(DomainId DefinitionId, string Value)
        {
            // BeginsWith, EndsWith and Contains differ from Like only in the operator; each passes
            // the raw string without adding wildcard characters.
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.BeginsWith, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value ends with the specified value
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression EndsWith(DomainId DefinitionId, string Value)
        {
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.EndsWith, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value contains the specified value
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression Contains(DomainId DefinitionId, string Value)
        {
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.Contains, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is in a set of specified values.
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Values">The set of Field values to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression In(DomainId DefinitionId, List<string> Values)
        {
            // Widens the strings to objects because the multi-value operand is a List<object>.
            // Enumerable.Cast throws ArgumentNullException when Values is null, and an empty
            // Values gives an empty operand list. The list is copied into a new list here, so
            // later changes to Values do not reach the expression.
            List<Object> objectList = Values.Cast<Object>().ToList();
            
            // The attribute is renamed only after the cast, so a null Values leaves AttributeName
            // unchanged.
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.In, m_searchAttribute, objectList);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is less than the specified value
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression LessThan(DomainId DefinitionId, string Value)
        {
            // The four ordering comparisons take the value as a string whatever the field's type,
            // so any conversion is left to the code that evaluates the expression.
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.LessThan, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a field value is less than or equal to the specified value
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression LessThanOrEqualTo(DomainId DefinitionId, string Value)
        {
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.LessThanOrEqualTo, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is greater than the specified value
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression GreaterThan(DomainId DefinitionId, string Value)
        {
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.GreaterThan, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is greater than or equal to the specified value
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="Value">The Field value to compare.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression GreaterThanOrEqualTo(DomainId DefinitionId, string Value)
        {
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.GreaterThanOrEqualTo, m_searchAttribute, Value);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is between two values.
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <param name="fromValue">The starting value.</param>
        /// <param name="toValue">The ending value.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression Between(DomainId DefinitionId, string fromValue, string toValue)
        {
            // Builds a two-element operand list with the lower bound at index 0 and the upper
            // bound at index 1. Nothing checks that fromValue is below toValue, and null bounds
            // are stored as given. For example, Between(id, "10", "20") yields the list ["10",
            // "20"].
            List<object> objectList = new List<object>();
            objectList.Add(fromValue);
            objectList.Add(toValue);
           
            // Renamed after the list is built; the list itself does not depend on the attribute.
            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.Between, m_searchAttribute, objectList);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is null
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression IsNull(DomainId DefinitionId)
        {
            // A null typed List<object> selects the list-taking SearchExpression constructor. It
            // carries no operand, because a null test compares against nothing.
            List<object> objectList = null;

            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.IsNull, m_searchAttribute, objectList);
        }

        /// <summary>
        /// Gets a SearchExpression indicating whether a Field value is not null
        /// </summary>
        /// <param name="DefinitionId">The field definition.</param>
        /// <returns>A SearchExpression.</returns>
        public SearchExpression IsNotNull(DomainId DefinitionId)
        {
            // The same null operand as IsNull; only the operator differs.
            List<object> objectList = null;

            m_searchAttribute.AttributeName = DefinitionId.ToString();
            return new SearchExpression(ExpressionOperatorIndicator.IsNotNull, m_searchAttribute, objectList);
        }
        /// <summary>
        /// Gets a SearchAttribute object
        /// </summary>
        /// <returns>A SearchAttribute object</returns>
        public virtual SearchAttribute GetSearchAttribute()
        {
            // Returns the held instance, not a copy, so its AttributeName is whatever the last
            // builder call wrote. Creator Parse methods call this on a freshly built helper, where
            // the name is still the one set in the property getter.
            return m_searchAttribute;
        }

    }

    #region Basic Property Search Expression helper class

    /// <summary>
    /// Describes the properties of a relationship that can be searched. Each property getter builds
    /// a new SearchAttribute whose AttributePath is m_module, and Parse maps a name string back to
    /// one of these attributes.
    /// </summary>
    public class RelationshipSearchExpressionCreatorBase : ISearchExpressionCreator
    {
        /// <summary>
        /// Serves both as the AttributePath of every attribute made here and as the prefix that
        /// Parse accepts before an attribute name; it defaults to "Relationship".
        /// </summary>
        protected string m_module = "Relationship";
        public RelationshipSearchExpressionCreatorBase() { }

        /// <summary>
        /// Lets an enclosing creator nest this one under a longer path, which then becomes both the
        /// attribute path and the accepted Parse prefix.
        /// </summary>
        public RelationshipSearchExpressionCreatorBase(string Module)
        {
            m_module = Module;
        }

        /// <summary>
        /// A constant-true marker expression: an IsEqualTo test on the pseudo attribute
        /// "TrueExpression" with an empty string value. Each get builds a new object.
        /// </summary>
        public SearchExpression TrueExpression
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Relationship,
                    AttributeName = "TrueExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_module
                };
                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchAttribute, "");
            }
        }
 
        /// <summary>
        /// The constant-false counterpart of TrueExpression, with the same shape but the name
        /// "FalseExpression".
        /// </summary>
        public SearchExpression FalseExpression
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Relationship,
                    AttributeName = "FalseExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_module
                };

                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchAttribute, "");
            }
        }

        /// <summary>
        /// The unique identifier of the relationship object
        /// </summary>
        public DomainIdExpressionHelper Id
        {
            get
            {
                // Id is tagged with the Relationship domain and the DomainId value type, so
                // callers get the id-specific helper instead of a string helper.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Relationship,
                    AttributeName = "Id",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };

                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// The unique identifier of the related contact
        /// </summary>
        public DomainIdExpressionHelper RelatedContactId
        {
            get
            {
                // RelatedContactId sits in the same Relationship domain as Id; only the attribute
                // name differs.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Relationship,
                    AttributeName = "RelatedContactId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// The unique identifier of the relationship type
        /// </summary>
        public DomainIdExpressionHelper RelationshipTypeId
        {
            get
            {
                // Unlike Id and RelatedContactId, this attribute is tagged with the
                // RelationshipPerspective domain type, although it still uses m_module as its
                // path.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.RelationshipPerspective,
                    AttributeName = "RelationshipTypeId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// Compares case-insensitively against each known name, either bare or prefixed with
        /// m_module and a dot, and returns the attribute from the matching property. A null name
        /// matches nothing, because string.Compare ranks null below every string, so it reaches the
        /// throw.
        /// </summary>
        public SearchAttribute Parse(string AttributeName)
        {
            // A fresh creator with the same module keeps the returned attribute separate from any
            // other caller of this instance's properties.
            RelationshipSearchExpressionCreatorBase relationshipSearchExpressionCreatorBase = new RelationshipSearchExpressionCreatorBase(m_module);
            SearchAttribute searchAttribute = null;
            // With the default module, "id", "Id" and "relationship.ID" all match this branch;
            // "Contact.Id" matches none and throws.
            if (string.Compare(AttributeName, "Id", true) == 0 ||
                string.Compare(AttributeName, this.m_module + ".Id", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreatorBase.Id.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "RelatedContactId", true) == 0 ||
                string.Compare(AttributeName, this.m_module + ".RelatedContactId", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreatorBase.RelatedContactId.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "RelationshipTypeId", true) == 0 ||
                string.Compare(AttributeName, this.m_module + ".RelationshipTypeId", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreatorBase.RelationshipTypeId.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "TrueExpression", true) == 0 ||
                string.Compare(AttributeName, this.m_module + ".TrueExpression", true) == 0)
            {
                // The True and False markers are expressions, not helpers, so their attribute is
                // read from the SearchAttribute property of the built expression.
                searchAttribute = relationshipSearchExpressionCreatorBase.TrueExpression.SearchAttribute;
            }

            else if (string.Compare(AttributeName, "FalseExpression", true) == 0 ||
                string.Compare(AttributeName, this.m_module + ".FalseExpression", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreatorBase.FalseExpression.SearchAttribute;
            }
            else
            {
                // Any name outside the five listed names is rejected with InvalidSearchAttribute,
                // and the offending name is passed on as the error parameter.
                throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
            }
            return searchAttribute;
        }

        /// <summary>
        /// The virtual entry point required by ISearchExpressionCreator; it forwards to Parse
        /// unchanged.
        /// </summary>
        public virtual SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }
    }
    #endregion

    #region Complex Property Search Expression helper class

    /// <summary>
    /// Describes a relationship together with its nested contact, related contact and relationship
    /// type. Direct attributes are built here under the fixed path "Relationship", and nested ones
    /// are handed to child creators whose paths extend that prefix.
    /// </summary>
    public class RelationshipSearchExpressionCreator : ISearchExpressionCreator
    {

        /// <summary>
        /// Only the parameterless constructor exists, so this path stays "Relationship"; the static
        /// Parse reads it through a new instance.
        /// </summary>
        protected string m_attributePath = "Relationship";
        public RelationshipSearchExpressionCreator() { }
  

        /// <summary>
        /// Gets a SearchExpression indicating the True relationship expression
        /// </summary>
        public SearchExpression TrueExpression
        {
            get
            {
                // Same marker shape as in the base creator, but with the path taken from
                // m_attributePath.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Relationship,
                    AttributeName = "TrueExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                     AttributePath = m_attributePath
                };
                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchAttribute, "");
            }
        }
        /// <summary>
        /// Gets a SearchExpression indicating the False relationship expression
        /// </summary>
        public SearchExpression FalseExpression
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Relationship,
                    AttributeName = "FalseExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_attributePath
                };

                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchAttribute, "");
            }
        }

        /// <summary>
        /// The unique identifier of the relationship object
        /// </summary>
        public DomainIdExpressionHelper Id
        {
            get
            {
                // The Id attribute here matches the one in RelationshipSearchExpressionCreatorBase
                // except that its path comes from m_attributePath.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Relationship,
                    AttributeName = "Id",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };

                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// The unique identifier of the parent folder
        /// </summary>
        public DomainIdExpressionHelper ContactFolderId
        {
            get
            {
                // The two folder-id attributes are tagged with the FirmList domain type, not
                // Relationship, even though their path is the relationship path.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.FirmList,
                    AttributeName = "ContactFolderId",
                    AttributePath = m_attributePath,
                    AttributeType = SearchAttributeTypeIndicator.DomainId
                };
                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// The unique identifier of the related folder
        /// </summary>
        public DomainIdExpressionHelper RelatedContactFolderId
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.FirmList,
                    AttributeName = "RelatedContactFolderId",
                    AttributePath = m_attributePath,
                    AttributeType = SearchAttributeTypeIndicator.DomainId
                };
                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// The unique identifier of the Contact's ProjectMemberRole
        /// </summary>
        public DomainIdExpressionHelper ContactProjectId
        {
            get
            {
                // The two project-id attributes use the ProjectMemberRole domain type.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.ProjectMemberRole,
                    AttributeName = "ContactProjectId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// The unique identifier of the Contact's related ProjectMemberRole
        /// </summary>
        public DomainIdExpressionHelper RelatedContactProjectId
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.ProjectMemberRole,
                    AttributeName = "RelatedContactProjectId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// Indicators describing the nature of the meaning of association 
        /// made between one contact and another
        /// </summary>
        public RelationshipTypeSearchExpressionCreatorBase RelationshipType
        {
            get
            {
                // Returns a child creator whose path is "Relationship.RelationshipType", so its
                // attributes carry that longer path.
                return new RelationshipTypeSearchExpressionCreatorBase(m_attributePath + ".RelationshipType");
            }
        }

        /// <summary>
        /// This property is the unique identifier for the relationship
        /// strength indicator associated with this relationship
        /// </summary>
        public DomainIdExpressionHelper RelationshipStrengthId
        {
            get
            {
                // The strength id goes back to the Relationship domain, like Id.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Relationship,
                    AttributeName = "RelationshipStrengthId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                   AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// The contact
        /// </summary>
        public ContactSearchExpressionCreatorBase Contact
        {
            get
            {
                // A child creator rooted at "Relationship.Contact"; Parse hands it full three-part
                // names such as "Relationship.Contact.Id".
                return new ContactSearchExpressionCreatorBase(m_attributePath + ".Contact");
            }
        }

        /// <summary>
        /// The related contact
        /// </summary>
        public ContactSearchExpressionCreatorBase RelatedContact
        {
            get
            {
                // Unlike Contact, this passes an explicit RelatedContact domain type along with
                // the path "Relationship.RelatedContact".
                return new ContactSearchExpressionCreatorBase(SearchDomainTypeIndicator.RelatedContact, m_attributePath + ".RelatedContact");
            }
        }

        /// <summary>
        /// Parses a string value representing the SearchAttribute.
        /// </summary>
        /// <param name="AttributeName">The attribute name, optionally prefixed with its path,
        /// for example Relationship.Contact.Id.</param>
        /// <returns>A SearchAttribute</returns>
        public static SearchAttribute Parse(string AttributeName)
        {
            // AttributeName must not be null, because Split is called before any comparison. The
            // segments are used only to pick a child creator by the second segment.
            string[] attributes = AttributeName.Split('.');
            // Built only to read m_attributePath and the property getters, since this method is
            // static.
            RelationshipSearchExpressionCreator relationshipSearchExpressionCreator = new RelationshipSearchExpressionCreator();
            
            SearchAttribute searchAttribute = null;
            // Direct attributes are tried first, bare or with the "Relationship." prefix and
            // ignoring case; "RELATIONSHIP.ContactFolderId" reaches the ContactFolderId branch.
            if (string.Compare(AttributeName, "Id", true) == 0 ||
                string.Compare(AttributeName, relationshipSearchExpressionCreator.m_attributePath + ".Id", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreator.Id.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "ContactFolderId", true) == 0 ||
                string.Compare(AttributeName, relationshipSearchExpressionCreator.m_attributePath + ".ContactFolderId", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreator.ContactFolderId.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "RelatedContactFolderId", true) == 0 || 
                string.Compare(AttributeName, relationshipSearchExpressionCreator.m_attributePath + ".RelatedContactFolderId", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreator.RelatedContactFolderId.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "ContactProjectId", true) == 0 || 
                string.Compare(AttributeName, relationshipSearchExpressionCreator.m_attributePath + ".ContactProjectId", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreator.ContactProjectId.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "RelatedContactProjectId", true) == 0 || 
                string.Compare(AttributeName, relationshipSearchExpressionCreator.m_attributePath + ".RelatedContactProjectId", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreator.RelatedContactProjectId.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "RelationshipStrengthId", true) == 0 || 
                string.Compare(AttributeName, relationshipSearchExpressionCreator.m_attributePath + ".RelationshipStrengthId", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreator.RelationshipStrengthId.GetSearchAttribute();
            }

            else if (attributes.Length > 2 && string.Compare(attributes[1], "RelationshipType", true) == 0)
            {
                // A name with three or more segments whose second segment is "RelationshipType"
                // goes whole to the child creator. The first segment is not checked here;
                // "Relationship.RelationshipType.Id" splits into three parts and is delegated.
                searchAttribute = relationshipSearchExpressionCreator.RelationshipType.Parse(AttributeName);
            }

            else if (attributes.Length > 2 && string.Compare(attributes[1], "Contact", true) == 0)
            {
                // For "Relationship.Contact.Id" the split gives ["Relationship", "Contact", "Id"].
                // The length is 3 and the second segment matches, so the full string goes to the
                // Contact creator. A two-segment "Relationship.Contact" skips this branch and ends
                // at the throw.
                searchAttribute = relationshipSearchExpressionCreator.Contact.Parse(AttributeName);
            }

            else if (attributes.Length > 2 && string.Compare(attributes[1], "RelatedContact", true) == 0)
            {
                // Checked after "Contact"; segments are compared whole, so "RelatedContact" never
                // matches the Contact branch.
                searchAttribute = relationshipSearchExpressionCreator.RelatedContact.Parse(AttributeName);
            }
            else if (string.Compare(AttributeName, "TrueExpression", true) == 0 ||
                string.Compare(AttributeName, relationshipSearchExpressionCreator.m_attributePath + ".TrueExpression", true) == 0)
            {
                // The markers are tested after the child-creator branches; a name such as
                // "Relationship.TrueExpression" has only two segments, so it never reaches those
                // branches.
                searchAttribute = relationshipSearchExpressionCreator.TrueExpression.SearchAttribute;
            }

            else if (string.Compare(AttributeName, "FalseExpression", true) == 0 ||
                string.Compare(AttributeName, relationshipSearchExpressionCreator.m_attributePath + ".FalseExpression", true) == 0)
            {
                searchAttribute = relationshipSearchExpressionCreator.FalseExpression.SearchAttribute;
            }
            else
            {
                // Reached for an unknown direct name, or for a child name whose second segment is
                // none of the three child creators.
                throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
            }
            return searchAttribute;
        }

        /// <summary>
        /// Not virtual here, unlike the base creators; it forwards to the static Parse.
        /// </summary>
        public SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }
    }
    #endregion
    
    #region Basic Property Search Expression helper class

    /// <summary>
    /// Describes the searchable properties of a folder. The getters build attributes under
    /// m_module, and Parse maps bare or prefixed names back to them.
    /// </summary>
    public class FolderSearchExpressionCreatorBase : ISearchExpressionCreator
    {
        /// <summary>
        /// Defaults to "Folder"; it is both the AttributePath of the built attributes and the
        /// prefix Parse accepts.
        /// </summary>
        protected string m_module = "Folder";
        public FolderSearchExpressionCreatorBase() { }

        public FolderSearchExpressionCreatorBase(string Module)
        {
            m_module = Module;
        }
        public SearchExpression TrueExpression
        {
            get
            {
                // Folder attributes default to the FirmList domain type; FolderClassId and
                // ContactTypeId below use other domain types.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.FirmList,
                    AttributeName = "TrueExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_module
                };
                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchAttribute, "");
            }
        }

        public SearchExpression FalseExpression
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.FirmList,
                    AttributeName = "FalseExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_module
                };

                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, searchAttribute, "");
            }
        }

        /// <summary>
        /// The unique identifier of the folder object
        /// </summary>
        public DomainIdExpressionHelper Id
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.FirmList,
                    AttributeName = "Id",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };

                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// The folder's name
        /// </summary>
        public StringExpressionHelper Name
        {
            get
            {
                // Name is the one string-valued folder attribute, so it comes wrapped in
                // StringExpressionHelper rather than the id helper.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.FirmList,
                    AttributeName = "Name",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_module
                };
                return new StringExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// Unique identifier of the folder FolderType object
        /// </summary>
        public DomainIdExpressionHelper FolderTypeId
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.FirmList,
                    AttributeName = "FolderTypeId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };

                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// Unique identifier of the folder FolderClass object
        /// </summary>
        public DomainIdExpressionHelper FolderClassId
        {
            get
            {
                // Tagged with FirmListType, not FirmList, while keeping the folder path.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.FirmListType,
                    AttributeName = "FolderClassId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };

                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// Unique identifier of the FolderContactType object for the folder
        /// </summary>
        public DomainIdExpressionHelper ContactTypeId
        {
            get
            {
                // Tagged with the ContactType domain type.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.ContactType,
                    AttributeName = "ContactTypeId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };

                return new DomainIdExpressionHelper(searchAttribute);
            }
        }

        /// <summary>
        /// Works like the relationship base parser: a case-insensitive match of the bare name or
        /// "&lt;module&gt;.&lt;name&gt;". For example, with the default module "folder.name"
        /// returns the Name attribute.
        /// </summary>
        public SearchAttribute Parse(string AttributeName)
        {
            // Built with the same module so the returned attribute carries this instance's path.
            FolderSearchExpressionCreatorBase folderSearchExpressionCreatorBase = new FolderSearchExpressionCreatorBase(m_module);
            SearchAttribute searchAttribute = null;
            if (string.Compare(AttributeName, "Id", true) == 0 ||
                string.Compare(AttributeName, m_module + ".Id", true) == 0)
            {
                searchAttribute = folderSearchExpressionCreatorBase.Id.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "Name", true) == 0 ||
                string.Compare(AttributeName, m_module + ".Name", true) == 0)
            {
                searchAttribute = folderSearchExpressionCreatorBase.Name.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "FolderTypeId", true) == 0 ||
                string.Compare(AttributeName, m_module + ".FolderTypeId", true) == 0)
            {
                searchAttribute = folderSearchExpressionCreatorBase.FolderTypeId.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "FolderClassId", true) == 0 ||
                string.Compare(AttributeName, m_module + ".FolderClassId", true) == 0)
            {
                searchAttribute = folderSearchExpressionCreatorBase.FolderClassId.GetSearchAttribute();
            }

            else if (string.Compare(AttributeName, "ContactTypeId", true) == 0 ||
                string.Compare(AttributeName, m_module + ".ContactTypeId", true) == 0)
            {
                searchAttribute = folderSearchExpressionCreatorBase.ContactTypeId.GetSearchAttribute();
            }
            else if (string.Compare(AttributeName, "TrueExpression", true) == 0 ||
                string.Compare(AttributeName, m_module + ".TrueExpression", true) == 0)
            {
                searchAttribute = folderSearchExpressionCreatorBase.TrueExpression.SearchAttribute;
            }

            else if (string.Compare(AttributeName, "FalseExpression", true) == 0 ||
                string.Compare(AttributeName, m_module + ".FalseExpression", true) == 0)
            {
                searchAttribute = folderSearchExpressionCreatorBase.FalseExpression.SearchAttribute;
            }
            else
            {
                // Names outside the seven listed here are rejected, including the Boolean
                // attributes that the derived FolderSearchExpressionCreator adds.
                throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
            }
            return searchAttribute;
        }

        /// <summary>
        /// Virtual so derived creators can change how names are resolved; the call to Parse is
        /// bound inside this class, so it reaches this class's Parse.
        /// </summary>
        public virtual SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }
    }
    #endregion

    /// <summary>
    /// Adds a contact child and three Boolean folder flags to the base folder attributes. It
    /// declares no constructor, so m_module keeps its default "Folder".
    /// </summary>
    public class FolderSearchExpressionCreator : FolderSearchExpressionCreatorBase
    {
        public ContactSearchExpressionCreatorBase Contact
        {
            get
            {
                // Built with the parameterless constructor, so unlike the relationship creator it
                // passes no folder-based path to the child.
                return new ContactSearchExpressionCreatorBase();
            }
        }
        public BoolExpressionHelper IsFrequentlyUsed
        {
            get
            {
                // The flags use the Folder domain type and the BoolType value type, unlike the
                // FirmList tags of the base class.
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Folder,
                    AttributeName = "IsFrequentlyUsed",
                    AttributeType = SearchAttributeTypeIndicator.BoolType,
                    AttributePath = m_module
                };

                return new BoolExpressionHelper(searchAttribute);
            }
            
        }

        public BoolExpressionHelper CanContainPeople
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Folder,
                    AttributeName = "CanContainPeople",
                    AttributeType = SearchAttributeTypeIndicator.BoolType,
                    AttributePath = m_module
                };

                return new BoolExpressionHelper(searchAttribute);
            }
           
        }

        public BoolExpressionHelper CanContainCompanies
        {
            get
            {
                SearchAttribute searchAttribute = new SearchAttribute
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Folder,
                    AttributeName = "CanContainCompanies",
                    AttributeType = SearchAttributeTypeIndicator.BoolType,
                    AttributePath = m_module
                };
                return new BoolExpressionHelper(searchAttribute);
            }
            
        }


        /// <summary>
        /// Parses a string value representing the SearchAttribute.
        /// </summary>
        /// <param name="AttributeName">The attribute name.</param>
        /// <returns>Always null.</returns>
        public static SearchAttribute Parse(string AttributeName)
        {
            // Hides the base instance Parse for calls made through this type name and returns null
            // for every input. GetAttribute is inherited and bound in the base class, so on an
            // instance it still runs the base parser.
            return null;
        }
    }
    #region ExpressionOperatorHelper
    /// <summary>
    /// Turns operator text from a request into an ExpressionOperatorIndicator.
    /// </summary>
    public static class ExpressionOperatorDecorator
    {
        /// <summary>
        /// The six comparison symbols must match exactly, with no spaces. Any other text must equal
        /// an enum member name ignoring case, for example "like" gives Like and "BETWEEN" gives
        /// Between. Anything else throws InvalidSearchOperation.
        /// </summary>
        public static ExpressionOperatorIndicator Parse(string Operator)
        {
            switch (Operator)
            {
                case "=":
                    return ExpressionOperatorIndicator.IsEqualTo;
                case "!=":
                    return ExpressionOperatorIndicator.IsNotEqualTo;
                case "<":
                    return ExpressionOperatorIndicator.LessThan;
                case "<=":
                    return ExpressionOperatorIndicator.LessThanOrEqualTo;
                case ">":
                    return ExpressionOperatorIndicator.GreaterThan;
                case ">=":
                    return ExpressionOperatorIndicator.GreaterThanOrEqualTo;
                default:
                    // A null Operator also lands here, because a switch on a null string only
                    // reaches default.
                    var names = Enum.GetNames(typeof(ExpressionOperatorIndicator));
                    // The name check runs before Enum.Parse, so numeric text such as "3", which
                    // Enum.Parse alone would accept, is rejected here because it matches no name.
                    if (names.Any(Op => string.Compare(Op, Operator, true) == 0))
                    {
                        // ignoreCase is true to match the case-insensitive test above, so any name
                        // that passes the check parses.
                        return (ExpressionOperatorIndicator)Enum.Parse(typeof(ExpressionOperatorIndicator), Operator, true);
                    }
                    // Also thrown for symbol variants such as "==" or "<>", which are neither
                    // listed symbols nor member names.
                    throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchOperation, Operator);
            }
        }
    }
    #endregion

    #region Compound SearchExpression
    /// <summary>
    /// Combines search expressions with one logical operator. Each public overload copies its input
    /// into a new list and passes it to the private list-based Create, which builds a left-nested
    /// chain of CompoundSearchExpression objects.
    /// </summary>
    public class CompoundSearchExpressionCreator
    {
        // List overloads
        public ISearchExpression OR(List<ISearchExpression> searchExpression)
        {
            // The copy keeps the caller's list intact, because Create removes the first two items
            // of the list it is given. A null list makes AddRange throw ArgumentNullException.
            List<ISearchExpression> sl = new List<ISearchExpression>();
            sl.AddRange(searchExpression);
            return Create(sl, LogicalOperatorIndicator.OR);
        }

        // Params Overloads
        public ISearchExpression OR( params ISearchExpression[] searchExpression)
        {
            // The params form accepts OR(a, b, c) directly; passing a null array throws from
            // AddRange.
            List<ISearchExpression> sl = new List<ISearchExpression>();
            sl.AddRange(searchExpression);
            return Create(sl, LogicalOperatorIndicator.OR);
        }

        /// <summary>
        /// The same as the OR list overload, with AND as the operator.
        /// </summary>
        public ISearchExpression AND(List<ISearchExpression> searchExpression)
        {
            List<ISearchExpression> sl = new List<ISearchExpression>();
            sl.AddRange(searchExpression);
            return Create(sl, LogicalOperatorIndicator.AND);
        }

        public ISearchExpression AND(params ISearchExpression[] searchExpression)
        {
            List<ISearchExpression> sl = new List<ISearchExpression>();
            sl.AddRange(searchExpression);
            return Create(sl, LogicalOperatorIndicator.AND);
        }
        /// <summary>
        /// The general form, taking the operator as a parameter. The AND and OR methods are
        /// fixed-operator versions of it.
        /// </summary>
        public ISearchExpression CreateExpression(LogicalOperatorIndicator logicalOperator, params ISearchExpression[] searchExpression)
        {
            List<ISearchExpression> sl = new List<ISearchExpression>();
            sl.AddRange(searchExpression);
            return Create(sl, logicalOperator);
        }

        public ISearchExpression CreateExpression(LogicalOperatorIndicator logicalOperator, List<ISearchExpression> searchExpression)
        {
            List<ISearchExpression> sl = new List<ISearchExpression>();
            sl.AddRange(searchExpression);
            return Create(sl, logicalOperator);
        }

        #region Create

        /// <summary>
        /// Wraps a single plain expression so that a one-item list still yields a
        /// compound-expression object.
        /// </summary>
        private ISearchExpression Create(SearchExpression searchExpression)
        {
            return new CompoundSearchExpression(searchExpression);
        }

        /// <summary>
        /// Joins exactly two expressions; the list fold calls this once for each additional item.
        /// </summary>
        private ISearchExpression Create(ISearchExpression searchExpression1, LogicalOperatorIndicator logicalOperator, ISearchExpression searchExpression2)
        {
            return new CompoundSearchExpression(searchExpression1, logicalOperator, searchExpression2);
        }

        /// <summary>
        /// An empty list returns null; one item is returned wrapped or as is; two or more are
        /// folded from the left. It consumes the list passed in.
        /// </summary>
        private ISearchExpression Create(List<ISearchExpression> searchExpression, LogicalOperatorIndicator logicalOperator)
        {
            ISearchExpression retVal = null;
            if (searchExpression != null && searchExpression.Count > 0)
            {
                // A single item gets no logical operator, so the operator argument is ignored on
                // this path.
                if (searchExpression.Count == 1)
                {
                    ISearchExpression se = searchExpression[0];
                    // Only a plain SearchExpression gets wrapped; any other ISearchExpression,
                    // such as an existing compound, is returned without wrapping.
                    if (se is SearchExpression)
                    {
                        retVal = Create((SearchExpression)se);
                    }
                    else
                    {
                        retVal = se;
                    }
                }
                else
                {
                    // Seeds the fold with the first two items. For [a, b, c] and AND this gives (a
                    // AND b), and the loop then makes ((a AND b) AND c).
                    ISearchExpression se = Create(searchExpression[0], logicalOperator, searchExpression[1]);
                    // Removes index 0 twice, which drops the original first and second items, so
                    // the loop visits only the items from the third onward.
                    searchExpression.RemoveAt(0);
                    searchExpression.RemoveAt(0);
                    // Every later item wraps the chain built so far on its left, so the nesting
                    // depth grows by one for each item.
                    foreach (ISearchExpression ese in searchExpression)
                    {
                        se = Create(se, logicalOperator, ese);
                    }
                    retVal = se;
                }
            }
            // Null only when the list was null or empty.
            return retVal;
        }
        #endregion
    }
    #endregion
}
