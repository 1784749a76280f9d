// Stands in for the core's project directors (ZalsaRen.InterAction.API.Core.Directors): projects,
// project types and modules, members, relationships, security entries, roles, field definitions,
// constants and forecast criteria, held in memory. Types, roles, custom fields and
// constants are read once from the [ProjectTypes], [ProjectRoles], [ProjectFields] and [ProjectConstants]
// sections of InterActionCore.data; what the calls add is kept by id so the next call finds it.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public ProjectDirector ProjectDirector => new ProjectDirector(m_Request);
        public ProjectTypeDirector ProjectTypeDirector => new ProjectTypeDirector(m_Request);
        public ProjectMemberDirector ProjectMemberDirector => new ProjectMemberDirector(m_Request);
        public ProjectRelationshipDirector ProjectRelationshipDirector => new ProjectRelationshipDirector(m_Request);
        public ProjectSecurityDirector ProjectSecurityDirector => new ProjectSecurityDirector(m_Request);
        public ProjectRoleDirector ProjectRoleTypeDirector => new ProjectRoleDirector(m_Request);
        public ProjectFieldDirector ProjectFieldDirector => new ProjectFieldDirector(m_Request);
        public ProjectConstantDirector ProjectConstantDirector => new ProjectConstantDirector(m_Request);
        public ProjectForecastDirector ProjectForecastDirector => new ProjectForecastDirector(m_Request);
    }

    public static class BusinessRules
    {
        public static class ProjectForecastBusinessRules
        {
            /// <summary>Forecasts are made for opportunities.</summary>
            public static readonly DomainId ModuleIdForForecast = InterActionConstants.ProjectModuleId.Opportunities;
        }
    }

    /// <summary>The project reference data of the data file.</summary>
    internal static class ProjectReferenceData
    {
        private static readonly object m_Lock = new object();
        private static List<ProjectTypeModel> m_Types;
        private static List<Tuple<ProjectRoleModel, DomainId>> m_Roles;
        private static List<ProjectCustomFieldDefinitionModel> m_Fields;
        private static List<ProjectConstantModel> m_Constants;

        private static string[] Parts(string value)
        {
            return (value ?? string.Empty).Split(',').Select(p => p.Trim()).ToArray();
        }

        private static void Load()
        {
            lock (m_Lock)
            {
                if (m_Types != null)
                {
                    return;
                }
                CoreDataStore.Load();
                // id = name, parent id (empty for a module), module number
                m_Types = CoreDataStore.GetSection("ProjectTypes").Select(pair =>
                {
                    string[] p = Parts(pair.Value);
                    return new ProjectTypeModel
                    {
                        Id = DomainId.Parse(pair.Key),
                        Name = p[0],
                        ParentId = p.Length > 1 && p[1].Length > 0 ? DomainId.Parse(p[1]) : null,
                        Module = new ModuleModel { Id = p.Length > 2 ? int.Parse(p[2]) : 0, Name = p[0] }
                    };
                }).ToList();
                foreach (var type in m_Types.Where(t => t.ParentId != null))
                {
                    type.Module = m_Types.First(t => t.Id == type.ParentId).Module;
                }
                // id = name, plural name, module type id, display order, persons and/or companies allowed
                m_Roles = CoreDataStore.GetSection("ProjectRoles").Select(pair =>
                {
                    string[] p = Parts(pair.Value);
                    return Tuple.Create(new ProjectRoleModel { Id = DomainId.Parse(pair.Key), Name = p[0], PluralName = p.Length > 1 ? p[1] : p[0], DisplayOrder = p.Length > 3 ? int.Parse(p[3]) : 0,
                            IsActive = true, IsSearchable = true,
                            PersonCompanyAllowed = p.Length > 4 ? (PersonCompanyAllowedIndicator)Enum.Parse(typeof(PersonCompanyAllowedIndicator), p[4], true) : PersonCompanyAllowedIndicator.Both },
                        p.Length > 2 && p[2].Length > 0 ? DomainId.Parse(p[2]) : null);
                }).ToList();
                // id = name, data type, multi-value (true/false)
                m_Fields = CoreDataStore.GetSection("ProjectFields").Concat(CoreDataStore.GetSection("ProjectDomainFields")).Select(pair =>
                {
                    string[] p = Parts(pair.Value);
                    return new ProjectCustomFieldDefinitionModel
                    {
                        Id = DomainId.Parse(pair.Key),
                        Name = p[0],
                        DataType = p.Length > 1 ? (ProjectFieldDataType)Enum.Parse(typeof(ProjectFieldDataType), p[1], true) : ProjectFieldDataType.String,
                        IsMultiValue = p.Length > 2 && bool.Parse(p[2])
                    };
                }).ToList();
                // id = project type id, label, value
                m_Constants = CoreDataStore.GetSection("ProjectConstants").Select(pair =>
                {
                    string[] p = Parts(pair.Value);
                    return new ProjectConstantModel { Id = DomainId.Parse(pair.Key), ProjectTypeId = DomainId.Parse(p[0]), ConstantLabel = p[1], AdministratorLabel = p[1], ConstantValue = p.Length > 2 ? p[2] : null };
                }).ToList();
            }
        }

        public static List<ProjectTypeModel> Types { get { Load(); return m_Types; } }
        public static List<Tuple<ProjectRoleModel, DomainId>> Roles { get { Load(); return m_Roles; } }
        public static List<ProjectCustomFieldDefinitionModel> Fields { get { Load(); return m_Fields; } }
        public static List<ProjectConstantModel> Constants { get { Load(); return m_Constants; } }

        public static Dictionary<DomainId, IProjectFieldDefinition> Definitions()
        {
            var definitions = new Dictionary<DomainId, IProjectFieldDefinition>
            {
                [ProjectModel.NameDefinition.Id] = ProjectModel.NameDefinition,
                [ProjectModel.TypeDefinition.Id] = ProjectModel.TypeDefinition
            };
            foreach (var field in Fields)
            {
                definitions[field.Id] = field;
            }
            return definitions;
        }
    }

    public partial class ProjectDirector
    {
        internal static readonly ModelStore<ProjectModel> Projects = new ModelStore<ProjectModel>(40000);

        private readonly CoreRequest m_Request;

        public ProjectDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindResult
        {
            public List<ProjectModel> ProjectModels { get; set; }
            public Dictionary<DomainId, IProjectFieldDefinition> ProjectFieldDefinitions { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
        }

        public void AddProject(ProjectModel project)
        {
            if (project.PrimaryType == null)
            {
                MissingArgumentException.Throw("Project.PrimaryType");
            }
            project.Row.CreateId = project.Row.LastEditId = m_Request.Session.UserIDAsDomainId;
            project.Row.CreateDate = project.Row.ChangeDate = DateTime.Now;
            project.Row.Id = Projects.Add(project);
        }

        public void DeleteProject(DomainId projectId)
        {
            if (!Projects.Remove(projectId))
            {
                InputIdNotFoundInDatabaseException.Throw("ProjectId", projectId.ToString());
            }
        }

        public ProjectModel FindProjectById(DomainId projectId, ProjectReturnOptionsModel returnOptions)
        {
            ProjectModel project = Projects.Get(projectId);
            if (project == null)
            {
                InputIdNotFoundInDatabaseException.Throw("ProjectId", projectId.ToString());
            }
            return project;
        }

        public void Update(ProjectModel oldProject, ProjectModel project)
        {
            if (Projects.Get(project.Id) == null)
            {
                InputIdNotFoundInDatabaseException.Throw("ProjectId", project.Id.ToString());
            }
            project.Row.LastEditId = m_Request.Session.UserIDAsDomainId;
            project.Row.ChangeDate = DateTime.Now;
            Projects.Put(project.Id, project);
        }

        public FindResult FindProjects(ProjectSearchCriteriaModel searchCriteria, ProjectReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            IEnumerable<ProjectModel> projects = Projects.All();
            if (searchCriteria != null)
            {
                bool startsWith = searchCriteria.StartsWithSearch == true;
                projects = projects.Where(p => (searchCriteria.Id == null || p.Id == searchCriteria.Id)
                    && (searchCriteria.Ids == null || searchCriteria.Ids.Contains(p.Id))
                    && (searchCriteria.PrimaryTypeId == null || p.PrimaryType.Id == searchCriteria.PrimaryTypeId)
                    && (searchCriteria.TypeId == null || p.Types.Any(t => t.Id == searchCriteria.TypeId))
                    && (searchCriteria.ModuleId == null || p.ModuleId == searchCriteria.ModuleId)
                    && (searchCriteria.ContactId == null || ProjectMemberDirector.Members.Any(m => m.ProjectId == p.Id && m.FirmContactId == searchCriteria.ContactId))
                    && (string.IsNullOrEmpty(searchCriteria.Name) || (startsWith
                        ? (p.Row.ProjectName ?? string.Empty).StartsWith(searchCriteria.Name, StringComparison.OrdinalIgnoreCase)
                        : (p.Row.ProjectName ?? string.Empty).IndexOf(searchCriteria.Name, StringComparison.OrdinalIgnoreCase) >= 0)));
            }
            return Page(projects, pagingOptions, sortContext);
        }

        /// <summary>Projects whose name contains the text of the advanced search expression.</summary>
        public FindResult FindProjectsAdvanced(ProjectAdvancedSearchModel search, ProjectAdvancedSearchOptionsModel options, ProjectReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            string text = search.Expression;
            return Page(Projects.All().Where(p => (p.Row.ProjectName ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0), pagingOptions, sortContext);
        }

        private FindResult Page(IEnumerable<ProjectModel> projects, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            List<ProjectModel> found = sortContext != null ? sortContext.Sort(projects) : projects.OrderBy(p => p.Row.ProjectName).ToList();
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            List<ProjectModel> page = pagingOptions != null ? pagingOptions.PageItems(found, out hasNextPage) : found;
            return new FindResult { ProjectModels = page, TotalCount = found.Count, HasNextPage = hasNextPage, ProjectFieldDefinitions = ProjectReferenceData.Definitions() };
        }
    }

    public class ProjectTypeDirector
    {
        public ProjectTypeDirector(CoreRequest request)
        {
        }

        public class FindResult
        {
            public List<ProjectTypeModel> ProjectTypes { get; set; }
            public int? TotalCount { get; set; }
        }

        public ProjectTypeModel FindParentByChildId(DomainId childId)
        {
            ProjectTypeModel child = ProjectReferenceData.Types.FirstOrDefault(t => t.Id == childId);
            if (child == null)
            {
                throw new InvalidProjectTypeIdException(childId);
            }
            return child.ParentId == null ? child : ProjectReferenceData.Types.First(t => t.Id == child.ParentId);
        }

        /// <summary>The types of a module: the module itself and the types under it.</summary>
        public IList<ProjectTypeModel> FindChildrenByParentId(DomainId parentId)
        {
            return ProjectReferenceData.Types.Where(t => t.Id == parentId || t.ParentId == parentId).ToList();
        }

        public FindResult FindProjectTypes(ProjectTypeSearchCriteriaModel searchCriteria, ProjectTypeReturnOptionsModel returnOptions, SimpleSortModel sort)
        {
            IEnumerable<ProjectTypeModel> types = ProjectReferenceData.Types.Where(t => (searchCriteria.Id == null || t.Id == searchCriteria.Id)
                && (searchCriteria.ModuleId == null || (DomainId)t.Module.Id == searchCriteria.ModuleId));
            List<ProjectTypeModel> found = sort != null ? sort.Sort(types) : types.ToList();
            return new FindResult { ProjectTypes = found, TotalCount = found.Count };
        }

        /// <summary>The licensed modules: none. The client's module check is a licence check, and the stand-in
        /// licenses no module at all.</summary>
        public IList<ProjectTypeModel> GetLicensedModules()
        {
            return new List<ProjectTypeModel>();
        }
    }

    public class ProjectMemberDirector
    {
        internal static readonly List<ProjectMemberModel> Members = new List<ProjectMemberModel>();

        private readonly CoreRequest m_Request;

        public ProjectMemberDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindResult
        {
            public List<ProjectMemberModel> ProjectMembers { get; set; }
            public List<ProjectModel> Projects { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
        }

        public bool AddContactToProject(DomainId projectId, DomainId firmContactId, List<DomainId> roleIds, string responsibility)
        {
            ProjectModel project = new ProjectDirector(m_Request).FindProjectById(projectId, null);
            var roles = (roleIds ?? new List<DomainId>()).Select(id => ProjectReferenceData.Roles.Select(r => r.Item1).FirstOrDefault(r => r.Id == id)).ToList();
            if (roles.Any(r => r == null))
            {
                InvalidArgumentException.Throw("RoleIds");
            }
            lock (Members)
            {
                if (Members.Any(m => m.ProjectId == projectId && m.FirmContactId == firmContactId))
                {
                    return false;
                }
                Members.Add(new ProjectMemberModel
                {
                    ProjectId = projectId,
                    ProjectName = project.Row.ProjectName,
                    FirmContactId = firmContactId,
                    ProjectResponsibility = responsibility,
                    IsProjectMemberActive = true,
                    ProjectRoleTypes = roles,
                    Contact = ContactDirector.Contacts.Get(firmContactId)
                });
            }
            return true;
        }

        public FindResult FindProjectMembers(DomainId projectId, ProjectMemberSearchCriteriaModel searchCriteria, ProjectMemberReturnOptionsModel returnOptions,
            ContactReturnOptionsModel contactReturnOptions, PagingOptionsModel pagingOptions, ProjectMemberModelSort sort)
        {
            List<ProjectMemberModel> found;
            lock (Members)
            {
                found = Members.Where(m => m.ProjectId == projectId
                    && (searchCriteria.IncludeInactive == true || m.IsProjectMemberActive)
                    && (searchCriteria.RoleTypeId == null || m.ProjectRoleTypes.Any(r => r.Id == searchCriteria.RoleTypeId))
                    && (searchCriteria.ContactIds == null || searchCriteria.ContactIds.Contains(m.FirmContactId))).ToList();
            }
            if (sort != null)
            {
                found = sort.Sort(found);
            }
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            List<ProjectMemberModel> page = pagingOptions != null ? pagingOptions.PageItems(found, out hasNextPage) : found;
            return new FindResult
            {
                ProjectMembers = page,
                TotalCount = found.Count,
                HasNextPage = hasNextPage,
                Projects = returnOptions != null && returnOptions.IncludeProject ? new List<ProjectModel> { ProjectDirector.Projects.Get(projectId) } : null
            };
        }

        /// <summary>Archive keeps the member as inactive; otherwise the member is removed.</summary>
        public bool RemoveContactFromProject(DomainId projectId, DomainId contactId, bool archive)
        {
            lock (Members)
            {
                ProjectMemberModel member = Members.FirstOrDefault(m => m.ProjectId == projectId && m.FirmContactId == contactId);
                if (member == null)
                {
                    return false;
                }
                if (archive)
                {
                    member.IsProjectMemberActive = false;
                }
                else
                {
                    Members.Remove(member);
                }
            }
            return true;
        }

        public void UpdateProjectMember(ProjectMemberModel projectMember)
        {
            lock (Members)
            {
                ProjectMemberModel member = Members.FirstOrDefault(m => m.ProjectId == projectMember.ProjectId && m.FirmContactId == projectMember.Contact.Id);
                if (member == null)
                {
                    InputIdNotFoundInDatabaseException.Throw("ContactId", projectMember.Contact.Id.ToString());
                }
                member.ProjectResponsibility = projectMember.ProjectResponsibility ?? member.ProjectResponsibility;
                member.IsProjectMemberActive = projectMember.IsProjectMemberActive;
                if (projectMember.ProjectRoleTypes != null && projectMember.ProjectRoleTypes.Count > 0)
                {
                    var roles = projectMember.ProjectRoleTypes.Select(r => ProjectReferenceData.Roles.Select(t => t.Item1).FirstOrDefault(t => t.Id == r.Id)).ToList();
                    if (roles.Any(r => r == null))
                    {
                        InvalidArgumentException.Throw("RoleIds");
                    }
                    member.ProjectRoleTypes = roles;
                }
            }
        }
    }

    public class ProjectRelationshipDirector
    {
        internal static readonly List<ProjectRelationshipModel> Relationships = new List<ProjectRelationshipModel>();

        private readonly CoreRequest m_Request;

        public ProjectRelationshipDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindResult
        {
            public List<ProjectRelationshipModel> ProjectRelationshipModels { get; set; }
            public List<ProjectModel> RelatedProjects { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
        }

        private static bool Same(ProjectRelationshipModel a, ProjectRelationshipModel b)
        {
            return a.ProjectId == b.ProjectId && a.RelatedProjectId == b.RelatedProjectId && a.ProjectRelationshipTypeId == b.ProjectRelationshipTypeId;
        }

        public void AddProjectRelationship(ProjectRelationshipModel relationship)
        {
            var projects = new ProjectDirector(m_Request);
            projects.FindProjectById(relationship.ProjectId, null);
            projects.FindProjectById(relationship.RelatedProjectId, null);
            lock (Relationships)
            {
                if (!Relationships.Any(r => Same(r, relationship)))
                {
                    Relationships.Add(relationship);
                }
            }
        }

        public void DeleteProjectRelationship(ProjectRelationshipModel relationship)
        {
            lock (Relationships)
            {
                if (Relationships.RemoveAll(r => Same(r, relationship)) == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("ProjectRelationship", relationship.ProjectId + "/" + relationship.RelatedProjectId);
                }
            }
        }

        public FindResult FindProjectRelationships(ProjectRelationshipSearchCriteriaModel searchCriteria, ProjectRelationshipReturnOptionsModel returnOptions,
            SimpleSortModel sort, PagingOptionsModel pagingOptions)
        {
            List<ProjectRelationshipModel> found;
            lock (Relationships)
            {
                found = Relationships.Where(r => (searchCriteria.StartingProjectId == null || r.ProjectId == searchCriteria.StartingProjectId)
                    && (searchCriteria.ProjectRelationshipTypeId == null || r.ProjectRelationshipTypeId == searchCriteria.ProjectRelationshipTypeId)).ToList();
            }
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            List<ProjectRelationshipModel> page = pagingOptions != null ? pagingOptions.PageItems(found, out hasNextPage) : found;
            return new FindResult
            {
                ProjectRelationshipModels = page,
                RelatedProjects = page.Select(r => ProjectDirector.Projects.Get(r.RelatedProjectId)).Where(p => p != null).ToList(),
                TotalCount = found.Count,
                HasNextPage = hasNextPage
            };
        }
    }

    public class ProjectSecurityDirector
    {
        internal static readonly ModelStore<ProjectSecurityModel> Entries = new ModelStore<ProjectSecurityModel>(60000);

        public ProjectSecurityDirector(CoreRequest request)
        {
        }

        public DomainId AddProjectSecurity(ProjectSecurityModel security)
        {
            security.Id = Entries.Add(security);
            return security.Id;
        }

        public ProjectSecurityModel GetProjectSecurityById(DomainId id)
        {
            ProjectSecurityModel security = Entries.Get(id);
            if (security == null)
            {
                InputIdNotFoundInDatabaseException.Throw("Id", id.ToString());
            }
            return security;
        }

        public List<ProjectSecurityModel> FindProjectSecurityForProjectId(DomainId projectId)
        {
            return Entries.All().Where(s => s.EntityId == projectId || s.ProjectId == projectId).ToList();
        }

        public void UpdateProjectSecurity(ProjectSecurityModel security)
        {
            GetProjectSecurityById(security.Id);
            Entries.Put(security.Id, security);
        }

        public void DeleteProjectSecurityById(DomainId id)
        {
            if (!Entries.Remove(id))
            {
                InputIdNotFoundInDatabaseException.Throw("Id", id.ToString());
            }
        }
    }

    public class ProjectRoleDirector
    {
        public ProjectRoleDirector(CoreRequest request)
        {
        }

        /// <summary>The roles of a module (roles without a module belong to every module).</summary>
        public IList<ProjectRoleModel> FindProjectRoleTypes(ProjectRoleSearchCriteriaModel searchCriteria)
        {
            DomainId moduleTypeId = null;
            if (searchCriteria.ModuleId != null)
            {
                ProjectTypeModel module = ProjectReferenceData.Types.FirstOrDefault(t => t.ParentId == null && (DomainId)t.Module.Id == searchCriteria.ModuleId);
                moduleTypeId = module?.Id;
            }
            return ProjectReferenceData.Roles.Where(r => (searchCriteria.Id == null || r.Item1.Id == searchCriteria.Id)
                    && (searchCriteria.ModuleId == null || r.Item2 == null || r.Item2 == moduleTypeId))
                .Select(r => r.Item1).OrderBy(r => r.DisplayOrder).ToList();
        }
    }

    public class ProjectFieldDirector
    {
        public ProjectFieldDirector(CoreRequest request)
        {
        }

        public List<IProjectFieldDefinition> FindProjectFieldDefinitions(ProjectFieldDefinitionSearchCriteriaData searchCriteria)
        {
            DomainId id = searchCriteria == null || string.IsNullOrEmpty(searchCriteria.Id) ? null : DomainId.Parse(searchCriteria.Id);
            return ProjectReferenceData.Definitions().Values.Where(d => id == null || d.Id == id).ToList();
        }
    }

    public class ProjectConstantDirector
    {
        public ProjectConstantDirector(CoreRequest request)
        {
        }

        public List<ProjectConstantModel> FindProjectConstants(ProjectConstantSearchCriteriaModel searchCriteria)
        {
            return ProjectReferenceData.Constants.Where(c => searchCriteria == null
                || ((searchCriteria.Id == null || c.Id == searchCriteria.Id) && (searchCriteria.ProjectTypeId == null || c.ProjectTypeId == searchCriteria.ProjectTypeId))).ToList();
        }
    }

    /// <summary>Forecast search criteria saved per user; the forecast counts the projects per project type.</summary>
    public class ProjectForecastDirector
    {
        internal static readonly Dictionary<DomainId, ProjectForecastSearchCriteriaModel> SavedCriteria = new Dictionary<DomainId, ProjectForecastSearchCriteriaModel>();

        public ProjectForecastDirector(CoreRequest request)
        {
        }

        public ProjectForecastSearchCriteriaModel FindProjectForecastSearchCriteriaForUser(DomainId userId)
        {
            lock (SavedCriteria)
            {
                ProjectForecastSearchCriteriaModel criteria;
                return SavedCriteria.TryGetValue(userId, out criteria) ? criteria : new ProjectForecastSearchCriteriaModel();
            }
        }

        public void SaveProjectForecastSearchCriteriaForUser(ProjectForecastSearchCriteriaModel criteria, DomainId userId)
        {
            lock (SavedCriteria)
            {
                SavedCriteria[userId] = criteria;
            }
        }

        public ProjectForecastModel FindProjectForecast(ProjectForecastSearchCriteriaModel criteria, ProjectAdvancedSearchOptionsModel options)
        {
            var forecast = new ProjectForecastModel();
            foreach (var group in ProjectDirector.Projects.All()
                .Where(p => (!criteria.StartDate.HasValue || p.Row.CreateDate >= criteria.StartDate.Value) && (!criteria.EndDate.HasValue || p.Row.CreateDate <= criteria.EndDate.Value))
                .GroupBy(p => p.PrimaryType))
            {
                forecast.Stages.Add(new ProjectForecastStageModel { StageId = group.Key.Id, StageName = group.Key.Name, ProjectCount = group.Count() });
            }
            return forecast;
        }
    }

}
