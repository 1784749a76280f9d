/*
 * Abstract base that converts additional fields between transport data and domain objects, on top
 * of the shared field conversion in FieldBuilder. In each direction the base class first builds
 * the common part, and this class then adds the link to the field's definition. Inbound, that link
 * comes from the inherited CurrentFieldDefinition; outbound, it is written as a definition id
 * string. GetDefinition looks the definition up through the connection's additional-field service,
 * using the id carried in CurrentFieldData. The definition's data type chooses the value builder
 * used for each field value.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using System.Collections.Generic;
    using System.Linq;
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.DotNet.Domain;
    using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using Interface.Foundation.Common;

    internal abstract class AdditionalFieldBuilder : FieldBuilder, IAdditionalFieldBuilder, IBuilder<AdditionalFieldData, AdditionalField>
    {
        /// <summary>
        /// The base result is cast to AdditionalField, so a subclass's CreateFieldObject must
        /// return an AdditionalField subtype. CurrentFieldDefinition must likewise be an
        /// AdditionalFieldDefinition, or the cast throws InvalidCastException.
        /// </summary>
        public virtual AdditionalField BuildDomainObject(AdditionalFieldData additionalFieldData)
        {
            // Build out any common fields we need to.
            var additionalField = (AdditionalField)base.BuildDomainObject(additionalFieldData);

            // Set any field that can't be set by hydration.
            additionalField.Definition = (AdditionalFieldDefinition)CurrentFieldDefinition;

            return additionalField;
        }

        /// <summary>
        /// DefinitionId is written only when both the definition and its id are set. Otherwise it
        /// keeps whatever the base build left in it.
        /// </summary>
        public virtual AdditionalFieldData BuildTransportObject(AdditionalField additionalField)
        {
            // Build out any common fields we need to.
            var additionalFieldData = (AdditionalFieldData)base.BuildTransportObject(additionalField);

            // Configuring fields with domain information
            if (additionalField.Definition != null && additionalField.Definition.Id != null)
                additionalFieldData.DefinitionId = additionalField.Definition.Id.ToString();

            return additionalFieldData;
        }

        /// <summary>
        /// CurrentFieldData must be set before this runs, because its DefinitionId string is parsed
        /// into the search id. FirstOrDefault returns null when the search finds no match. It
        /// throws ArgumentNullException only when the returned sequence is itself null, and that
        /// case is turned into a DotNetAPIException.
        /// </summary>
        protected override IFieldDefinition GetDefinition()
        {
            var searchCriteria = new AdditionalFieldDefinitionSearchCriteria();
            searchCriteria.Id = DomainId.Parse(CurrentFieldData.DefinitionId);
            var definitions = this.Connection.AdditionalFields.FindAdditionalFieldDefinitions(searchCriteria);
            try
            {
                return definitions.FirstOrDefault();
            }
            catch (System.ArgumentNullException)
            {
                throw new DotNetAPIException(ErrorCode.DotNetCouldNotFindFieldDefinitionWhenBuildingDomainObject);
            }
            
        }

        /// <summary>
        /// Any field that is not an AdditionalField is rejected with a DotNetAPIException. For an
        /// accepted field, the data type is read from its Definition, which must therefore be set.
        /// </summary>
        protected override DataType GetDataTypeFromDomain(Field field)
        {
            if (!(field is AdditionalField))
                throw new DotNetAPIException(ErrorCode.DotNetFieldIsNotOfAppropriateType);

            var additionalField = (AdditionalField)field;
            return additionalField.Definition.DataType;
        }

        /// <summary>
        /// Produces one domain value per transport value, in the same order. It asks
        /// CreateFieldValueBuilder for a builder keyed on the definition's data type for each item,
        /// and an empty input list gives an empty result.
        /// </summary>
        private IList<FieldValue> BuildAdditionalFieldValuesDomain(List<FieldValueData> additionalFieldValueDataList, AdditionalFieldDefinition definition)
        {
            IList<FieldValue> FieldValueList = new List<FieldValue>();

            foreach (FieldValueData objValue in additionalFieldValueDataList)
            {
                FieldValueList.Add(
                    CreateFieldValueBuilder(definition.DataType)
                        .BuildDomainObject(objValue, definition));
            }

            return FieldValueList;
        }

        /// <summary>
        /// Mirrors BuildAdditionalFieldValuesDomain, with a builder chosen by the given data type
        /// for each domain value.
        /// </summary>
        private List<FieldValueData> BuildAdditionalFieldValuesTransport(IList<FieldValue> additionalFieldValueList, DataType dataType)
        {
            List<FieldValueData> value = new List<FieldValueData>();

            foreach (FieldValue objValue in additionalFieldValueList)
            {
                value.Add(CreateFieldValueBuilder(dataType).BuildTransportObject(objValue));
            }
            return value;
        }
    }
}
