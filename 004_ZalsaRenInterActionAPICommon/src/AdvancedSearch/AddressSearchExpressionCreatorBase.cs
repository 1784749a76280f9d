/*
 * Maps address field names, bare or qualified by a path prefix, to SearchAttribute descriptors in
 * the Address domain. Parse walks a case-insensitive chain of name checks. For each match it reads
 * the attribute from a typed helper built by one of the properties below. It throws on any unknown
 * name. Each property read builds a new SearchAttribute that carries the current prefix as its
 * path, so two creators with different prefixes produce attributes with different paths for the
 * same field.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Exceptions;
using System;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    public class AddressSearchExpressionCreatorBase : ISearchExpressionCreator
    {
        /// <summary>
        /// Defaults to "Address"; it is used both to recognise qualified names and as the
        /// AttributePath of each attribute built.
        /// </summary>
        protected string m_attributePath = "Address";
        
        public AddressSearchExpressionCreatorBase()
        {
        }

        /// <summary>
        /// Lets the same field set sit under another path; qualified lookups must then use this
        /// prefix.
        /// </summary>
        public AddressSearchExpressionCreatorBase(string attributePath)
        {
            m_attributePath = attributePath;
        }

        /// <summary>
        /// Accepts the bare name or the prefix plus a dot plus the name, ignoring case. For
        /// example, with the default prefix, "address.postalcode" and "PostalCode" both reach the
        /// PostalCode branch. There is no null-returning step, so this class has nothing for a
        /// subclass to extend before the throw.
        /// </summary>
        public SearchAttribute Parse(string attributeName)
        {
            // The copy is built with this creator's prefix, so attributes read from it carry the
            // same path as those read from this.
            AddressSearchExpressionCreatorBase sec = new AddressSearchExpressionCreatorBase(m_attributePath);
            SearchAttribute att = null;

            // The first matching branch wins; the names are distinct, so the order matters only if
            // a duplicate is added.
            if (String.Compare(attributeName, "City", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(attributeName, m_attributePath + ".City", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.City.GetSearchAttribute();
            }
            else if (String.Compare(attributeName, "State", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(attributeName, m_attributePath + ".State", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.State.GetSearchAttribute();
            }
            else if (String.Compare(attributeName, "PostalCode", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(attributeName, m_attributePath + ".PostalCode", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.PostalCode.GetSearchAttribute();
            }
            else if (String.Compare(attributeName, "Country", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(attributeName, m_attributePath + ".Country", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.Country.GetSearchAttribute();
            }
            else if (String.Compare(attributeName, "LocationTypeId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(attributeName, m_attributePath + ".LocationTypeId", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.LocationTypeId.GetSearchAttribute();
            }
            else if (String.Compare(attributeName, "IsGlobal", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(attributeName, m_attributePath + ".IsGlobal", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.IsGlobal.GetSearchAttribute();
            }
            else if (String.Compare(attributeName, "FolderId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(attributeName, m_attributePath + ".FolderId", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.FolderId.GetSearchAttribute();
            }
            else if (String.Compare(attributeName, "TrueExpression", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(attributeName, m_attributePath + ".TrueExpression", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Read from this rather than the copy. Both share the same prefix, so the result
                // has the same path either way; the attribute comes from the expression, not a
                // helper.
                att = this.TrueExpression.SearchAttribute;
            }
            else if (String.Compare(attributeName, "FalseExpression", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(attributeName, m_attributePath + ".FalseExpression", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = this.FalseExpression.SearchAttribute;
            }
            else
            {
                // Unknown or null names end here, with the name passed as the error parameter.
                throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, attributeName);
            }
            return att;
        }

        /// <summary>
        /// Not virtual, so a subclass cannot redirect interface lookups the way the activity
        /// creator does.
        /// </summary>
        public SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }

        #region "Attributs"

        /// <summary>
        /// Each read returns a new IsEqualTo expression against an empty string; only its attribute
        /// is used by Parse.
        /// </summary>
        public SearchExpression TrueExpression
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Address,
                    AttributeName = "TrueExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_attributePath
                };
                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, att, String.Empty);
            }
        }

        public SearchExpression FalseExpression
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Address,
                    AttributeName = "FalseExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_attributePath
                };
                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, att, String.Empty);
            }
        }

        /// <summary>
        /// Like every property below, this uses the Address domain and the current prefix as its
        /// path, with a new attribute on each read.
        /// </summary>
        public StringExpressionHelper City
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Address,
                    AttributeName = "City",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath= m_attributePath
                };
                return new StringExpressionHelper(att);
            }
        }

        public StringExpressionHelper State
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Address,
                    AttributeName = "State",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_attributePath
                };
                return new StringExpressionHelper(att);
            }
        }

        public StringExpressionHelper PostalCode
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Address,
                    AttributeName = "PostalCode",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_attributePath
                };
                return new StringExpressionHelper(att);
            }
        }

        public StringExpressionHelper Country
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Address,
                    AttributeName = "Country",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_attributePath
                };
                return new StringExpressionHelper(att);
            }
        }

        public DomainIdExpressionHelper LocationTypeId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Address,
                    AttributeName = "LocationTypeId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        /// <summary>
        /// Typed as BoolType and wrapped in the boolean helper, unlike the string and id fields
        /// around it.
        /// </summary>
        public BoolExpressionHelper IsGlobal
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Address,
                    AttributeName = "IsGlobal",
                    AttributeType = SearchAttributeTypeIndicator.BoolType,
                    AttributePath = m_attributePath
                };
                return new BoolExpressionHelper(att);
            }
        }

        public DomainIdExpressionHelper FolderId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Address,
                    AttributeName = "FolderId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        #endregion

    }
}
