/*
 * Describes the searchable attributes of a Task so that advanced search expressions can be built.
 * Each property getter builds a new SearchAttribute that names the attribute, its domain type, its
 * value type and the module path in m_module. It then wraps that attribute in the expression
 * helper for its value type, while TrueExpression and FalseExpression return a finished
 * SearchExpression instead. The static Parse maps an attribute name in text back to the same
 * SearchAttribute by reading these properties from a fresh instance, and GetAttribute exposes
 * Parse through ISearchExpressionCreator. Nothing is cached, so every property read yields new
 * objects.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using System;
using ZalsaRen.InterAction.API.Common.Exceptions;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    /// <summary>
    /// Helper class for querying Task
    /// 
    /// </summary>
    public class TaskSearchExpressionCreator : ISearchExpressionCreator
    {
        /// <summary>
        /// Compares the name, ignoring case, against each known attribute, either bare or prefixed
        /// with the module and a dot, so "duedate", "DueDate" and "task.DueDate" all resolve to
        /// DueDate. Each test matches the whole string, so "DueDate" never matches "DueDateTime"
        /// and the order of the branches does not matter. Adding a property makes it reachable by
        /// name only if a branch for it is added here.
        /// </summary>
        public static SearchAttribute Parse(string AttributeName)
        {
            // A fresh instance supplies m_module and the property getters; its field initializer
            // sets the prefix to "Task".
            TaskSearchExpressionCreator CreatorHelper = new TaskSearchExpressionCreator();
            SearchAttribute Attribute = null;
            // A null name compares unequal to every literal here, so it falls through all branches
            // to the exception below.
            if (String.Compare(AttributeName, "Id", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".Id", true) == 0)
            {
                Attribute = CreatorHelper.Id.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "Name", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".Name", true) == 0)
            {
                Attribute = CreatorHelper.Name.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "MilestoneId", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".MilestoneId", true) == 0)
            {
                Attribute = CreatorHelper.MilestoneId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "ProjectId", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".ProjectId", true) == 0)
            {
                Attribute = CreatorHelper.ProjectId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "TypeId", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".TypeId", true) == 0)
            {
                Attribute = CreatorHelper.TypeId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "CreatorId", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".CreatorId", true) == 0)
            {
                Attribute = CreatorHelper.CreatorId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "AssignedOwnerId", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".AssignedOwnerId", true) == 0)
            {
                Attribute = CreatorHelper.AssignedOwnerId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "StatusId", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".StatusId", true) == 0)
            {
                Attribute = CreatorHelper.StatusId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "PriorityId", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".PriorityId", true) == 0)
            {
                Attribute = CreatorHelper.PriorityId.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "ManagedById", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".ManagedById", true) == 0)
            {
                Attribute = CreatorHelper.ManagedById.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "DueDate", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".DueDate", true) == 0)
            {
                Attribute = CreatorHelper.DueDate.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "DueDateTime", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".DueDateTime", true) == 0)
            {
                Attribute = CreatorHelper.DueDateTime.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "CompletedDate", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".CompletedDate", true) == 0)
            {
                Attribute = CreatorHelper.CompletedDate.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "CompletedDateTime", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".CompletedDateTime", true) == 0)
            {
                Attribute = CreatorHelper.CompletedDateTime.GetSearchAttribute();
            }
            else if (String.Compare(AttributeName, "TrueExpression", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".TrueExpression", true) == 0)
            {
                // The two constant expressions hold their attribute on the SearchExpression
                // itself, so it is read from there rather than through a helper.
                Attribute = CreatorHelper.TrueExpression.SearchAttribute;
            }
            else if (String.Compare(AttributeName, "FalseExpression", true) == 0 || String.Compare(AttributeName, CreatorHelper.m_module + ".FalseExpression", true) == 0)
            {
                Attribute = CreatorHelper.FalseExpression.SearchAttribute;
            }
            else
            {
                // Any name not listed, including null or empty, raises the invalid-attribute error
                // with the given name as its only parameter.
                throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, new object[] { AttributeName });
            }

            // Reached only after one branch has set Attribute, because the final else branch
            // throws.
            return Attribute;
        }

        /// <summary>
        /// Resolves through the new instance that Parse creates, so the prefix it accepts is the
        /// one that instance holds, not this object's m_module.
        /// </summary>
        public ZalsaRen.InterAction.API.Common.AdvancedSearch.SearchAttribute GetAttribute(string AttributeName)
        {
            return TaskSearchExpressionCreator.Parse(AttributeName);
        }

        /// <summary>
        /// An IsEqualTo test on a string attribute named TrueExpression with an empty value;
        /// FalseExpression below is built the same way and differs only in the attribute name.
        /// </summary>
        public SearchExpression TrueExpression
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "TrueExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_module
                };
                // Reading the property twice gives two distinct SearchExpression objects, each
                // with its own attribute.
                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, oSearchAttribute, "");
            }
        }
        public SearchExpression FalseExpression
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "FalseExpression",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_module
                };
                return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, oSearchAttribute, "");
            }
        }

        /// <summary>
        /// Builds the Id attribute on the Task domain with the DomainId value type, new on every
        /// read.
        /// </summary>
        public DomainIdExpressionHelper Id
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "Id",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(oSearchAttribute);
            }
        }
        /// <summary>
        /// Apart from the two constant expressions, Name is the only string-typed attribute, so it
        /// alone gets a StringExpressionHelper.
        /// </summary>
        public StringExpressionHelper Name
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "Name",
                    AttributeType = SearchAttributeTypeIndicator.StringType,
                    AttributePath = m_module
                };
                return new StringExpressionHelper(oSearchAttribute);
            }
        }
        public DomainIdExpressionHelper MilestoneId
        {
            get
            {
                // Unlike Id, the milestone link sits on the MilestoneTask domain, though its path
                // is still the module.
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.MilestoneTask,
                    AttributeName = "MilestoneId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(oSearchAttribute);
            }
        }
        public DomainIdExpressionHelper ProjectId
        {
            get
            {
                // The project link sits on the ProjectTask domain.
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.ProjectTask,
                    AttributeName = "ProjectId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(oSearchAttribute);
            }
        }
        /// <summary>
        /// TypeId, like CreatorId, StatusId and PriorityId, is a DomainId attribute on the plain
        /// Task domain.
        /// </summary>
        public DomainIdExpressionHelper TypeId
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "TypeId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(oSearchAttribute);
            }
        }
        public DomainIdExpressionHelper CreatorId
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "CreatorId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(oSearchAttribute);
            }
        }


        public DomainIdExpressionHelper AssignedOwnerId
        {
            get
            {
                // The assigned owner is tagged with the TaskUser domain, as is ManagedById below.
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.TaskUser,
                    AttributeName = "AssignedOwnerId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(oSearchAttribute);
            }
        }
        public DomainIdExpressionHelper StatusId
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType =  SearchDomainTypeIndicator.Task,
                    AttributeName = "StatusId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(oSearchAttribute);
            }
        }

        public DomainIdExpressionHelper PriorityId
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "PriorityId",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(oSearchAttribute);
            }
        }
        public DomainIdExpressionHelper ManagedById
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.TaskUser,
                    AttributeName = "ManagedById",
                    AttributeType = SearchAttributeTypeIndicator.DomainId,
                    AttributePath = m_module
                };
                return new DomainIdExpressionHelper(oSearchAttribute);
            }
        }
        public DateExpressionHelper DueDate
        {
            get
            {
                // Date-only attributes pair the DateType value type with DateExpressionHelper; the
                // DateTime variants pair DateTimeType with DateTimeExpressionHelper under separate
                // attribute names.
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "DueDate",
                    AttributeType = SearchAttributeTypeIndicator.DateType,
                    AttributePath = m_module
                };
                return new DateExpressionHelper(oSearchAttribute);
            }
        }

        /// <summary>
        /// DueDateTime is a separate attribute name from DueDate, so Parse resolves the two on
        /// their own.
        /// </summary>
        public DateTimeExpressionHelper DueDateTime
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "DueDateTime",
                    AttributeType = SearchAttributeTypeIndicator.DateTimeType,
                    AttributePath = m_module
                };
                return new DateTimeExpressionHelper(oSearchAttribute);
            }
        }

        public DateExpressionHelper CompletedDate
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "CompletedDate",
                    AttributeType = SearchAttributeTypeIndicator.DateType,
                    AttributePath = m_module
                };
                return new DateExpressionHelper(oSearchAttribute);
            }
        }

        /// <summary>
        /// Like every other attribute here, its path comes from m_module, which its field
        /// initializer sets before any getter can run.
        /// </summary>
        public DateTimeExpressionHelper CompletedDateTime
        {
            get
            {
                SearchAttribute oSearchAttribute = new SearchAttribute()
                {
                    AttributeDomainType = SearchDomainTypeIndicator.Task,
                    AttributeName = "CompletedDateTime",
                    AttributeType = SearchAttributeTypeIndicator.DateTimeType,
                    AttributePath = m_module
                };
                return new DateTimeExpressionHelper(oSearchAttribute);
            }
        }
        /// <summary>
        /// Serves both as the AttributePath of every attribute built here and as the prefix Parse
        /// accepts before a dot, so changing its initial value changes both.
        /// </summary>
        protected string m_module = "Task";
    }
}
