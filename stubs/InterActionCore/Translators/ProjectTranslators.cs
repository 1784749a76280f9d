// Stands in for the core's project translators (ZalsaRen.InterAction.API.Core.Translators): projects,
// types, members, relationships, security entries and forecasts between the core models and the 008
// transport classes.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    /// <summary>Builds a new project from its transport form, or applies the changes to the original one.</summary>
    public class ProjectTranslator
    {
        private readonly ProjectModel m_Original;
        private readonly IList<ProjectTypeModel> m_Types;

        public ProjectTranslator()
        {
        }

        public ProjectTranslator(ProjectModel original, IList<ProjectTypeModel> types)
        {
            m_Original = original;
            m_Types = types;
        }

        public static UpdateActionIndicator UpdateAction(FieldValueData value)
        {
            return value == null || string.IsNullOrEmpty(value.UpdateAction)
                ? UpdateActionIndicator.DoNothing
                : (UpdateActionIndicator)Enum.Parse(typeof(UpdateActionIndicator), value.UpdateAction, true);
        }

        public ProjectModel TranslateToModel(CoreRequest request, ProjectData data)
        {
            IList<ProjectTypeModel> types = m_Types;
            if (types == null)
            {
                var typeDirector = request.Directors.ProjectTypeDirector;
                types = typeDirector.FindChildrenByParentId(typeDirector.FindParentByChildId(ParseType(data.PrimaryType?.Value)).Id);
            }
            Func<string, ProjectTypeModel> findType = id => types.FirstOrDefault(t => t.Id == ParseType(id)) ?? throw new InvalidProjectTypeIdException(id);
            ProjectModel project = m_Original;
            if (project == null)
            {
                if (data.Name == null)
                {
                    MissingArgumentException.Throw("Project.Name");
                }
                project = new ProjectModel(findType(data.PrimaryType.Value));
                project.Row.ProjectName = data.Name.Value;
            }
            else
            {
                if (data.Name != null && UpdateAction(data.Name) != UpdateActionIndicator.DoNothing)
                {
                    project.Row.ProjectName = data.Name.Value;
                }
                if (data.PrimaryType != null && UpdateAction(data.PrimaryType) != UpdateActionIndicator.DoNothing)
                {
                    project.PrimaryType = findType(data.PrimaryType.Value);
                    project.Types.AddUnique(project.PrimaryType);
                }
            }
            foreach (FieldValueData type in data.Types?.Values ?? new List<FieldValueData>())
            {
                if (UpdateAction(type) == UpdateActionIndicator.Delete)
                {
                    project.Types.Remove(findType(type.Value));
                }
                else
                {
                    project.Types.AddUnique(findType(type.Value));
                }
            }
            var definitions = Directors.ProjectReferenceData.Definitions();
            foreach (ProjectFieldData field in data.Fields ?? new List<ProjectFieldData>())
            {
                IProjectFieldDefinition definition;
                // the types travel in PrimaryType and Types; the name is also a field (9001)
                if (!definitions.TryGetValue(DomainId.Parse(field.DefinitionId), out definition) || definition == ProjectModel.TypeDefinition)
                {
                    continue;
                }
                ProjectFieldModel target;
                if (!project.Fields.TryGetValue(definition.Id, out target))
                {
                    project.Fields[definition.Id] = target = new ProjectFieldModel { Definition = definition, Project = project };
                    project.FieldDefinitions[definition.Id] = definition;
                }
                foreach (FieldValueData value in field.Values ?? new List<FieldValueData>())
                {
                    IProjectFieldValue existing = target.Values.FirstOrDefault(v => (value.Id != null && v.Id == DomainId.Parse(value.Id)) || v is ProjectMasterFieldValue);
                    if (existing is ProjectMasterFieldValue)
                    {
                        // the name's one value lives in the project row
                        if (UpdateAction(value) != UpdateActionIndicator.Delete && !string.IsNullOrEmpty(value.Value))
                        {
                            existing.StringValue = value.Value;
                        }
                        continue;
                    }
                    if (UpdateAction(value) == UpdateActionIndicator.Delete)
                    {
                        target.Values.Remove(existing);
                        continue;
                    }
                    if (existing == null)
                    {
                        if (!((ProjectCustomFieldDefinitionModel)definition).IsMultiValue)
                        {
                            target.Values.Clear();
                        }
                        var table = new Data.DataSets.ProjectCustomFieldValueDataSet.ProjectCustomFieldValueDataTable();
                        existing = new ProjectCustomFieldValue((ProjectCustomFieldDefinitionModel)definition, project, table.NewProjectCustomFieldValueRow());
                        target.Values.Add(existing);
                    }
                    existing.StringValue = value.Value;
                    existing.SecondaryValue = value.SecondaryValue;
                }
            }
            return project;
        }

        private static DomainId ParseType(string id)
        {
            DomainId typeId;
            if (!DomainId.TryParse(id, out typeId))
            {
                throw new InvalidProjectTypeIdException("Invalid id format: " + id);
            }
            return typeId;
        }
    }

    /// <summary>A type's projects may be added and viewed only when its module is licensed (none is).</summary>
    public class ProjectTypeTranslator
    {
        public ProjectTypeData TranslateToTransport(ProjectTypeModel model)
        {
            bool licensed = new Directors.ProjectTypeDirector(null).GetLicensedModules().Any(m => m.Module.Id == model.Module.Id);
            return new ProjectTypeData { Id = model.Id.ToString(), Name = model.Name, PluralName = model.Name, IsActive = true, IsSearchable = true, CanAdd = licensed, CanView = licensed };
        }
    }

    public class ProjectMemberTranslator
    {
        public List<ProjectMemberData> TranslateToTransportList(List<ProjectMemberModel> members, bool includeContact)
        {
            return members.Select(m => new ProjectMemberData
            {
                Id = m.FirmContactId?.ToString(),
                ProjectId = m.ProjectId?.ToString(),
                ProjectName = m.ProjectName,
                ProjectResponsibility = m.ProjectResponsibility,
                IsProjectMemberActive = m.IsProjectMemberActive,
                DisplayName = m.DisplayName ?? m.Contact?.DisplayName,
                ProjectRoles = ServerObjectTranslator.TranslateToTransportList(m.ProjectRoleTypes ?? new List<ProjectRoleModel>()),
                Contact = includeContact && m.Contact != null ? ServerObjectTranslator.Map<ContactData>(m.Contact) : null
            }).ToList();
        }
    }

    public class ProjectRelationshipTranslator
    {
        public ProjectRelationshipModel TranslateToModel(ProjectRelationshipData data)
        {
            return new ProjectRelationshipModel
            {
                ProjectId = DomainId.Parse(data.ProjectId),
                RelatedProjectId = DomainId.Parse(data.RelatedProjectId),
                ProjectRelationshipTypeId = data.ProjectRelationshipType == null || string.IsNullOrEmpty(data.ProjectRelationshipType.Id) ? null : DomainId.Parse(data.ProjectRelationshipType.Id),
                ProjectRelationshipTypeName = data.ProjectRelationshipType?.Name
            };
        }
    }

    public class ProjectSecurityTranslator
    {
        public ProjectSecurityModel TranslateToModel(ProjectSecurityData data)
        {
            return TranslateToModel(data, new ProjectSecurityModel());
        }

        /// <summary>Applies the transport entry to the stored one.</summary>
        public ProjectSecurityModel TranslateToModel(ProjectSecurityData data, ProjectSecurityModel model)
        {
            if (!string.IsNullOrEmpty(data.Id))
            {
                model.Id = DomainId.Parse(data.Id);
            }
            model.EntityId = DomainId.Parse(data.EntityId);
            model.EntityType = (ProjectAccessEntityType)Enum.Parse(typeof(ProjectAccessEntityType), data.EntityType, true);
            if (data.UserGroupingAccessor != null)
            {
                model.AccessorId = DomainId.Parse(data.UserGroupingAccessor.EntityId);
                model.AccessorType = (AccessorType)Enum.Parse(typeof(AccessorType), data.UserGroupingAccessor.Type, true);
            }
            model.ProjectAccessRights = data.ProjectAccessRights ?? model.ProjectAccessRights;
            return model;
        }

        public ProjectSecurityData TranslateToTransport(ProjectSecurityModel model)
        {
            return new ProjectSecurityData
            {
                Id = model.Id.ToString(),
                EntityId = model.EntityId.ToString(),
                EntityType = model.EntityType.ToString(),
                UserGroupingAccessor = new UserGroupingData { EntityId = model.AccessorId?.ToString(), Type = model.AccessorType.ToString() },
                ProjectAccessRights = model.ProjectAccessRights
            };
        }
    }

    /// <summary>The signed-in user's rights on a project, from the security entries stored: each entry for the
    /// project, one of its types, a role the user's firm contact has on it, or all projects, given to the user, a
    /// group of the user or everyone, adds the rights it grants (a view-only grant gives view only).</summary>
    public class MyProjectAccessRightsTranslator
    {
        public MyProjectAccessRightsData TranslateToTransport(ProjectModel project)
        {
            CoreRequest request = CoreRequest.CurrentInstance;
            DomainId userId = request.Session.UserIDAsDomainId;
            DomainId contactId = request.User?.FirmContactId;
            var groups = request.Directors.GroupDirector.FindGroup(new GroupSearchCriteriaModel(new GroupSearchCriteriaData { UserId = userId.ToString() }), null, null).Groups.Select(g => g.Id).ToList();
            List<DomainId> roles;
            lock (Directors.ProjectMemberDirector.Members)
            {
                roles = Directors.ProjectMemberDirector.Members.Where(m => m.ProjectId == project.Id && m.FirmContactId == contactId)
                    .SelectMany(m => m.ProjectRoleTypes).Select(r => r.Id).ToList();
            }
            List<ProjectAccessRightsData> grants = Directors.ProjectSecurityDirector.Entries.All().Where(s =>
                    (s.EntityType == ProjectAccessEntityType.All
                        || (s.EntityType == ProjectAccessEntityType.Project && s.EntityId == project.Id)
                        || (s.EntityType == ProjectAccessEntityType.Type && project.Types.Any(t => t.Id == s.EntityId))
                        || (s.EntityType == ProjectAccessEntityType.Role && roles.Contains(s.EntityId)))
                    && (s.AccessorType == AccessorType.All
                        || (s.AccessorType == AccessorType.User && s.AccessorId == userId)
                        || (s.AccessorType == AccessorType.Group && groups.Contains(s.AccessorId))))
                .Select(s => s.ProjectAccessRights).Where(r => r != null).ToList();
            Func<IEnumerable<ProjectAccessRightData>, ProjectAccessRightData> any = rights => new ProjectAccessRightData
            {
                IsViewAllowed = rights.Any(r => r?.IsViewAllowed == true),
                IsEditAllowed = rights.Any(r => r?.IsEditAllowed == true)
            };
            // field security groups by their position
            int groupCount = grants.Select(g => g.SecurityGroupAccess?.Count ?? 0).DefaultIfEmpty(0).Max();
            return new MyProjectAccessRightsData
            {
                ProjectId = project.Id.ToString(),
                ProjectAccessRights = new ProjectAccessRightsData
                {
                    MemberAccess = any(grants.Select(g => g.MemberAccess)),
                    ActivityAccess = any(grants.Select(g => g.ActivityAccess)),
                    OwnMemberAccess = any(grants.Select(g => g.OwnMemberAccess)),
                    WebPartAccess = any(grants.Select(g => g.WebPartAccess)),
                    ProjectSecurityAccess = any(grants.Select(g => g.ProjectSecurityAccess)),
                    DeleteAccess = any(grants.Select(g => g.DeleteAccess)),
                    SecurityGroupAccess = Enumerable.Range(0, groupCount)
                        .Select(i => any(grants.Select(g => g.SecurityGroupAccess?.ElementAtOrDefault(i)))).ToList()
                }
            };
        }
    }

    public static partial class ServerObjectTranslator
    {
        public static ProjectData Translate(ProjectModel project)
        {
            return new ProjectData
            {
                Id = project.Id?.ToString(),
                ModuleId = project.ModuleId?.ToString(),
                Name = new FieldValueData { Value = project.Row.ProjectName, DisplayValue = project.Row.ProjectName },
                PrimaryType = new FieldValueData { Value = project.PrimaryType?.Id?.ToString(), DisplayValue = project.PrimaryType?.Name },
                Types = new ProjectFieldData
                {
                    DefinitionId = InterActionConstants.ProjectFieldId.ProjectType.ToString(),
                    Values = project.Types.Select(t => new FieldValueData { Value = t.Id.ToString(), DisplayValue = t.Name }).ToList()
                },
                Fields = project.Fields.Values.Where(f => f.Definition != ProjectModel.TypeDefinition).Select(f => new ProjectFieldData
                {
                    DefinitionId = f.Definition.Id.ToString(),
                    Values = f.Values.Select(v => new FieldValueData { Id = v.Id?.ToString(), Value = v.StringValue, DisplayValue = v.DisplayValue, SecondaryValue = v.SecondaryValue }).ToList()
                }).ToList(),
                IsFavorite = project.IsFavorite,
                CreateId = project.Row.CreateId?.ToString(),
                CreateDateTime = GlobalDateTime.CreateUnspecifiedDateTime(project.Row.CreateDate).ToString(),
                LastEditId = project.Row.LastEditId?.ToString(),
                LastEditDateTime = GlobalDateTime.CreateUnspecifiedDateTime(project.Row.ChangeDate).ToString()
            };
        }

        public static List<ProjectData> Translate(List<ProjectModel> projects) => projects.Where(p => p != null).Select(Translate).ToList();
        public static List<ProjectData> TranslateToTransportList(List<ProjectModel> projects) => Translate(projects);
        public static List<ProjectTypeData> TranslateToTransportList(List<ProjectTypeModel> types) => types.Select(new ProjectTypeTranslator().TranslateToTransport).ToList();
        public static List<ProjectRoleData> TranslateToTransportList(IList<ProjectRoleModel> roles) => MapList<ProjectRoleData>(roles);
        public static List<ProjectConstantData> TranslateToTransportList(List<ProjectConstantModel> constants) => MapList<ProjectConstantData>(constants);

        public static List<ProjectFieldDefinitionData> TranslateToTransportList(List<IProjectFieldDefinition> definitions)
        {
            return definitions.Select(d => new ProjectFieldDefinitionData
            {
                Id = d.Id.ToString(),
                Name = d.Name,
                PluralName = d.Name,
                DataType = d.DataType.ToString(),
                IsMultiValue = (d as ProjectCustomFieldDefinitionModel)?.IsMultiValue ?? false,
                UsesSecondaryField = d.UsesSecondaryField,
                // The stand-in's text and date fields carry no length limit or default.
                StringConstraints = d.DataType == ProjectFieldDataType.String ? new AdditionalFieldStringConstraintData() : null,
                DateConstraints = d.DataType == ProjectFieldDataType.Date ? new AdditionalFieldDateConstraintData { DefaultValueType = DateDefaultType.NoDefault.ToString() } : null,
                // The project-type field lists the project types (not the modules) of the data file.
                ListConstraints = d.Id != ProjectModel.TypeDefinition.Id ? null : new AdditionalFieldListConstraintData
                {
                    ListItems = Directors.ProjectReferenceData.Types.Where(t => t.ParentId != null)
                        .Select(t => new AdditionalFieldListItemData { Id = t.Id.ToString(), AdditionalFieldDefinitionId = d.Id.ToString(), Name = t.Name, IsActive = true, IsSearchable = true }).ToList()
                }
            }).ToList();
        }

        public static List<ProjectRelationshipData> TranslateToTransportList(List<ProjectRelationshipModel> relationships)
        {
            return relationships.Select(r => new ProjectRelationshipData
            {
                ProjectId = r.ProjectId.ToString(),
                RelatedProjectId = r.RelatedProjectId.ToString(),
                ProjectRelationshipType = new ProjectRelationshipTypeData { Id = r.ProjectRelationshipTypeId?.ToString(), Name = r.ProjectRelationshipTypeName }
            }).ToList();
        }

        public static ProjectMemberModel Translate(ProjectMemberData data, ActionType action)
        {
            return new ProjectMemberModel
            {
                ProjectId = string.IsNullOrEmpty(data.ProjectId) ? null : DomainId.Parse(data.ProjectId),
                FirmContactId = string.IsNullOrEmpty(data.Contact?.Id ?? data.Id) ? null : DomainId.Parse(data.Contact?.Id ?? data.Id),
                Contact = new ContactModel { Id = string.IsNullOrEmpty(data.Contact?.Id ?? data.Id) ? null : DomainId.Parse(data.Contact?.Id ?? data.Id) },
                ProjectResponsibility = data.ProjectResponsibility,
                IsProjectMemberActive = data.IsProjectMemberActive,
                ProjectRoleTypes = (data.ProjectRoles ?? new List<ProjectRoleData>()).Select(r => new ProjectRoleModel { Id = DomainId.Parse(r.Id), Name = r.Name }).ToList()
            };
        }

        public static ProjectForecastSearchCriteriaModel Translate(CoreRequest request, ProjectForecastSearchCriteriaData data)
        {
            GlobalDate start, end;
            return new ProjectForecastSearchCriteriaModel
            {
                StartDate = GlobalDate.TryParse(data.StartDate, out start) ? start.DateTime : (DateTime?)null,
                EndDate = GlobalDate.TryParse(data.EndDate, out end) ? end.DateTime : (DateTime?)null,
                IncludeOnHoldProjects = data.IncludeOnHoldProjects,
                IncludeRestrictedProjects = data.IncludeRestrictedProjects,
                RequiredUnitOfMeasure = data.RequiredUnitOfMeasure
            };
        }

        public static ProjectForecastSearchCriteriaData TranslateToTransport(CoreRequest request, ProjectForecastSearchCriteriaModel model)
        {
            return new ProjectForecastSearchCriteriaData
            {
                StartDate = model.StartDate.HasValue ? new GlobalDate(model.StartDate.Value).ToString() : null,
                EndDate = model.EndDate.HasValue ? new GlobalDate(model.EndDate.Value).ToString() : null,
                IncludeOnHoldProjects = model.IncludeOnHoldProjects,
                IncludeRestrictedProjects = model.IncludeRestrictedProjects,
                RequiredUnitOfMeasure = model.RequiredUnitOfMeasure
            };
        }

        public static ProjectForecastData Translate(CoreRequest request, ProjectForecastModel model)
        {
            return new ProjectForecastData
            {
                ProjectForecastStages = model.Stages.Select(s => new ProjectForecastStageData { StageId = s.StageId?.ToString(), StageName = s.StageName, NumberOfProjects = s.ProjectCount }).ToList()
            };
        }
    }
}
