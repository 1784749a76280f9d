// Stands in for the core's relationship, relationship type, strength range set and connection models
// (ZalsaRen.InterAction.API.Core.Models) that the relationship and connection services fill and read.
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class RelationshipSearchCriteriaModel : TransportCopyModel
    {
        public RelationshipSearchCriteriaModel(RelationshipSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public DomainId ContactId { get; set; }
        public DomainId RelatedContactId { get; set; }
        public DomainId RelationshipTypeId { get; set; }
        public bool? IncludeFormer { get; set; }
        public DomainId ContactFolderId { get; set; }
        public DomainId RelatedContactFolderId { get; set; }
    }

    public class RelationshipReturnOptionsModel : TransportCopyModel
    {
        public RelationshipReturnOptionsModel()
        {
        }

        public RelationshipReturnOptionsModel(RelationshipReturnOptionsData data) : base(data)
        {
        }

        public bool? IncludeContact { get; set; }
        public bool? IncludeRelatedContact { get; set; }
        public bool? IncludeConverseRelationship { get; set; }
        public bool? IncludeTotalCount { get; set; }
    }

    /// <summary>The expression of an advanced search: parsed from its text, or as built.</summary>
    public class RelationshipAdvancedSearchModel
    {
        public RelationshipAdvancedSearchModel(object expression)
        {
            var text = expression as string;
            Expression = text != null ? CompoundSearchExpression.Parse(text, new RelationshipSearchExpressionCreator()) : (ISearchExpression)expression;
        }

        public ISearchExpression Expression { get; }
    }

    public class RelationshipAdvancedSearchOptionsModel : TransportCopyModel
    {
        public RelationshipAdvancedSearchOptionsModel()
        {
        }

        public RelationshipAdvancedSearchOptionsModel(RelationshipAdvancedSearchOptionsData data) : base(data)
        {
        }

        public bool? IncludeFormer { get; set; }
    }

    public class RelationshipTypeModel : ModelObject<DomainId>
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public bool IsValidForPersonToPerson { get; set; }
        public bool IsValidForPersonToCompany { get; set; }
        public bool IsValidForCompanyToPerson { get; set; }
        public bool IsValidForCompanyToCompany { get; set; }
        public DomainId ConverseTypeId { get; set; }
        public bool IsKey { get; set; }
        public string CategoryName { get; set; }
        public int WeightedOrder { get; set; }
        public DomainId StrengthRangeSetId { get; set; }
        /// <summary>The group whose members may use the type; null: every user.</summary>
        public DomainId PermissionGroupId { get; set; }
    }

    public class RelationshipTypeSearchCriteriaModel : TransportCopyModel
    {
        public RelationshipTypeSearchCriteriaModel()
        {
        }

        public RelationshipTypeSearchCriteriaModel(RelationshipTypeSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public bool? IncludeInactive { get; set; }
        public string Name { get; set; }
        public bool? IsValidForPersonContact { get; set; }
        public bool? IsValidForCompanyContact { get; set; }
        public string CategoryName { get; set; }
        public bool? OnlyKeyRelationshipTypes { get; set; }
        public bool? StartsWithSearch { get; set; }
    }

    public class RelationshipStrengthRangeSetModel : ModelObject<DomainId>
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public List<RelationshipStrengthRangeItemModel> Items { get; set; }
    }

    public class RelationshipStrengthRangeItemModel : ModelObject<DomainId>
    {
        public string Description { get; set; }
        public int MinimumValue { get; set; }
        public int MaximumValue { get; set; }
        public int DisplayRank { get; set; }
    }

    public class RelationshipStrengthRangeSetSearchCriteriaModel : TransportCopyModel
    {
        public RelationshipStrengthRangeSetSearchCriteriaModel(RelationshipStrengthRangeSetSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public bool? IncludeInactive { get; set; }
    }

    public class MutualRelationshipReturnOptionsModel : TransportCopyModel
    {
        public MutualRelationshipReturnOptionsModel(MutualRelationshipReturnOptionsData data) : base(data)
        {
        }

        public bool? IncludeContact { get; set; }
    }

    public class CoworkerConnectionSearchCriteriaModel
    {
        public DomainId ContactId { get; set; }
    }

    /// <summary>Query results are returned unless the caller turns them off.</summary>
    public class CoworkerConnectionReturnOptionsModel
    {
        public bool IncludeContacts { get; set; }
        public bool? IncludeQueryResults { get; set; } = true;
        public bool IncludeRelationships { get; set; }
        public bool? IncludeTotalCount { get; set; }
        public SimpleSortModel SortContext { get; set; }
    }

    public class EmployeeConnectionsSearchCriteriaModel
    {
        public DomainId CompanyContactId { get; set; }
        public EmployeeConnectionType ConnectionType { get; set; }
    }

    public class EmployeeConnectionsReturnOptionsModel : CoworkerConnectionReturnOptionsModel
    {
    }
}
