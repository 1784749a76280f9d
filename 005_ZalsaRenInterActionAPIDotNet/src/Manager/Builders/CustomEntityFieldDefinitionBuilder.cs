using System.Linq;
using System.Xml.Serialization;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// This class can be used to build CustomEntityFieldDefinition domain objects from
    /// their corresponding transport objects and vice versa.
    /// </summary>
    internal class CustomEntityFieldDefinitionBuilder : Builder, IBuilder<CustomEntityFieldDefinitionData, CustomEntityFieldDefinition>
    {
        /// <summary>
        /// This method is used to build custom entity field definition domain object from their corresponding transport objects
        /// </summary>
        /// <param name="source">Custom entity field definition transport object</param>
        /// <returns>Custom entity field definition domain object</returns>
        public CustomEntityFieldDefinition BuildDomainObject(CustomEntityFieldDefinitionData source)
        {
            // Reads a field definition from transport only.
            CustomEntityFieldDefinition destination = new CustomEntityFieldDefinition();
            // Id is parsed unconditionally, so a definition record must always carry one.
            destination.Id = DomainId.Parse(source.Id);
            destination.DataType = ExtensibleEnum<CustomEntityFieldDataType>.Parse(source.DataType);
            DatabaseContainerIndicator dbContainerIndicator = ExtensibleEnum<DatabaseContainerIndicator>.Parse(source.DatabaseContainerIndicator);
            // A field stored in a child container is treated as multi-value; any other container
            // means single-value.
            destination.IsMultiValue = dbContainerIndicator == DatabaseContainerIndicator.Child;
            destination.DisplayName = source.DisplayName;
            destination.FieldIdentifier = source.FieldIdentifier;
            destination.IsSearchable = source.IsSearchable;
            destination.IsRequired = source.IsRequired;
            destination.IsVisible = source.IsVisible;
            destination.DisplayOrder = source.DisplayOrder;
            return destination;
        }

        /// <summary>
        /// This method is used to build custom entity field definition transport objects from their corresponding domain objects
        /// </summary>
        /// <param name="source">Custom entity field definition domain object</param>
        /// <returns>Custom entity field definition transport object</returns>
        public CustomEntityFieldDefinitionData BuildTransportObject(CustomEntityFieldDefinition source)
        {
            // Calling this throws NotImplementedException.
            throw new System.NotImplementedException();
        }
    }
}
