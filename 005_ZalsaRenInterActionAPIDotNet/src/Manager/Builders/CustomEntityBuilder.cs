using System.Collections.Generic;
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
    /// This class can be used to build CustomEntity domain objects from
    /// their corresponding transport objects and vice versa.
    /// </summary>
    internal class CustomEntityBuilder : Builder, IBuilder<CustomEntityData, CustomEntity>
    {
        /// <summary>
        /// Copies only the id and entity identifier; the field definition list is always sent
        /// empty.
        /// </summary>
        internal static CustomEntityDefinitionData BuildTransport(CustomEntityDefinition domain)
        {
            CustomEntityDefinitionData ret = new CustomEntityDefinitionData();
            if(domain.Id != null)
            {
                ret.Id = domain.Id.ToString();
            }
            ret.EntityIdentifier = domain.EntityIdentifier;
            ret.FieldDefinitions = new List<CustomEntityFieldDefinitionData>();
            
            return ret;
        }

        /// <summary>
        /// This method is used to create custom entity domain representations from a collection of transport objects.
        /// </summary>
        /// <param name="source">Collection of custom entity transport objects</param>
        /// <returns>Custom entity domain object</returns>
        public CustomEntity BuildDomainObject(CustomEntityData source)
        {
            CustomEntity destination = new CustomEntity();
            if (!string.IsNullOrEmpty(source.Id))
            {
                destination.Id = DomainId.Parse(source.Id);
            }
            // The definition is a ghost that holds only the id, not the full definition.
            destination.Definition = BuildGhost<CustomEntityDefinition>(source.CustomEntityDefinitionId);

            CustomEntityFieldBuilder fieldBuilder = Connection.BuilderFactory.GetCustomEntityFieldBuilder();
            // A null field list on the record throws; each field is built by the connection's
            // field builder in record order.
            destination.FieldList =
                source.Fields.Select(obj => fieldBuilder.BuildDomainObject(obj))
                .ToList();            
            return destination;
        }

        /// <summary>
        /// This method is used to create transport representations from a custom entity domain object's custom entity fields.
        /// </summary>
        /// <param name="source">Collection of custom entity domain objects</param>
        /// <returns>CustomEntityData transport object</returns>
        public CustomEntityData BuildTransportObject(CustomEntity source)
        {
            // Definition and its Id must be set, as both are read without a null check.
            CustomEntityData destination = new CustomEntityData();
            if(source.Id != null)
            {
                destination.Id = source.Id.ToString();
            }

            destination.CustomEntityIdentifier = source.Definition.EntityIdentifier;
            destination.CustomEntityDefinitionId = source.Definition.Id.ToString();
            CustomEntityFieldBuilder fieldBuilder = Connection.BuilderFactory.GetCustomEntityFieldBuilder();

            // Fields come from a dictionary, so the order sent follows its enumeration, not a
            // defined order.
            IList<CustomEntityField> sourceFields = source.Fields.Values.ToList<CustomEntityField>();
            destination.Fields =
                sourceFields.Select(obj => fieldBuilder.BuildTransportObject(obj))
                .ToList();            
            
            return destination;
        }

    }
}
