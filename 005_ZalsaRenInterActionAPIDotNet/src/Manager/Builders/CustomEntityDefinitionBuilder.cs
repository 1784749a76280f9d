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
    /// This class can be used to build CustomEnttiyDefinition domain objects from
    /// their corresponding transport objects and vice versa.
    /// </summary>
    internal class CustomEntityDefinitionBuilder : Builder, IBuilder<CustomEntityDefinitionData, CustomEntityDefinition>
    {
        /// <summary>
        /// This method is used to build custom entity definition domain objects from their corresponding transport objects
        /// </summary>
        /// <param name="source">Custom entity definition transport object</param>
        /// <returns>Custom entity definition domain object</returns>
        public CustomEntityDefinition BuildDomainObject(CustomEntityDefinitionData source)
        {
            CustomEntityDefinition destination = new CustomEntityDefinition();
            // Id is parsed without a check and must be present.
            destination.Id = DomainId.Parse(source.Id);
            destination.DisplayName = source.DisplayName;
            destination.DisplayNamePlural = source.DisplayNamePlural;
            destination.EntityIdentifier = source.EntityIdentifier;
            destination.FieldIdentifierForIdField = source.FieldIdentiferForIdField;
            // Audit info is only built when its timestamp exists; otherwise Created stays unset.
            if (source.CreateDateTime != null)
            {
                destination.Created = BuildModificationInfo(source.CreateId, source.CreateDateTime);
            }
            // LastModified likewise stays unset when the record has no edit timestamp.
            if (source.LastEditDateTime != null)
            {
                destination.LastModified = BuildModificationInfo(source.LastEditId, source.LastEditDateTime);
            }
            return destination;
        }

        /// <summary>
        /// This method is used to build custom entity definition transport objects from their corresponding domain objects
        /// </summary>
        /// <param name="source">Custom entity definition domain object</param>
        /// <returns>Custom entity definition transport object</returns>
        public CustomEntityDefinitionData BuildTransportObject(CustomEntityDefinition source)
        {
            // Calling this throws NotImplementedException.
            throw new System.NotImplementedException();
        }
    }
}
