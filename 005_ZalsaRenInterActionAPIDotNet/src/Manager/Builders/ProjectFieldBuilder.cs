using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using InterfaceFoundationDomain = Interface.Foundation.Common;
using InterActionData = ZalsaRen.InterAction.API.Common.Enumeration.Data;
using InterActionConstants = ZalsaRen.InterAction.API.Common.InterActionConstants;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Represents a specialized Field Builder that understands the context of a Project.
    /// </summary>
    internal class ProjectFieldBuilder : FieldBuilder, IProjectFieldBuilder
    {
        /// <summary>
        /// The cache of Project Field Definitions used in the building process.
        /// </summary>
        protected List<ProjectFieldDefinition> ProjectFieldDefinitions { get; set; }
        /// <summary>
        /// The module id is used both as the type filter and as the scope of the definition lookup.
        /// </summary>
        protected InterfaceFoundationDomain.DomainId ModuleId { get; set; }

        /// <summary>
        /// Constructor with no DomainId or ProjectDefinition list specified.
        /// </summary>
        internal ProjectFieldBuilder() : base()
        {
        }

        /// <summary>
        /// Constructor with moduleId specified.
        /// </summary>
        /// <param name="moduleId"></param>
        internal ProjectFieldBuilder(string moduleId) : base()
        {
            // A null or malformed module id makes DomainId.Parse throw here.
            ModuleId = InterfaceFoundationDomain.DomainId.Parse(moduleId);
        }

        /// <summary>
        /// Constructor taking in a project field definition list object.
        /// </summary>
        /// <param name="projectFieldDefinitions">The project definition list object.</param>
        internal ProjectFieldBuilder(List<ProjectFieldDefinition> projectFieldDefinitions)
            : base()
        {
            // When a list is supplied, definitions are looked up only in it and the server is
            // never queried.
            this.ProjectFieldDefinitions = projectFieldDefinitions;
        }

        /// <summary>
        /// Creates a project field domain object from the specified data.
        /// </summary>
        /// <param name="projectFieldData"></param>
        /// <returns></returns>
        public virtual ProjectField BuildDomainObject(ProjectFieldData projectFieldData)
        {
            // The base build calls GetDefinition, so the definition must be resolvable or this
            // throws.
            ProjectField projectField = (ProjectField)base.BuildDomainObject(projectFieldData);

            // Use writability information to derive the modifiability of the field
            projectField.CanAdd = projectFieldData.CanAdd ?? false;
            // A missing permission from the server is read as not allowed.
            projectField.CanView = projectFieldData.CanView ?? false;

            // Set the project field definition
            projectField.Definition = (ProjectFieldDefinition)CurrentFieldDefinition;

            return projectField;
        }

        /// <summary>
        /// Creates a project field transport object from the supplied domain object.
        /// </summary>
        /// <param name="projectField"></param>
        /// <returns></returns>
        public virtual ProjectFieldData BuildTransportObject(ProjectField projectField)
        {
            // CanView is not sent back; only CanAdd and the definition id are.
            ProjectFieldData projectFieldData = (ProjectFieldData)base.BuildTransportObject(projectField);

            projectFieldData.CanAdd = projectField.CanAdd;
            if (projectField.Definition != null && projectField.Definition.Id != null)
            {
                projectFieldData.DefinitionId = projectField.Definition.Id.ToString();
            }

            return projectFieldData;
        }

        /// <summary>
        /// Retrieves the appropriate field definition given the current field definition id.
        /// </summary>
        /// <returns></returns>
        protected override IFieldDefinition GetDefinition()
        {
            // The definition comes from either the cached list or a server search, never both.
            ProjectFieldDefinition projectFieldDefinition;
            if (this.ProjectFieldDefinitions == null)
            {
                // Without a cache, every field built triggers a search by definition id within
                // ModuleId.
                projectFieldDefinition = Connection.Projects.FindProjectFieldDefinitions(new ProjectFieldDefinitionSearchCriteria() { Id = InterfaceFoundationDomain.DomainId.Parse(this.CurrentFieldData.DefinitionId), TypeId = ModuleId }, ModuleId).FirstOrDefault();
                if (projectFieldDefinition != null)
                {
                    return projectFieldDefinition;
                }
            }
            else
            {
                // A linear scan; the first matching id wins.
                foreach (ProjectFieldDefinition currFieldDef in this.ProjectFieldDefinitions)
                {
                    if (currFieldDef.Id.Equals(InterfaceFoundationDomain.DomainId.Parse(this.CurrentFieldData.DefinitionId)))
                    {
                        return currFieldDef;
                    }
                }
            }
            // Reached when neither source has the definition, so a field is never built without
            // one.
            throw new DotNetAPIException(Common.ErrorCode.DotNetCouldNotFindFieldDefinitionWhenBuildingDomainObject);
        }

        /// <summary>
        /// Retrieves the appropriate data type for the supplied field from the domain-level.
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        protected override InterActionData.DataType GetDataTypeFromDomain(Domain.Fields.Field field)
        {
            // Guards the cast below, because FieldBuilder may hand over any field type.
            if (!(field is ProjectField))
            {
                throw new DotNetAPIException(Common.ErrorCode.DotNetFieldIsNotOfAppropriateType);
            }
            ProjectField projectField = (ProjectField)field;
            // Definition must be set, or this throws a null reference.
            return projectField.Definition.DataType;
        }

        /// <summary>
        /// Create the appropriate field object for the supplied field.
        /// </summary>
        /// <returns></returns>
        protected override Domain.Fields.Field CreateFieldObject()
        {
            return new ProjectField();
        }
        /// <summary>
        /// Create the appropriate field data object for the supplied field.
        /// </summary>
        /// <returns></returns>
        protected override FieldData CreateFieldDataObject()
        {
            return new ProjectFieldData();
        }
    }
}
