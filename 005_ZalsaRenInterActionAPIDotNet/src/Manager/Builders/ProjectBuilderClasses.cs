/*
 * Builders that translate project-related transport objects into domain objects and back:
 * projects, project members, roles and project types. They reach each other and the field builders
 * through Connection.BuilderFactory, so one project build fans out into member, role and field
 * builds. Several inbound builds parse the Id, call MarkLoading, assign values and then call
 * MarkLoaded. Outbound builds copy each domain object's PendingAction into an UpdateAction string
 * for the receiver.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class RawProjectBuilder : Builder, IProjectBuilder
    {
        public RawProjectBuilder()
        {
          
        }
        /// <summary>
        /// Backing store for ProjectFieldDefinitions. The getter replaces a null value, including
        /// one assigned through the setter, with a new empty list, so readers never get null.
        /// </summary>
        private IList<ProjectFieldDefinition> m_projectFieldDefinitions;

        public RawProjectBuilder(List<ProjectFieldDefinition> projectFieldDefinitions)
        {
            ProjectFieldDefinitions = projectFieldDefinitions;
        }

        /// <summary>
        /// transient property used by the project builder
        /// </summary>
        internal List<ProjectFieldDefinitionData> ProjectFieldDataDefinitions { get; set; }
        /// <summary>
        /// transient property used by the project builder
        /// </summary>
        internal IList<ProjectFieldDefinition> ProjectFieldDefinitions
        {
            get
            {
                if (m_projectFieldDefinitions == null)
                    m_projectFieldDefinitions = new List<ProjectFieldDefinition>();
                return m_projectFieldDefinitions;
            }
            set
            {
                m_projectFieldDefinitions = value;
            }
        }        
        #region Transport To Domain
        /// <summary>
        /// ModuleId is parsed here unconditionally, and PopulateProjectDomainObject parses it again
        /// only when it is non-empty.
        /// </summary>
        public RawProject BuildDomainObject(ProjectData source)
        {
            var project = new RawProject();
            project.ModuleId = DomainId.Parse(source.ModuleId);
            PopulateProjectDomainObject(project, source);
            return project;
        }

        /// <summary>
        /// Fills an existing RawProject. The Id is set before MarkLoading and the remaining values
        /// are assigned between MarkLoading and MarkLoaded.
        /// </summary>
        public void PopulateProjectDomainObject(RawProject project, ProjectData source)
        {
            project.Id = DomainId.Parse(source.Id);
            project.MarkLoading();

            if (!string.IsNullOrEmpty(source.ModuleId))
                project.ModuleId = DomainId.Parse(source.ModuleId);
            if (source.Name != default(FieldValueData))
                project.Name = source.Name.Value;
            if (source.Client != default(ProjectMemberData))
            {
                // A member builder is fetched separately for Client and for ManagedBy; each is
                // built only when the transport carries it.
                var pmBuilder = Connection.BuilderFactory.GetProjectMemberBuilder();
                project.Client = pmBuilder.BuildDomainObject(source.Client);
            }
            if (source.ManagedBy != default(ProjectMemberData))
            {
                var pmBuilder = Connection.BuilderFactory.GetProjectMemberBuilder();
                project.ManagedBy = pmBuilder.BuildDomainObject(source.ManagedBy);
            }
            if (source.Fields != null)
            {
                // Replaces any existing Fields collection. Each field is built by a field builder
                // obtained for this project's ModuleId.
                project.Fields = new DomainObjectList<ProjectField>();

                foreach (var field in source.Fields)
                {
                    project.Fields.InternalList.Add(BuildFieldDataDomainObject(field, source.ModuleId));
                }
            }
            
            // When only PrimaryType arrives, a Types field is created on the source itself, using
            // the ProjectType definition id and holding that single value. This lets project.Types
            // be built and the primary value be matched below.
            if (source.Types == null && source.PrimaryType != null)
            {
                source.Types = new ProjectFieldData();
                source.Types.Values = new List<FieldValueData>();
                source.Types.DefinitionId = InterActionConstants.ProjectFieldId.ProjectType.ToString();
                source.Types.Values.Add(source.PrimaryType);
            }

            if (source.Types != null && source.Types.Values != null)
                project.Types = BuildFieldDataDomainObject(source.Types, source.ModuleId);
            
            // Picks PrimaryType by comparing string values. If several values match, the last one
            // wins; if none match, PrimaryType stays unset. The loop relies on project.Types
            // having been built above.
            if (source.PrimaryType != null && source.Types != null)
            {
                foreach (var typeValue in project.Types.Values)
                {
                    if (source.PrimaryType.Value == typeValue.GetValueAsString())
                        project.PrimaryType = typeValue;
                }
            }

            project.IsFavorite = source.IsFavorite;

            project.LastModified = new ModificationInfo();
            project.LastModified.User = BuildGhost<User>(source.LastEditId);
            // DateTime.Parse uses the current culture and throws on a null or unparseable string,
            // so both timestamps must be present.
            project.LastModified.DateTime = DateTime.Parse(source.LastEditDateTime);

            project.Created = new ModificationInfo();
            project.Created.User = BuildGhost<User>(source.CreateId);
            project.Created.DateTime = DateTime.Parse(source.CreateDateTime);

            project.MarkLoaded();
        }

        #endregion

        #region Domain to Transport
        /// <summary>
        /// The Id is sent only when set, so a new project goes without one. The Name is always
        /// wrapped in a FieldValueData, even when it is null.
        /// </summary>
        public ProjectData BuildTransportObject(RawProject source)
        {
            var projectTransportObject = new ProjectData();

            // always set the Id and Name, they are required.
            if (source.Id != null)
                projectTransportObject.Id = source.Id.ToString();
            projectTransportObject.Name = new FieldValueData();
            projectTransportObject.Name.Value = source.Name;
            // set the update action to be what the domain object suggests - by default it's Add/Update Automatically.
            // If something specific was called for (a call to MarkAdd for example) then we'll set that.
            projectTransportObject.UpdateAction = source.PendingAction.ToString();
            // set the other items only if the domain object has values for them.
            if (source.Fields != null)
            {
                projectTransportObject.Fields = new List<ProjectFieldData>();
                foreach (ProjectField field in source.Fields)
                {
                    projectTransportObject.Fields.Add(BuildFieldDataTransportObject(field));
                }
            }
            if (source.PrimaryType != null)
            {
                var builder = Connection.BuilderFactory.GetProjectFieldBuilder();
                FieldValueBuilder primaryTypeFieldValueBuilder = null;
                // A primary type backed by GenericFieldValueImplementation gets the generic value
                // builder; any other primary type is serialized as a ListOfChoices value.
                if (source.PrimaryType.FieldValueImplementation is GenericFieldValueImplementation)
                    primaryTypeFieldValueBuilder = builder.CreateGenericFieldValueBuilder();
                else
                    primaryTypeFieldValueBuilder = builder.CreateFieldValueBuilder(ZalsaRen.InterAction.API.Common.Enumeration.Data.DataType.ListOfChoices);

                projectTransportObject.PrimaryType = primaryTypeFieldValueBuilder.BuildTransportObject(source.PrimaryType);
            }
            if (source.Types != null)
            {
                projectTransportObject.Types = BuildFieldDataTransportObject(source.Types);
            }
            if (source.Client != null)
            {
                var builder = Connection.BuilderFactory.GetProjectMemberBuilder();
                projectTransportObject.Client = builder.BuildTransportObject(source.Client);
            }
            if (source.ManagedBy != null)
            {
                var builder = Connection.BuilderFactory.GetProjectMemberBuilder();
                projectTransportObject.ManagedBy = builder.BuildTransportObject(source.ManagedBy);
            }
            // this field holds the intent for CUD operations.
            projectTransportObject.UpdateAction = source.PendingAction.ToString();

            return projectTransportObject;
        }

        /// <summary>
        /// Inbound field builds use a builder obtained for the module id, while outbound builds use
        /// the builder obtained without one.
        /// </summary>
        private ProjectField BuildFieldDataDomainObject(ProjectFieldData transportObject, string moduleId)
        {
            return Connection.BuilderFactory.GetProjectFieldBuilder(moduleId).BuildDomainObject(transportObject);
        }

        private ProjectFieldData BuildFieldDataTransportObject(ProjectField domainObject)
        {
            return Connection.BuilderFactory.GetProjectFieldBuilder().BuildTransportObject(domainObject);
        }

        #endregion
    }

    /// <summary>
    /// Converts project members in both directions. The optional Projects map lets a caller supply
    /// already-built projects so that members share those instances.
    /// </summary>
    internal class ProjectMemberBuilder : Builder, IProjectMemberBuilder
    {
        public IDictionary<DomainId, Project> Projects { get; set; }

        #region Transport To Domain

        public ProjectMember BuildDomainObject(ProjectMemberData source)
        {
            // This RawProject carries only the Id and Name taken from the member data; it serves
            // as the lookup key and name for the member's project.
            RawProject project = new RawProject() { Id = DomainId.Parse(source.ProjectId), Name = source.ProjectName };
            return PopulateProjectMember(source, project);
        }
         public ProjectMember PopulateProjectMember(ProjectMemberData source,RawProject projectForMember)
        {
            var projectMember = new ProjectMember();
            
            if (source.Contact != default(ContactData))
            {
                IContactBuilder builder = Connection.BuilderFactory.GetContactBuilderFor(source.Contact);
                projectMember.Contact = builder.BuildDomainObject(source.Contact);
            }
            projectMember.DisplayName = source.DisplayName;
            projectMember.IsActive = source.IsProjectMemberActive;
            if (projectForMember != null)
            {
                Project idx = default(Project);
                // On a hit, the shared project instance is reused. On a miss, a ProjectObjectProxy
                // is created for the Id, and only its Name is set, between MarkLoading and
                // MarkLoaded.
                if (Projects != null && Projects.TryGetValue(projectForMember.Id, out idx))
                    projectMember.Project = idx;
                else
                {
                    projectMember.Project = DomainObject.Instance<ProjectObjectProxy>(projectForMember.Id, Connection);
                    projectMember.Project.MarkLoading();
                    projectMember.Project.Name = projectForMember.Name;
                    projectMember.Project.MarkLoaded();
                }
            }
            projectMember.Responsibility = source.ProjectResponsibility;
            if (source.ProjectRoles != null)
            {
                var roles = new DomainObjectList<ProjectRole>();
                projectMember.Roles = roles;
                // Roles use a new ProjectRoleBuilder rather than one from the factory; the Roles
                // list is assigned before it is filled.
                var builder = new ProjectRoleBuilder();
                foreach (var role in source.ProjectRoles)
                {
                    roles.InternalList.Add(builder.BuildDomainObject(role));
                }
            }
            // Rebuilds Contact with the builder chosen by the person builder's
            // CreateContactBuilderFor. This result replaces the one assigned earlier and is the
            // contact the member keeps.
            if (source.Contact != null)
            {
                var builder = Connection.BuilderFactory.GetPersonBuilder().CreateContactBuilderFor(source.Contact);
                projectMember.Contact = builder.BuildDomainObject(source.Contact);
            }
            return projectMember;
        }

        #endregion

        #region Domain to Transport

        /// <summary>
        /// Project id and name are optional, but a contact is required. The member's Id is taken
        /// from the contact's transport Id; a missing contact raises ArgumentNullException, and a
        /// contact without an Id raises a DotNetAPIException with the missing-id error code.
        /// </summary>
        public ProjectMemberData BuildTransportObject(ProjectMember source)
        {
            var projectMemberData = new ProjectMemberData();
           
            if (source.Project != null)
            {
                projectMemberData.ProjectId = source.Project.Id.ToString();
                projectMemberData.ProjectName = source.Project.Name;
            }
            projectMemberData.ProjectResponsibility = source.Responsibility;
            projectMemberData.IsProjectMemberActive = source.IsActive;
            if (source.Roles != null)
            {
                projectMemberData.ProjectRoles = new List<ProjectRoleData>();
                ProjectRoleBuilder projectRoleBuilder = new ProjectRoleBuilder();
                foreach (var role in source.Roles)
                {
                    projectMemberData.ProjectRoles.Add(projectRoleBuilder.BuildTransportObject(role));
                }
            }
            if (source.Contact != null)
            {
                var builder = Connection.BuilderFactory.GetPersonBuilder().CreateContactBuilderFor(source.Contact);
                projectMemberData.Contact = builder.BuildTransportObject(source.Contact);
                if (projectMemberData.Contact.Id != null)
                {
                    projectMemberData.Id = projectMemberData.Contact.Id;
                }
                else
                {
                    throw new Exceptions.DotNetAPIException(ErrorCode.DotNetInvalidOperationMissingId, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidOperationMissingId));
                }
            }
            else
            {
                throw new ArgumentNullException("source.Contact");
            }

            return projectMemberData;
        }
        #endregion

    }
    /// <summary>
    /// Converts project roles in both directions. Missing DisplayOrder, IsUniqueForProject and
    /// IsKey values become 0 and false. PersonCompanyAllowed is parsed from its string with
    /// ExtensibleEnum.Parse and written back with ToString.
    /// </summary>
    internal class ProjectRoleBuilder : Builder, IProjectRoleBuilder
    {
        #region Transport To Domain

        public ProjectRole BuildDomainObject(ProjectRoleData source)
        {
            return new ProjectRole
            {
                Id = DomainId.Parse(source.Id),
                Name = source.Name,
                DisplayOrder = source.DisplayOrder.GetValueOrDefault(),
                IsUniqueForProject = source.IsUniqueForProject.GetValueOrDefault(),
                IsKey = source.IsKey.GetValueOrDefault(),
                PluralName = source.PluralName,
                CanRemoveAllContacts =source.CanRemoveAllContacts,
                IsActive = source.IsActive,
                IsSearchable=source.IsSearchable,
                PersonCompanyAllowed = ZalsaRen.InterAction.API.Common.Enumeration.ExtensibleEnum<ZalsaRen.InterAction.API.Common.Enumeration.Data.PersonCompanyAllowedIndicator>.Parse(source.PersonCompanyAllowed)
            };
        }

        #endregion

        #region Domain to Transport
        public ProjectRoleData BuildTransportObject(ProjectRole source)
        {
            return new ProjectRoleData
            {
                Id = source.Id.ToString(),
                Name = source.Name,
                DisplayOrder = source.DisplayOrder,
                IsUniqueForProject = source.IsUniqueForProject,
                IsKey = source.IsKey,
                PluralName = source.PluralName,
                CanRemoveAllContacts=source.CanRemoveAllContacts,
                IsSearchable = source.IsSearchable,
                IsActive=source.IsActive,
                PersonCompanyAllowed =source.PersonCompanyAllowed.ToString()
            };
        }
        #endregion
    }
    /// <summary>
    /// Bound to one module through the constructor. Every type it builds gets that ModuleId, and
    /// its field definitions are built by a definition builder obtained for the same module.
    /// </summary>
    internal class ProjectTypeBuilder : Builder, IProjectTypeBuilder
    {

        public ProjectTypeBuilder(DomainId moduleId)
        {
            ModuleId = moduleId;
        }

        public DomainId ModuleId { get; private set; }
        #region Transport To Domain

        public ProjectType BuildDomainObject(ProjectTypeData source)
        {
            var projectType = new ProjectType();

            projectType.ModuleId = ModuleId;

            projectType.Id = DomainId.Parse(source.Id);

            projectType.MarkLoading();

            projectType.IsActive = source.IsActive;
            projectType.IsSearchable = source.IsSearchable;
            projectType.Name = source.Name;
            projectType.PluralName = source.PluralName;
            // IsEditable and RelatedData are always set to null on a freshly built type.
            projectType.IsEditable = null;
            projectType.RelatedData = null;
            projectType.CanAdd = source.CanAdd;
            projectType.CanView = source.CanView;
            // The field-definition and role lists are created only when the source lists are
            // non-empty, so a null or empty source list leaves the new object's property as it
            // was.
            if (source.FieldDefinitions != null && source.FieldDefinitions.Count > 0)
            {
                projectType.FieldDefinitions = new List<ProjectFieldDefinition>();
                var builder = Connection.BuilderFactory.GetProjectFieldDefinitionBuilder(ModuleId);
                foreach (var fieldDefinition in source.FieldDefinitions)
                {
                    projectType.FieldDefinitions.Add(builder.BuildDomainObject(fieldDefinition));
                }
            }
            if (source.RoleTypes != null && source.RoleTypes.Count > 0)
            {
                projectType.Roles = new List<ProjectRole>();
                var builder = Connection.BuilderFactory.GetProjectRoleBuilder();
                foreach (var role in source.RoleTypes)
                {
                    projectType.Roles.Add(builder.BuildDomainObject(role));
                }
            }
            projectType.MarkLoaded();

            return projectType;
        }
        
        #endregion

        #region Domain to Transport

        /// <summary>
        /// Only IsActive, Id, Name and PluralName are sent; field definitions, roles and the
        /// search, add and view flags are not copied.
        /// </summary>
        public ProjectTypeData BuildTransportObject(ProjectType source)
        {
            var projectTypeData = new ProjectTypeData
            {
                IsActive = source.IsActive,
                Id = source.Id.ToString(),
                Name = source.Name,
                PluralName = source.PluralName
            };
            return projectTypeData;
        }
        
        #endregion
    }
}
