/*
 * Builds project field definitions from transport data, with the concrete definition type
 * depending on the project module. CreateBuilderByModule returns a dedicated subclass for the
 * matters, opportunities, engagements and strategic account management modules, and a
 * module-ignorant builder otherwise. Each subclass only supplies the empty definition through
 * CreateFieldDefintion, and the shared BuildDomainObject fills it. Converting back to transport
 * data throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal abstract class ProjectFieldDefinitionBuilder : Builder, IProjectFieldDefinitionBuilder
    {
        #region IBuilder Member

        /// <summary>
        /// Called first by BuildDomainObject; each subclass returns a new, empty instance of its
        /// module's definition type for the shared code to populate.
        /// </summary>
        protected abstract ProjectFieldDefinition CreateFieldDefintion();

        #endregion

        /// <summary>
        /// Module ids are compared in order and the first match wins; any id that matches none of
        /// the four constants falls through to the default builder.
        /// </summary>
        internal static ProjectFieldDefinitionBuilder CreateBuilderByModule(DomainId moduleId)
        {
            // information hiding violated
            if (moduleId == Common.InterActionConstants.ProjectModuleId.Matters)
            {
                return new MatterFieldDefinitionBuilder();
            }

            if (moduleId == Common.InterActionConstants.ProjectModuleId.Opportunities)
            {
                return new OpportunityFieldDefinitionBuilder();
            }

            if (moduleId == Common.InterActionConstants.ProjectModuleId.Engagements)
            {
                return new EngagementFieldDefinitionBuilder();
            }

            if (moduleId == Common.InterActionConstants.ProjectModuleId.StrategicAccountManagement)
            {
                return new AccountPlanFieldDefinitionBuilder();
            }

            // one type for everything else
            return new ModuleIgnorantProjectFieldDefinitionBuilder();
        }

        #region IFieldDefinitionBuilder Members

        public ProjectFieldDefinition BuildDomainObject(ProjectFieldDefinitionData source)
        {
            ProjectFieldDefinition result = CreateFieldDefintion();

            // Absent nullable values fall back to defaults: DisplayOrder becomes 0, and
            // IsMultiValue and UsesSecondaryField become false.
            result.DisplayOrder = source.DisplayOrder.GetValueOrDefault();
            result.Id = DomainId.Parse(source.Id);
            result.Name = source.Name;
            result.PluralName = source.PluralName;
            result.IsMultiValue = source.IsMultiValue.GetValueOrDefault();
            result.IsMultiValueUnique = source.IsMultiValueUnique;
            result.UsesSecondaryField = source.UsesSecondaryField.GetValueOrDefault();
            result.SecondaryFieldName = source.SecondaryFieldName;
            // The name is parsed case-insensitively as ProjectFieldDataType and then cast to
            // DataType by its underlying value, so the two enumerations must number their members
            // alike. Enum.Parse throws on a null or unknown name.
            result.DataType = (DataType)Enum.Parse(typeof(Common.Enumeration.ProjectFieldDataType), source.DataType, true);
            // Constraints are read from the whole transport definition by a separate builder.
            result.Constraint = new ProjectFieldConstraintsBuilder().BuildDomainObject(source);
            result.SecurityGroup = source.SecurityGroup;

            // Creation and edit info are built only when their timestamps are present; otherwise
            // Created and LastModified keep their defaults.
            if (source.CreateDateTime != null)
            {
                result.Created = BuildModificationInfo(source.CreateId, source.CreateDateTime);
            }
            if (source.LastEditDateTime != null)
            {
                result.LastModified = BuildModificationInfo(source.LastEditId, source.LastEditDateTime);
            }

            return result;
        }

        public ProjectFieldDefinitionData BuildTransportObject(ProjectFieldDefinition source)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

    internal class MatterFieldDefinitionBuilder : ProjectFieldDefinitionBuilder
    {
        protected override ProjectFieldDefinition CreateFieldDefintion()
        {
            return new MatterFieldDefinition();
        }
    }

    internal class OpportunityFieldDefinitionBuilder : ProjectFieldDefinitionBuilder
    {
        protected override ProjectFieldDefinition CreateFieldDefintion()
        {
            return new OpportunityFieldDefinition();
        }
    }

    internal class EngagementFieldDefinitionBuilder : ProjectFieldDefinitionBuilder
    {
        protected override ProjectFieldDefinition CreateFieldDefintion()
        {
            return new EngagementFieldDefinition();
        }
    }

    internal class AccountPlanFieldDefinitionBuilder : ProjectFieldDefinitionBuilder
    {
        protected override ProjectFieldDefinition CreateFieldDefintion()
        {
            return new AccountPlanFieldDefinition();
        }

    }

    internal class ModuleIgnorantProjectFieldDefinitionBuilder : ProjectFieldDefinitionBuilder
    {
        protected override ProjectFieldDefinition CreateFieldDefintion()
        {
            return new ModuleIgnorantProjectFieldDefinition();
        }
    }
}
