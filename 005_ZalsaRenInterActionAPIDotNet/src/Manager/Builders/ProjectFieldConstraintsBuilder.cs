/*
 * Turns a project field definition from transport data into the domain constraint for its data
 * type. A static table, filled once by the static constructor, maps each data type to a static
 * method. That method reads the matching constraints block of the definition and builds the
 * constraint. BuildDomainObject parses the type name and dispatches through the table, which is
 * only read after setup; no instance state is involved.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using System;
    using System.Collections.Generic;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.Transport.Objects;

    internal class ProjectFieldConstraintsBuilder
    {
        /// <summary>
        /// Holds eight entries, one for each data type registered below; decimal and
        /// unit-of-measure share a builder.
        /// </summary>
        private static readonly IDictionary<ProjectFieldDataType, BuildDomain> m_domainBuilders;

        static ProjectFieldConstraintsBuilder()
        {
            m_domainBuilders = new Dictionary<ProjectFieldDataType, BuildDomain>();
            m_domainBuilders[ProjectFieldDataType.Boolean] = new BuildDomain(BuildBooleanDomain);
            m_domainBuilders[ProjectFieldDataType.Date] = new BuildDomain(BuildDateDomain);
            m_domainBuilders[ProjectFieldDataType.Decimal] = new BuildDomain(BuildDecimalDomain);
            m_domainBuilders[ProjectFieldDataType.Integer] = new BuildDomain(BuildIntegerDomain);
            m_domainBuilders[ProjectFieldDataType.List] = new BuildDomain(BuildListDomain);
            m_domainBuilders[ProjectFieldDataType.String] = new BuildDomain(BuildStringDomain);
            m_domainBuilders[ProjectFieldDataType.User] = new BuildDomain(BuildUserDomain);
            // Unit-of-measure fields use the decimal constraint, so they get the same default,
            // range, precision and display mask.
            m_domainBuilders[ProjectFieldDataType.UnitOfMeasure] = new BuildDomain(BuildDecimalDomain);
        }

        /// <summary>
        /// Each builder receives the whole definition and reads only the constraints block for its
        /// own type.
        /// </summary>
        private delegate FieldConstraint BuildDomain(ProjectFieldDefinitionData source);

        public FieldConstraint BuildDomainObject(ProjectFieldDefinitionData definitionData)
        {
            // The name is matched case-insensitively, so "list" and "LIST" both select List.
            // Enum.Parse also accepts a numeric string, and an unknown name throws
            // ArgumentException. A parsed value with no table entry throws KeyNotFoundException.
            var projectFieldDataType = (ProjectFieldDataType)Enum.Parse(typeof(ProjectFieldDataType), definitionData.DataType, true);
            return m_domainBuilders[projectFieldDataType].Invoke(definitionData);
        }

        private static FieldConstraint BuildBooleanDomain(ProjectFieldDefinitionData source)
        {
            // Copies the default value and the texts shown for true and false.
            AdditionalFieldBooleanConstraintData constraints = source.BooleanConstraints;
            return new BooleanConstraint
            {
                DefaultValue = constraints.DefaultValue,
                FalseStringValue = constraints.FalseStringValue,
                TrueStringValue = constraints.TrueStringValue
            };
        }

        private static FieldConstraint BuildDateDomain(ProjectFieldDefinitionData source)
        {
            AdditionalFieldDateConstraintData constraints = source.DateConstraints;
            DateConstraint dateConstraint = new DateConstraint();
            dateConstraint.DefaultDateProperties = new DefaultDateProperties();
            dateConstraint.DefaultDateProperties.DefaultRelativeDays = constraints.DefaultRelativeDays;
            // The default type is parsed case-insensitively, like the data type; relative days are
            // copied whatever that type is.
            dateConstraint.DefaultDateProperties.DefaultValueType = (DateDefaultType)Enum.Parse(typeof(DateDefaultType), constraints.DefaultValueType, true);

            // A null default leaves DefaultValue unset; any other text goes through
            // DateTime.Parse, which uses the current culture and throws on unreadable text.
            if (constraints.DefaultValue != null)
            {
                dateConstraint.DefaultDateProperties.DefaultValue = DateTime.Parse(constraints.DefaultValue);
            }

            return dateConstraint;
        }

        /// <summary>
        /// Shared by the decimal and unit-of-measure types.
        /// </summary>
        private static FieldConstraint BuildDecimalDomain(ProjectFieldDefinitionData source)
        {
            AdditionalFieldDecimalConstraintData constraints = source.DecimalConstraints;
            return new DecimalConstraint
            {
                DefaultValue = constraints.DefaultValue,
                MaximumValue = constraints.MaximumValue,
                MinimumValue = constraints.MinimumValue,
                Precision = constraints.Precision,
                DisplayMask = constraints.DisplayMask
            };
        }

        private static FieldConstraint BuildIntegerDomain(ProjectFieldDefinitionData source)
        {
            AdditionalFieldIntegerConstraintData constraints = source.IntegerConstraints;
            return new IntegerConstraint
            {
                DefaultValue = constraints.DefaultValue,
                MaximumValue = constraints.MaximumValue,
                MinimumValue = constraints.MinimumValue,
                DisplayMask = constraints.DisplayMask
            };
        }

        private static FieldConstraint BuildListDomain(ProjectFieldDefinitionData source)
        {
            AdditionalFieldListConstraintData constraints = source.ListConstraints;
            List<ListConstraintItem> items = new List<ListConstraintItem>();

            // Items keep the order they arrive in, and each id is parsed into a DomainId, with the
            // name, active and searchable flags copied alongside.
            foreach (AdditionalFieldListItemData itemData in constraints.ListItems)
            {
                ListConstraintItem item = new ListConstraintItem
                {
                    Id = Interface.Foundation.Common.DomainId.Parse(itemData.Id),
                    Name = itemData.Name,
                    IsActive = itemData.IsActive,
                    IsSearchable = itemData.IsSearchable
                };
                items.Add(item);
            }

            // The default item id may be null; SafeIdParse keeps it null instead of parsing it.
            return new ListConstraint
            {
                DefaultValueId = SafeIdParse(constraints.DefaultValueId),
                Values = items
            };
        }

        private static FieldConstraint BuildStringDomain(ProjectFieldDefinitionData source)
        {
            AdditionalFieldStringConstraintData constraints = source.StringConstraints;
            return new StringConstraint
            {
                MaximumLength = constraints.MaximumLength,
                DefaultValue = constraints.DefaultValue,
                IsMultiline = constraints.IsMultiline
            };
        }

        private static FieldConstraint BuildUserDomain(ProjectFieldDefinitionData source)
        {
            AdditionalFieldUserConstraintData constraints = source.UserConstraints;
            // Both enum names are parsed case-insensitively, and a name the enum does not have
            // throws.
            UserConstraint userConstraint = new UserConstraint
            {
                ActiveStatesAllowed = (ActiveStatesAllowed)Enum.Parse(typeof(ActiveStatesAllowed), constraints.ActiveStatesAllowed, true),
                ProfessionalTypesAllowed = (ProfessionalTypesAllowed)Enum.Parse(typeof(ProfessionalTypesAllowed), constraints.ProfessionalTypesAllowed, true)
            };

            // A null default user id leaves DefaultValue unset.
            if (constraints.DefaultValue != null)
            {
                userConstraint.DefaultValue = Interface.Foundation.Common.DomainId.Parse(constraints.DefaultValue);
            }

            return userConstraint;
        }

        /// <summary>
        /// Returns null for a null id; any other value, including an empty string, goes to
        /// DomainId.Parse.
        /// </summary>
        private static Interface.Foundation.Common.DomainId SafeIdParse(string id)
        {
            if (id != null)
            {
                return Interface.Foundation.Common.DomainId.Parse(id);
            }

            return null;
        }
    }
}
