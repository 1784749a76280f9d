// Stands in for the core's RelationshipTypeDirector and RelationshipStrengthRangeSetDirector: relationship
// types and strength range sets read from the [RelationshipTypes] and [RelationshipStrengthRangeSets]
// sections of InterActionCore.data, searched in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public RelationshipTypeDirector RelationshipTypeDirector => new RelationshipTypeDirector();

        public RelationshipStrengthRangeSetDirector RelationshipStrengthRangeSetDirector => new RelationshipStrengthRangeSetDirector();
    }

    public class RelationshipTypeDirector
    {
        /// <summary>
        /// Rows "id = name, converse type id, person-person, person-company, company-person, company-company,
        /// key, category, weighted order, active, strength range set id".
        /// </summary>
        internal static readonly MemoryTable<RelationshipTypeModel> Table = new MemoryTable<RelationshipTypeModel>("RelationshipTypes", (id, v) => new RelationshipTypeModel
        {
            Id = id,
            Name = v[0],
            ConverseTypeId = DomainId.Parse(v[1]),
            IsValidForPersonToPerson = bool.Parse(v[2]),
            IsValidForPersonToCompany = bool.Parse(v[3]),
            IsValidForCompanyToPerson = bool.Parse(v[4]),
            IsValidForCompanyToCompany = bool.Parse(v[5]),
            IsKey = bool.Parse(v[6]),
            CategoryName = v[7],
            WeightedOrder = int.Parse(v[8]),
            IsActive = bool.Parse(v[9]),
            StrengthRangeSetId = DomainId.Parse(v[10]),
            PermissionGroupId = v.Length > 11 && v[11].Length > 0 ? DomainId.Parse(v[11]) : null
        });

        /// <summary>Active types matching every criterion given (all active types without criteria), by weighted order.</summary>
        public IList<RelationshipTypeModel> FindRelationshipTypes(RelationshipTypeSearchCriteriaModel criteria)
        {
            criteria = criteria ?? new RelationshipTypeSearchCriteriaModel();
            return Table.All().Where(t => (criteria.Id == null || t.Id == criteria.Id)
                    && (criteria.IncludeInactive == true || t.IsActive)
                    && (string.IsNullOrEmpty(criteria.Name) || (criteria.StartsWithSearch == true
                        ? t.Name.StartsWith(criteria.Name, StringComparison.OrdinalIgnoreCase)
                        : t.Name.Equals(criteria.Name, StringComparison.OrdinalIgnoreCase)))
                    && (string.IsNullOrEmpty(criteria.CategoryName) || string.Equals(t.CategoryName, criteria.CategoryName, StringComparison.OrdinalIgnoreCase))
                    && (criteria.OnlyKeyRelationshipTypes != true || t.IsKey)
                    && (criteria.IsValidForPersonContact != true || t.IsValidForPersonToPerson || t.IsValidForPersonToCompany)
                    && (criteria.IsValidForCompanyContact != true || t.IsValidForCompanyToPerson || t.IsValidForCompanyToCompany))
                .OrderBy(t => t.WeightedOrder).ThenBy(t => t.Name).ToList();
        }
    }

    public class RelationshipStrengthRangeSetDirector
    {
        /// <summary>Rows "id = name, description, active, items" with items "description min-max" separated by ;.</summary>
        internal static readonly MemoryTable<RelationshipStrengthRangeSetModel> Table = new MemoryTable<RelationshipStrengthRangeSetModel>("RelationshipStrengthRangeSets", (id, v) => new RelationshipStrengthRangeSetModel
        {
            Id = id,
            Name = v[0],
            Description = v[1],
            IsActive = bool.Parse(v[2]),
            Items = v[3].Split(';').Select((item, rank) =>
            {
                string text = item.Trim();
                string[] range = text.Substring(text.LastIndexOf(' ') + 1).Split('-');
                return new RelationshipStrengthRangeItemModel
                {
                    Id = new DomainId(id.SingleId * 100 + rank + 1),
                    Description = text.Substring(0, text.LastIndexOf(' ')),
                    MinimumValue = int.Parse(range[0]),
                    MaximumValue = int.Parse(range[1]),
                    DisplayRank = rank + 1
                };
            }).ToList()
        });

        /// <summary>Active sets (or every set, with IncludeInactive), one set when an id is given.</summary>
        public IList<RelationshipStrengthRangeSetModel> FindRelationshipStrengthRangeSets(RelationshipStrengthRangeSetSearchCriteriaModel criteria)
        {
            return Table.All().Where(s => criteria == null
                    || ((criteria.Id == null || s.Id == criteria.Id) && (criteria.IncludeInactive == true || s.IsActive)))
                .Where(s => criteria != null || s.IsActive)
                .OrderBy(s => s.Name).ToList();
        }
    }
}
