// Stands in for the core's paging and sorting models (ZalsaRen.InterAction.API.Core.Models) that every
// director search takes: page number and size (default size from the DefaultPageSize application
// default), and sort levels by field name.
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class PagingOptionsModel
    {
        public PagingOptionsModel()
        {
        }

        public PagingOptionsModel(PageContextData data)
        {
            PageNumber = data.PageNumber;
            PageSize = data.PageSize;
        }

        /// <summary>Every item on one page.</summary>
        public bool All { get; set; }

        public int PageNumber { get; set; }

        public int PageSize { get; set; }

        public void FillInDefaultValues(CoreRequest request)
        {
            if (PageNumber < 1)
            {
                PageNumber = 1;
            }
            if (PageSize < 1)
            {
                PageSize = int.Parse(request.Directors.ApplicationDefaultDirector.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.DefaultPageSize));
            }
        }

        public List<T> PageItems<T>(IEnumerable<T> items, out bool hasNextPage)
        {
            List<T> all = items.ToList();
            if (All || PageSize < 1)
            {
                hasNextPage = false;
                return all;
            }
            int skip = (Math.Max(PageNumber, 1) - 1) * PageSize;
            hasNextPage = all.Count > skip + PageSize;
            return all.Skip(skip).Take(PageSize).ToList();
        }
    }

    public class SimpleSortModel
    {
        public SimpleSortModel(SortContextData data)
        {
            Levels = (data?.SortLevels ?? new List<SortLevelData>())
                .Select(level => Tuple.Create(level.SortExpression, !string.Equals(level.SortDirection, "Descending", StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        /// <summary>Field name and whether ascending, first level first.</summary>
        public List<Tuple<string, bool>> Levels { get; }

        /// <summary>Orders by the public properties named by the levels; "Default", unknown names and values that cannot be compared keep the order.</summary>
        public List<T> Sort<T>(IEnumerable<T> items)
        {
            IOrderedEnumerable<T> ordered = null;
            foreach (var level in Levels)
            {
                var property = typeof(T).GetProperty(level.Item1 ?? string.Empty);
                if (property == null || !typeof(IComparable).IsAssignableFrom(Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType))
                {
                    continue;
                }
                Func<T, object> key = item => property.GetValue(item, null);
                ordered = ordered == null
                    ? (level.Item2 ? items.OrderBy(key) : items.OrderByDescending(key))
                    : (level.Item2 ? ordered.ThenBy(key) : ordered.ThenByDescending(key));
            }
            return (ordered ?? items).ToList();
        }
    }

    /// <summary>Sort levels whose names are members of the 004 sort-field type T.</summary>
    public class SortModel<T> : SimpleSortModel
    {
        public SortModel(SortContextData data) : base(data)
        {
        }
    }
}
