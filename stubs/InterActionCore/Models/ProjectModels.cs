// Stands in for the core's project model (ZalsaRen.InterAction.API.Core.Models): a project row, its
// types, its master fields (name, project type) and custom fields with their values and edit rights, as
// the server's project translators read and fill them; and the core's typed data table of new custom
// field values (ZalsaRen.InterAction.API.Data.DataSets).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Data.DataSets;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class ModuleModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class ProjectTypeModel
    {
        public DomainId Id { get; set; }

        public string Name { get; set; }

        public DomainId ParentId { get; set; }

        public ModuleModel Module { get; set; }
    }

    public class AccessRight
    {
        public bool Allowed { get; set; }
    }

    /// <summary>Every field of a project may be edited unless it is a system field.</summary>
    public class ProjectRights
    {
        public AccessRight CheckEditRight(IProjectFieldDefinition definition)
        {
            return new AccessRight { Allowed = definition != null && !definition.IsSystem };
        }
    }

    public interface IProjectFieldDefinition
    {
        DomainId Id { get; }

        string Name { get; }

        ProjectFieldDataType DataType { get; }

        bool UsesSecondaryField { get; }

        bool IsSystem { get; }
    }

    public class ProjectMasterFieldDefinitionModel : IProjectFieldDefinition
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public ProjectFieldDataType DataType { get; set; }
        public bool UsesSecondaryField { get; set; }
        public bool IsSystem { get; set; }
    }

    public class ProjectCustomFieldDefinitionModel : IProjectFieldDefinition
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public ProjectFieldDataType DataType { get; set; }
        public bool UsesSecondaryField { get; set; }
        public bool IsSystem { get; set; }
        public bool IsMultiValue { get; set; }
        public DomainId ModuleId { get; set; }
    }

    public interface IProjectFieldValue
    {
        DomainId Id { get; }
        string StringValue { get; set; }
        string SecondaryValue { get; set; }
        string DisplayValue { get; }
        IProjectFieldDefinition FieldDefinition { get; }
        AccessRight EditRight { get; }
        DateTime? CreateDateTime { get; }
        DomainId CreateId { get; }
        DateTime? LastEditDateTime { get; }
        DomainId LastEditId { get; }
        void SetRelatedId(DomainId relatedId);
        DomainId GetRelatedId();
    }

    public class ProjectFieldValueModel : IProjectFieldValue
    {
        private string m_StringValue;

        public ProjectFieldValueModel(IProjectFieldDefinition definition)
        {
            FieldDefinition = definition;
        }

        public DomainId Id { get; set; }
        public virtual string StringValue
        {
            get { return m_StringValue; }
            set { m_StringValue = value; }
        }
        public string SecondaryValue { get; set; }
        public string DisplayValue => StringValue;
        public IProjectFieldDefinition FieldDefinition { get; private set; }
        public AccessRight EditRight => new ProjectRights().CheckEditRight(FieldDefinition);
        public DateTime? CreateDateTime { get; set; }
        public DomainId CreateId { get; set; }
        public DateTime? LastEditDateTime { get; set; }
        public DomainId LastEditId { get; set; }
        public DomainId RelatedId { get; set; }

        public void SetRelatedId(DomainId relatedId)
        {
            RelatedId = relatedId;
        }

        public DomainId GetRelatedId()
        {
            return RelatedId;
        }
    }

    /// <summary>A master field value kept in the project row itself (name, primary type).</summary>
    public class ProjectMasterFieldValue : ProjectFieldValueModel
    {
        private readonly Func<string> m_Get;
        private readonly Action<string> m_Set;

        public ProjectMasterFieldValue(IProjectFieldDefinition definition, Func<string> get, Action<string> set) : base(definition)
        {
            m_Get = get;
            m_Set = set;
        }

        public override string StringValue
        {
            get { return m_Get(); }
            set { m_Set(value); }
        }
    }

    public class ProjectCustomFieldValue : ProjectFieldValueModel
    {
        public ProjectCustomFieldValue(ProjectCustomFieldDefinitionModel definition, ProjectModel project, ProjectCustomFieldValueDataSet.ProjectCustomFieldValueRow row)
            : base(definition)
        {
            Id = (DomainId)row.ValueId;
            CreateDateTime = DateTime.UtcNow;
        }
    }

    public class ProjectFieldValueCollection : List<IProjectFieldValue>
    {
        public void Populate(IProjectFieldValue value)
        {
            Add(value);
        }
    }

    public class ProjectFieldModel
    {
        public IProjectFieldDefinition Definition { get; set; }

        public DomainId DefinitionId => Definition?.Id;

        public ProjectModel Project { get; set; }

        public ProjectFieldValueCollection Values { get; } = new ProjectFieldValueCollection();
    }

    public class ProjectTypeCollection : List<ProjectTypeModel>
    {
        public void AddUnique(ProjectTypeModel type)
        {
            if (!Contains(type))
            {
                Add(type);
            }
        }
    }

    /// <summary>The project's own columns; its id is the project's.</summary>
    public class ProjectRow
    {
        private readonly ProjectModel m_Project;

        public ProjectRow(ProjectModel project)
        {
            m_Project = project;
        }

        public DomainId Id
        {
            get { return m_Project.Id; }
            set { m_Project.Id = value; }
        }
        public string ProjectName { get; set; }
        public DomainId CreateId { get; set; }
        public DateTime CreateDate { get; set; }
        public DomainId LastEditId { get; set; }
        public DateTime ChangeDate { get; set; }

        public bool IsIdNull()
        {
            return Id == null;
        }
    }

    public class ProjectModel : ModelObject<DomainId>
    {
        public enum PopulateFlags
        {
            Fields = 1,
            Types = 2,
            All = Fields | Types
        }

        public static readonly ProjectMasterFieldDefinitionModel NameDefinition = new ProjectMasterFieldDefinitionModel { Id = InterActionConstants.ProjectFieldId.Name, Name = "Name", DataType = ProjectFieldDataType.String };
        public static readonly ProjectMasterFieldDefinitionModel TypeDefinition = new ProjectMasterFieldDefinitionModel { Id = InterActionConstants.ProjectFieldId.ProjectType, Name = "ProjectType", DataType = ProjectFieldDataType.List };

        public ProjectModel()
        {
            Row = new ProjectRow(this);
            Types = new ProjectTypeCollection();
            Fields = new Dictionary<DomainId, ProjectFieldModel>();
            FieldDefinitions = new Dictionary<DomainId, IProjectFieldDefinition>();
            Rights = new ProjectRights();
            AddMasterField(NameDefinition, () => Row.ProjectName, value => Row.ProjectName = value);
            AddMasterField(TypeDefinition, () => PrimaryType?.Id?.ToString(), value => { });
        }

        public ProjectModel(ProjectTypeModel primaryType) : this()
        {
            PrimaryType = primaryType;
            Types.AddUnique(primaryType);
        }

        public ProjectRow Row { get; private set; }
        public ProjectTypeModel PrimaryType { get; set; }
        public ProjectTypeCollection Types { get; private set; }
        public Dictionary<DomainId, ProjectFieldModel> Fields { get; private set; }
        public Dictionary<DomainId, IProjectFieldDefinition> FieldDefinitions { get; private set; }
        public ProjectRights Rights { get; set; }
        public ProjectMemberModel Client { get; set; }
        public ProjectMemberModel ManagedBy { get; set; }
        public bool IsFavorite { get; set; }
        public DomainId ModuleId => PrimaryType?.Module == null ? null : (DomainId)PrimaryType.Module.Id;
        public PopulateFlags Populated { get; set; } = PopulateFlags.All;

        public bool IsPopulated(PopulateFlags flags)
        {
            return (Populated & flags) == flags;
        }

        public void PopulateTypes(IEnumerable<ProjectTypeModel> types)
        {
            Types.Clear();
            foreach (var type in types)
            {
                Types.AddUnique(type);
            }
        }

        private void AddMasterField(ProjectMasterFieldDefinitionModel definition, Func<string> get, Action<string> set)
        {
            FieldDefinitions[definition.Id] = definition;
            var field = new ProjectFieldModel { Definition = definition, Project = this };
            field.Values.Add(new ProjectMasterFieldValue(definition, get, set));
            Fields[definition.Id] = field;
        }

        /// <summary>A copy with its own row, types and custom field values (master fields follow the copy).</summary>
        public ProjectModel Clone()
        {
            var copy = new ProjectModel(PrimaryType)
            {
                Id = Id,
                Client = Client,
                ManagedBy = ManagedBy,
                IsFavorite = IsFavorite
            };
            copy.Row.ProjectName = Row.ProjectName;
            copy.Row.CreateId = Row.CreateId;
            copy.Row.CreateDate = Row.CreateDate;
            copy.Row.LastEditId = Row.LastEditId;
            copy.Row.ChangeDate = Row.ChangeDate;
            copy.PopulateTypes(Types);
            foreach (var pair in FieldDefinitions)
            {
                copy.FieldDefinitions[pair.Key] = pair.Value;
            }
            foreach (var pair in Fields.Where(f => !(f.Value.Definition is ProjectMasterFieldDefinitionModel)))
            {
                var field = new ProjectFieldModel { Definition = pair.Value.Definition, Project = copy };
                field.Values.AddRange(pair.Value.Values);
                copy.Fields[pair.Key] = field;
            }
            return copy;
        }
    }
}

namespace ZalsaRen.InterAction.API.Data.DataSets
{
    public class ProjectCustomFieldValueDataSet : DataSet
    {
        private static int m_LastValueId = 30000;

        public class ProjectCustomFieldValueDataTable : DataTable
        {
            public ProjectCustomFieldValueDataTable() : base("ProjectCustomFieldValue")
            {
                Columns.Add("ValueId", typeof(int));
                Columns.Add("ProjectCustomId", typeof(int));
                Constraints.Add(new UniqueConstraint("Constraint_ProjCustomId", Columns["ProjectCustomId"]));
            }

            public ProjectCustomFieldValueRow NewProjectCustomFieldValueRow()
            {
                var row = (ProjectCustomFieldValueRow)NewRow();
                row.ValueId = System.Threading.Interlocked.Increment(ref m_LastValueId);
                return row;
            }

            public void AddProjectCustomFieldValueRow(ProjectCustomFieldValueRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(ProjectCustomFieldValueRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ProjectCustomFieldValueRow(builder);
            }
        }

        public class ProjectCustomFieldValueRow : DataRow
        {
            internal ProjectCustomFieldValueRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int ValueId
            {
                get { return (int)this["ValueId"]; }
                set { this["ValueId"] = value; }
            }
        }
    }
}
