// Stands in for the core's ProjectDirector.FindProjectSummary (ZalsaRen.InterAction.API.Core.Directors): the
// projects of a module that an advanced search expression (built with the 004 search expression creators)
// matches, evaluated against the in-memory projects, their field values and members.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class ProjectDirector
    {
        /// <summary>The count, the (paged) projects by name, or both, as the summary options ask.</summary>
        public FindResult FindProjectSummary(ProjectAdvancedSearchModel search, ProjectAdvancedSearchOptionsModel options, PagingOptionsModel pagingOptions,
            ProjectController.FindProjectSummaryOptions summaryOptions)
        {
            List<ProjectModel> found = Projects.All()
                .Where(p => (options?.ModuleId == null || p.ModuleId == options.ModuleId) && Matches(p, search?.SearchExpression))
                .OrderBy(p => p.Row.ProjectName).ToList();
            bool hasNextPage = false;
            List<ProjectModel> page = found;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
                page = pagingOptions.PageItems(found, out hasNextPage);
            }
            return new FindResult
            {
                ProjectModels = summaryOptions == ProjectController.FindProjectSummaryOptions.IncludeCountOnly ? null : page.Select(p => p.Clone()).ToList(),
                TotalCount = summaryOptions == ProjectController.FindProjectSummaryOptions.IncludeListModels ? (int?)null : found.Count,
                HasNextPage = hasNextPage
            };
        }

        private static bool Matches(ProjectModel project, ISearchExpression expression)
        {
            var compound = expression as CompoundSearchExpression;
            if (compound != null)
            {
                switch (compound.LogicalOperator)
                {
                    case LogicalOperatorIndicator.OR:
                        return Matches(project, compound.LeftExpression) || (compound.RightExpression != null && Matches(project, compound.RightExpression));
                    case LogicalOperatorIndicator.NOT:
                        return !Matches(project, compound.LeftExpression);
                    default:
                        return Matches(project, compound.LeftExpression) && Matches(project, compound.RightExpression);
                }
            }
            var term = expression as SearchExpression;
            if (term == null)
            {
                return true;
            }
            SearchAttribute attribute = term.SearchAttribute;
            string path = attribute.AttributePath ?? string.Empty;
            object wanted = term.SearchValues == null ? null : term.SearchValues.FirstOrDefault();
            IEnumerable<object> values;
            if (path.EndsWith(".Fields"))
            {
                ProjectFieldModel field;
                values = project.Fields.TryGetValue(DomainId.Parse(attribute.AttributeName), out field)
                    ? field.Values.Select(v => (object)v.StringValue) : Enumerable.Empty<object>();
            }
            else if ((path.EndsWith(".Member") && attribute.AttributeName == "Id") || (path.EndsWith(".ProjectMemberRole") && attribute.AttributeName == "ContactId"))
            {
                lock (ProjectMemberDirector.Members)
                {
                    values = ProjectMemberDirector.Members.Where(m => m.ProjectId == project.Id).Select(m => (object)m.FirmContactId).ToList();
                }
            }
            else if (attribute.AttributeName == "PrimaryProjectTypeId")
            {
                values = new object[] { project.PrimaryType?.Id };
            }
            else if (attribute.AttributeName == "Id")
            {
                values = new object[] { project.Id };
            }
            else
            {
                InvalidArgumentException.Throw(attribute.ToString());
                return false;
            }
            return values.Any(value => Compare(value, wanted, term.SearchOperator));
        }

        /// <summary>Dates compare as dates, ids as ids, other values as text without regard to case.</summary>
        private static bool Compare(object value, object wanted, ExpressionOperatorIndicator op)
        {
            if (value == null || wanted == null)
            {
                return op == ExpressionOperatorIndicator.IsNotEqualTo ? (value == null) != (wanted == null) : false;
            }
            DateTime left, right;
            int order = DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out left)
                && DateTime.TryParse(wanted.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out right)
                ? left.CompareTo(right)
                : value is DomainId || wanted is DomainId
                    ? (DomainId.Parse(value.ToString()).Equals(DomainId.Parse(wanted.ToString())) ? 0 : 1)
                    : string.Compare(value.ToString(), wanted.ToString(), StringComparison.OrdinalIgnoreCase);
            switch (op)
            {
                case ExpressionOperatorIndicator.IsEqualTo:
                    return order == 0;
                case ExpressionOperatorIndicator.IsNotEqualTo:
                    return order != 0;
                case ExpressionOperatorIndicator.GreaterThan:
                    return order > 0;
                case ExpressionOperatorIndicator.GreaterThanOrEqualTo:
                    return order >= 0;
                case ExpressionOperatorIndicator.LessThan:
                    return order < 0;
                case ExpressionOperatorIndicator.LessThanOrEqualTo:
                    return order <= 0;
                default:
                    InvalidArgumentException.Throw(op.ToString());
                    return false;
            }
        }
    }
}
