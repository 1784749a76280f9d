// Stands in for the core's milestone models (ZalsaRen.InterAction.API.Core.Models.Milestones and
// ...Core.Models): a milestone with the fields of its 008 MilestoneData, its look-ups (types, sub-types,
// statuses, priorities, objective types), and the criteria and return options of a milestone search.
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models.Milestones
{
    public class MilestoneModel : ModelObject<DomainId>
    {
        public string Name { get; set; }
        public string DueDate { get; set; }
        public string CompletionDate { get; set; }
        public string StartDate { get; set; }
        public string TargetValue { get; set; }
        public string Notes { get; set; }
        public DomainId TypeId { get; set; }
        public DomainId SubTypeId { get; set; }
        public DomainId PriorityId { get; set; }
        public DomainId StatusId { get; set; }
        public List<DomainId> RegardedProjectIds { get; set; }
        public List<MilestoneRelationshipInformationData> RegardedRelationships { get; set; }
        public DomainId ParentMilestoneId { get; set; }
        public List<DomainId> ChildrenMilestoneIds { get; set; }
        public string LastEditId { get; set; }
        public string LastEditDateTime { get; set; }
        public string CreateId { get; set; }
        public string CreateDateTime { get; set; }
        public List<DomainId> AssignedToIds { get; set; }
        public List<DomainId> AssociatedContactIds { get; set; }
        public List<MilestoneIssueData> Issues { get; set; }
        public List<MilestoneObjectiveData> Objectives { get; set; }
        public UpdateActionIndicator UpdateAction { get; set; }
    }

    public class MilestoneTypeModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsOutOfBox { get; set; }
    }

    public class MilestoneSubTypeModel
    {
        public DomainId Id { get; set; }
        public DomainId MilestoneTypeId { get; set; }
        public string Name { get; set; }
        public string PluralName { get; set; }
        public string Description { get; set; }
        public bool IsOutOfBox { get; set; }
    }

    public class MilestoneStatusModel
    {
        public DomainId Id { get; set; }
        public DomainId MilestoneTypeId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsOutOfBox { get; set; }
    }

    public class MilestonePriorityModel
    {
        public DomainId Id { get; set; }
        public DomainId MilestoneTypeId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public short OutOfBoxIndicator { get; set; }
    }

    public class MilestoneObjectiveTypeModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public bool? IsActive { get; set; }
    }

    public class MilestoneTypeSearchCriteriaModel
    {
        public MilestoneTypeSearchCriteriaModel(MilestoneTypeSearchCriteriaData data)
        {
        }
    }

    public class MilestoneSubTypeSearchCriteriaModel
    {
        public MilestoneSubTypeSearchCriteriaModel(MilestoneSubTypeSearchCriteriaData data)
        {
        }
    }

    public class MilestoneStatusSearchCriteriaModel
    {
        public MilestoneStatusSearchCriteriaModel(MilestoneStatusSearchCriteriaData data)
        {
        }
    }

    public class MilestonePrioritySearchCriteriaModel
    {
        public MilestonePrioritySearchCriteriaModel(MilestonePrioritySearchCriteriaData data)
        {
        }
    }
}

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class MilestoneSearchCriteriaModel : TransportCopyModel
    {
        public MilestoneSearchCriteriaModel(MilestoneSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public List<DomainId> ProjectIds { get; set; }
        public DomainId TypeId { get; set; }
        public DomainId SubTypeId { get; set; }
    }

    public class MilestoneReturnOptionsModel : TransportCopyModel
    {
        public MilestoneReturnOptionsModel(MilestoneReturnOptionsData data) : base(data)
        {
        }

        public bool? IncludeRegardedProjects { get; set; }
        public bool? IncludeRegardedRelationships { get; set; }
        public bool? IncludeAssignedTo { get; set; }
        public bool? IncludeAssociatedContacts { get; set; }
        public bool? IncludeMilestoneStatuses { get; set; }
        public bool? IncludeMilestonePriorities { get; set; }
        public bool? IncludeMilestoneTypes { get; set; }
        public bool? IncludeMilestoneSubTypes { get; set; }
        public bool? IncludeParent { get; set; }
        public bool? IncludeChildren { get; set; }
    }
}
