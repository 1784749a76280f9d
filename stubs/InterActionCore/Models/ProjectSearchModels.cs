// Stands in for the core's project search, relationship, security, forecast, nomenclature and constant
// models (ZalsaRen.InterAction.API.Core.Models): criteria take over the same-named members of the
// request's 008 object.
using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class ProjectSearchCriteriaModel : TransportCopyModel
    {
        public ProjectSearchCriteriaModel()
        {
        }

        public ProjectSearchCriteriaModel(ProjectSearchCriteriaData data, CoreRequest request) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public List<DomainId> Ids { get; set; }
        public string Name { get; set; }
        public DomainId PrimaryTypeId { get; set; }
        public DomainId TypeId { get; set; }
        public DomainId ModuleId { get; set; }
        public DomainId ContactId { get; set; }
        public bool? StartsWithSearch { get; set; }
    }

    public class ProjectAdvancedSearchModel
    {
        public ProjectAdvancedSearchModel(object expression)
        {
            Expression = expression == null ? string.Empty : expression.ToString();
            SearchExpression = expression as ZalsaRen.InterAction.API.Common.AdvancedSearch.ISearchExpression;
        }

        public string Expression { get; private set; }

        /// <summary>The expression as built, when one was given (null matches every project).</summary>
        public ZalsaRen.InterAction.API.Common.AdvancedSearch.ISearchExpression SearchExpression { get; private set; }
    }

    public class ProjectReturnOptionsModel : TransportCopyModel
    {
        public ProjectReturnOptionsModel()
        {
        }

        public ProjectReturnOptionsModel(ProjectReturnOptionsData data) : base(data)
        {
            Types = data.IncludeProjectTypes == true;
        }

        public bool Types { get; set; }
        public bool? IncludeAllFields { get; set; }
        public List<DomainId> SpecifiedFieldList { get; set; }
    }

    public class ProjectMemberModelSort : SimpleSortModel
    {
        public ProjectMemberModelSort(SortContextData sortContext) : base(sortContext)
        {
        }
    }

    public class ProjectMemberSearchCriteriaModel : TransportCopyModel
    {
        public ProjectMemberSearchCriteriaModel(ProjectMemberSearchCriteriaData data) : base(data)
        {
        }

        public DomainId ProjectId { get; set; }
        public DomainId RoleTypeId { get; set; }
        public bool? IncludeInactive { get; set; }
        public bool? KeyRolesOnly { get; set; }
        public List<DomainId> ContactIds { get; set; }
    }

    public class ProjectMemberReturnOptionsModel : TransportCopyModel
    {
        public ProjectMemberReturnOptionsModel(ProjectMemberReturnOptionsData data) : base(data)
        {
            IncludeContact = data.IncludeContact == true;
            IncludeProject = data.IncludeProject == true;
        }

        public bool IncludeContact { get; set; }
        public bool IncludeProject { get; set; }
    }

    public class ContactReturnOptionsModel : TransportCopyModel
    {
        public ContactReturnOptionsModel()
        {
        }

        public ContactReturnOptionsModel(object data) : base(data)
        {
        }

        public AddressFlags AddressChoices { get; set; }
        public PhoneFlags PhoneChoices { get; set; }
        public ElectronicAddressFlags ElectronicAddressChoices { get; set; }
        public bool? IncludeQueryResults { get; set; }
        public bool? IncludeTotalCount { get; set; }
        public AdditionalFieldTypeIndicator IncludeAdditionalFields { get; set; }
        public AdditionalFieldTypeIndicator IncludeAdditionalFieldDefinitions { get; set; }
        public NoteTypeIndicator IncludeNotes { get; set; }
        public bool IncludeUserPersonFirmCompanyInfo { get; set; }
        public UserFirmPreferenceIndicator UserFirmPreference { get; set; }
    }

    public class ProjectRelationshipModel
    {
        public DomainId ProjectId { get; set; }
        public DomainId RelatedProjectId { get; set; }
        public DomainId ProjectRelationshipTypeId { get; set; }
        public string ProjectRelationshipTypeName { get; set; }
    }

    public class ProjectRelationshipSearchCriteriaModel : TransportCopyModel
    {
        public ProjectRelationshipSearchCriteriaModel(ProjectRelationshipSearchCriteriaData data) : base(data)
        {
        }

        public DomainId StartingProjectId { get; set; }
        public DomainId ProjectRelationshipTypeId { get; set; }
        public DomainId ModuleId { get; set; }
    }

    public class ProjectRelationshipReturnOptionsModel : TransportCopyModel
    {
        public ProjectRelationshipReturnOptionsModel(object data) : base(data)
        {
        }
    }

    public class ProjectAccessRightModel
    {
        public DomainId Id { get; set; }
        public bool? CanView { get; set; }
        public bool? CanEdit { get; set; }
    }

    public class ProjectSecurityModel
    {
        public DomainId Id { get; set; }
        public DomainId ProjectId { get; set; }
        public DomainId EntityId { get; set; }
        public ProjectAccessEntityType EntityType { get; set; }
        public DomainId AccessorId { get; set; }
        public AccessorType AccessorType { get; set; }
        public ProjectAccessRightsData ProjectAccessRights { get; set; }
    }

    public class ProjectForecastSearchCriteriaModel
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool? IncludeOnHoldProjects { get; set; }
        public bool? IncludeRestrictedProjects { get; set; }
        public string RequiredUnitOfMeasure { get; set; }
    }

    public class ProjectForecastStageModel
    {
        public DomainId StageId { get; set; }
        public string StageName { get; set; }
        public int ProjectCount { get; set; }
    }

    public class ProjectForecastModel
    {
        public List<ProjectForecastStageModel> Stages { get; set; } = new List<ProjectForecastStageModel>();
    }


    public class ProjectNomenclatureSearchCriteriaModel : TransportCopyModel
    {
        public ProjectNomenclatureSearchCriteriaModel(ProjectNomenclatureSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public DomainId ProjectTypeId { get; set; }
        public NomenclatureType? NomenclatureType { get; set; }
    }

    public class ProjectConstantModel
    {
        public DomainId Id { get; set; }
        public DomainId ProjectTypeId { get; set; }
        public string AdministratorLabel { get; set; }
        public string ConstantLabel { get; set; }
        public string ConstantValue { get; set; }
    }

    public class ProjectConstantSearchCriteriaModel : TransportCopyModel
    {
        public ProjectConstantSearchCriteriaModel(ProjectConstantSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public DomainId ProjectTypeId { get; set; }
    }

    public class ProjectTypeSearchCriteriaModel : TransportCopyModel
    {
        public ProjectTypeSearchCriteriaModel(ProjectTypeSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public DomainId ModuleId { get; set; }
    }

    public class ProjectTypeReturnOptionsModel : TransportCopyModel
    {
        public ProjectTypeReturnOptionsModel(object data) : base(data)
        {
        }
    }

    public class ProjectRoleSearchCriteriaModel
    {
        public ProjectRoleSearchCriteriaModel()
        {
        }

        public ProjectRoleSearchCriteriaModel(string moduleId, ProjectRoleSearchCriteriaData data)
        {
            ModuleId = DomainId.Parse(moduleId);
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            ProjectTypeId = string.IsNullOrEmpty(data.ProjectTypeId) ? null : DomainId.Parse(data.ProjectTypeId);
        }

        public DomainId ModuleId { get; set; }
        public DomainId Id { get; set; }
        public DomainId ProjectTypeId { get; set; }
    }
}
