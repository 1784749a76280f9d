/*
 * Turns activity field names, given bare or path-qualified, into SearchAttribute descriptors for
 * building search expressions. The base class owns a path prefix, and each attribute property
 * builds a new SearchAttribute that carries that prefix, a domain type and a value type, then
 * wraps it in a typed expression helper. TryGetAttribute compares the requested name against every
 * known field and returns null when nothing matches; Parse turns that null into an error. The
 * derived class adds project and contact fields: it tries the base names first and only then its
 * own, throwing if neither list matches.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Exceptions;
using System;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    public class ActivitySearchExpressionCreatorBase : ISearchExpressionCreator
    {
        /// <summary>
        /// Prefix for qualified names and the AttributePath stamped on every attribute built here;
        /// it defaults to "Activity", so with that default "Activity.Summary" and "Summary" resolve
        /// to the same attribute.
        /// </summary>
        protected string m_attributePath = "Activity";

        public ActivitySearchExpressionCreatorBase()
        {
        }

        /// <summary>
        /// Replaces the default prefix, so qualified lookups then expect this value before the dot,
        /// and every attribute built carries it as its path.
        /// </summary>
        public ActivitySearchExpressionCreatorBase(string module)
        {
            m_attributePath = module;
        }

        /// <summary>
        /// Returns null instead of throwing so a subclass can try its own names after these fail.
        /// Each branch accepts the bare name or the prefix plus a dot plus the name, ignoring case.
        /// For example, with the default prefix, "activity.activitydate" matches the ActivityDate
        /// branch. A null name compares unequal to every literal under String.Compare, so it falls
        /// through to null.
        /// </summary>
        protected virtual SearchAttribute TryGetAttribute(string AttributeName)
        {
            // The attributes are built from this instance, so they carry m_attributePath, the
            // same path that the prefixed name to match uses.
            ActivitySearchExpressionCreatorBase sec = this;
            SearchAttribute att = null;

            // The branches are tried in order and the first match wins; the names are all
            // distinct, so order matters only if a duplicate name is added later.
            if (String.Compare(AttributeName, "Id", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".Id", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.Id.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "Summary", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".Summary", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.Summary.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "ActivityDate", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".ActivityDate", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.ActivityDate.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "ActivityDateTime", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".ActivityDateTime", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.ActivityDateTime.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "ActivityTypeId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".ActivityTypeId", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.ActivityTypeId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "ActivityTypeGroupId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".ActivityTypeGroupId", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.ActivityTypeGroupId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "OriginatorId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".OriginatorId", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.OriginatorId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "FolderId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".FolderId", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.FolderId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "IsAvailableToClients", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".IsAvailableToClients", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.IsAvailableToClients.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "TrueExpression", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".TrueExpression", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The true and false entries are whole SearchExpression objects rather than
                // helpers, so the attribute is read straight from the expression instead of
                // through GetSearchAttribute.
                att = sec.TrueExpression.SearchAttribute;
            }
            else if (String.Compare(AttributeName, "FalseExpression", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, m_attributePath + ".FalseExpression", StringComparison.OrdinalIgnoreCase) == 0)
            {
                att = sec.FalseExpression.SearchAttribute;
            }
            // Null here means the name matched no branch; callers decide whether that is an error.
            return att;
        }

        /// <summary>
        /// Throws ErrorCodeWithParametersCommonException with InvalidSearchAttribute and the
        /// requested name when lookup fails, so a successful return is never null.
        /// </summary>
        public SearchAttribute Parse(string AttributeName)
        {
            SearchAttribute att = TryGetAttribute(AttributeName);

            if (att == null)
            {
                throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
            }
            return att;
        }

        /// <summary>
        /// Virtual so the derived creator can route lookups through its own, larger name set; the
        /// base version resolves only the names TryGetAttribute knows.
        /// </summary>
        public virtual SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }

        #region "Attributes"

        /// <summary>
        /// Each read builds a new attribute and expression, so callers never share or mutate one
        /// instance. The expression compares with IsEqualTo against an empty string; how it
        /// evaluates depends on the consumer.
        /// </summary>
        public SearchExpression TrueExpression
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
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
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "FalseExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_attributePath
                };
                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, att, String.Empty);
            }
        }

        /// <summary>
        /// Like every property below, this builds a fresh SearchAttribute on each read, using the
        /// current m_attributePath as its path.
        /// </summary>
        public DomainIdExpressionHelper Id
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "Id",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        public StringExpressionHelper Summary
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "Summary",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_attributePath
                };
                return new StringExpressionHelper(att);
            }
        }

        public DateExpressionHelper ActivityDate
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "ActivityDate",
                    AttributeType = SearchAttributeTypeIndicator.DateType,
                    AttributePath = m_attributePath
                };
                return new DateExpressionHelper(att);
            }
        }

        public DateTimeExpressionHelper ActivityDateTime
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "ActivityDateTime",
                    AttributeType = SearchAttributeTypeIndicator.DateTimeType,
                    AttributePath = m_attributePath
                };
                return new DateTimeExpressionHelper(att);
            }
        }

        public DomainIdExpressionHelper ActivityTypeId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "ActivityTypeId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        /// <summary>
        /// Unlike its neighbours, this attribute uses the ActivityTypeStructure domain rather than
        /// Activity, even though its path is still the activity prefix.
        /// </summary>
        public DomainIdExpressionHelper ActivityTypeGroupId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.ActivityTypeStructure,
                    AttributeName = "ActivityTypeGroupId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        public DomainIdExpressionHelper OriginatorId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "OriginatorId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        public DomainIdExpressionHelper FolderId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "FolderId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        /// <summary>
        /// Typed as BoolType, so it is wrapped in the boolean helper rather than the string or id
        /// helpers.
        /// </summary>
        public BoolExpressionHelper IsAvailableToClients
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "IsAvailableToClients",
                    AttributeType = SearchAttributeTypeIndicator.BoolType,
                    AttributePath = m_attributePath
                };
                return new BoolExpressionHelper(att);
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds project, contact and regarding fields to the base set. It has only the implicit default
    /// constructor, so its prefix is always "Activity".
    /// </summary>
    public class ActivitySearchExpressionCreator : ActivitySearchExpressionCreatorBase
    {
        /// <summary>
        /// Static and marked new, so it hides the base instance Parse: calls through a base-typed
        /// reference reach the base Parse, while GetAttribute below reaches this one. Base names
        /// are checked first, so a name present in both lists resolves to the base attribute. For
        /// example, "Activity.ProjectId" gets null from TryGetAttribute, then matches the ProjectId
        /// branch.
        /// </summary>
        public static new SearchAttribute Parse(string AttributeName)
        {
            // A static method has no instance, so a new default creator supplies the prefix and
            // the attribute properties.
            ActivitySearchExpressionCreator sec = new ActivitySearchExpressionCreator();
            SearchAttribute att = sec.TryGetAttribute(AttributeName);

            if (att == null)
            {
                // The qualified form is built from sec's prefix, which here is always "Activity".
                if (String.Compare(AttributeName, "ProjectId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, sec.m_attributePath + ".ProjectId", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    att = sec.ProjectId.GetSearchAttribute();
                }
                else if (String.Compare(AttributeName, "ContactId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, sec.m_attributePath + ".ContactId", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    att = sec.ContactId.GetSearchAttribute();
                }
                else if (String.Compare(AttributeName, "RegardingSearchType", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, sec.m_attributePath + ".RegardingSearchType", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    att = sec.RegardingSearchType.GetSearchAttribute();
                }
                else if (String.Compare(AttributeName, "ProjectModuleId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, sec.m_attributePath + ".ProjectModuleId", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    att = sec.ProjectModuleId.GetSearchAttribute();
                }
                else if (String.Compare(AttributeName, "ProjectStageId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, sec.m_attributePath + ".ProjectStageId", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    att = sec.ProjectStageId.GetSearchAttribute();
                }
                else if (String.Compare(AttributeName, "MyProjectMemberRoleId", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(AttributeName, sec.m_attributePath + ".MyProjectMemberRoleId", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    att = sec.MyProjectMemberRoleId.GetSearchAttribute();
                }
                else
                {
                    // Unlike the base TryGetAttribute, this chain ends in a throw, so this Parse
                    // never returns null.
                    throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
                }
            }
            return att;
        }

        /// <summary>
        /// Calls the static Parse declared in this class, so both the base names and the derived
        /// names are accepted through the interface.
        /// </summary>
        public override SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }

        #region "Attributes"

        /// <summary>
        /// Uses the Project domain while keeping the activity prefix as its path; ProjectModuleId
        /// and ProjectStageId below follow the same pattern.
        /// </summary>
        public DomainIdExpressionHelper ProjectId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Project,
                    AttributeName = "ProjectId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        /// <summary>
        /// Uses the Contact domain, which sets it apart from the activity-domain fields.
        /// </summary>
        public DomainIdExpressionHelper ContactId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Contact,
                    AttributeName = "ContactId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        /// <summary>
        /// Typed as EnumType; the generic helper ties the value to
        /// ActivityRegardingSearchTypeIndicator.
        /// </summary>
        public EnumExpressionHelper<ActivityRegardingSearchTypeIndicator> RegardingSearchType
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Activity,
                    AttributeName = "RegardingSearchType",
                    AttributeType = SearchAttributeTypeIndicator.EnumType,
                    AttributePath = m_attributePath
                };
                return new EnumExpressionHelper<ActivityRegardingSearchTypeIndicator>(att);
            }
        }

        public DomainIdExpressionHelper ProjectModuleId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Project,
                    AttributeName = "ProjectModuleId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        public DomainIdExpressionHelper ProjectStageId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Project,
                    AttributeName = "ProjectStageId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }

        /// <summary>
        /// Uses the ProjectMemberRole domain, which no other field here shares.
        /// </summary>
        public DomainIdExpressionHelper MyProjectMemberRoleId
        {
            get
            {
                SearchAttribute att = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.ProjectMemberRole,
                    AttributeName = "MyProjectMemberRoleId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_attributePath
                };
                return new DomainIdExpressionHelper(att);
            }
        }
        #endregion
    }
}
