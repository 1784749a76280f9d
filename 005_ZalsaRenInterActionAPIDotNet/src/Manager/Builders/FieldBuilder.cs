/*
 * Base for builders that turn a field's transport data into a domain field and back by handing
 * each value to a value builder chosen by data type. Subclasses supply the field object, the
 * transport object, the definition and the data type through the abstract hooks. Going in, the
 * data type comes from the definition; going out, it comes from the domain field. Value builders
 * come from the connection's builder factory when a connection exists, and are constructed
 * directly otherwise.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.Transport.Objects;

    /// <summary>
    /// using Field class.
    /// </summary>
    internal abstract class FieldBuilder : Builder, IFieldBuilder
    {
        /// <summary>Gets or sets the field data list.</summary>
        protected FieldData CurrentFieldData { get; set; }

        /// <summary>
        /// Gets or sets the current field definition.
        /// </summary>
        /// <value>
        /// The current field definition.
        /// </value>
        protected IFieldDefinition CurrentFieldDefinition { get; set; }

        /// <summary>
        /// Stores the transport data in CurrentFieldData before the hooks run, then records the
        /// definition in CurrentFieldDefinition; both properties are overwritten on each call and
        /// hold only the last field built.
        /// </summary>
        public virtual Domain.Fields.Field BuildDomainObject(FieldData fieldData)
        {
            this.CurrentFieldData = fieldData;
            Domain.Fields.Field field = this.CreateFieldObject();
            this.CurrentFieldDefinition = this.GetDefinition();
            DataType fieldValueType = this.CurrentFieldDefinition.DataType;

            // Null or empty values are dropped, so a transport field with the values "", "A" and
            // null yields a domain field with one value.
            if (fieldData.Values != null && fieldData.Values.Count > 0)
            {
                foreach (FieldValueData fieldValueData in fieldData.Values)
                {
                    if (!string.IsNullOrEmpty(fieldValueData.Value))
                    {
                        // A value builder is obtained for each value and receives the definition,
                        // which the value builders use for list items and project display values.
                        field.Values.Add(this.CreateFieldValueBuilder(fieldValueType).BuildDomainObject(fieldValueData, this.CurrentFieldDefinition));
                    }
                }
            }

            return field;
        }

        public virtual FieldData BuildTransportObject(Domain.Fields.Field field)
        {
            FieldData fieldData = this.CreateFieldDataObject();
            DataType domainDataType = this.GetDataTypeFromDomain(field);
            fieldData.Values = this.BuildFieldValuesTransport(field.Values, domainDataType);

            return fieldData;
        }

        protected abstract IFieldDefinition GetDefinition();

        protected abstract DataType GetDataTypeFromDomain(Domain.Fields.Field field);

        protected abstract Domain.Fields.Field CreateFieldObject();

        protected abstract FieldData CreateFieldDataObject();

        /// <summary>
        /// Iterates the underlying InternalList, which requires the list to be a DomainObjectList;
        /// values whose IsTransportableValue is false are left out of the result.
        /// </summary>
        private System.Collections.Generic.List<FieldValueData> BuildFieldValuesTransport(System.Collections.Generic.IList<FieldValue> fieldValueList, DataType dataType)
        {
            System.Collections.Generic.List<FieldValueData> values = new System.Collections.Generic.List<FieldValueData>();

            foreach (FieldValue fieldValue in ((Domain.DomainObjectList<FieldValue>)fieldValueList).InternalList)
            {
                if (fieldValue.IsTransportableValue)
                {
                    // A generic implementation uses the generic builder whatever the field's data
                    // type; every other value uses the builder for the domain data type.
                    if (fieldValue.FieldValueImplementation is GenericFieldValueImplementation)
                    {
                        values.Add(this.CreateGenericFieldValueBuilder().BuildTransportObject(fieldValue));
                    }
                    else
                    {
                        values.Add(this.CreateFieldValueBuilder(dataType).BuildTransportObject(fieldValue));
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Returns null for any data type not listed here.
        /// </summary>
        public FieldValueBuilder CreateFieldValueBuilder(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Boolean:
                    return this.Connection != null ? this.Connection.BuilderFactory.GetBooleanFieldValueBuilder() : new BooleanFieldValueBuilder();
                case DataType.Date:
                    return this.Connection != null ? this.Connection.BuilderFactory.GetDateFieldValueBuilder() : new DateFieldValueBuilder();
                case DataType.Decimal:
                    return this.Connection != null ? this.Connection.BuilderFactory.GetDecimalFieldValueBuilder() : new DecimalFieldValueBuilder();
                case DataType.Integer:
                    return this.Connection != null ? this.Connection.BuilderFactory.GetIntegerFieldValueBuilder() : new IntegerFieldValueBuilder();
                case DataType.List:
                    return this.Connection != null ? this.Connection.BuilderFactory.GetListFieldValueBuilder() : new ListFieldValueBuilder();
                case DataType.String:
                    return this.Connection != null ? this.Connection.BuilderFactory.GetStringFieldValueBuilder() : new StringFieldValueBuilder();
                case DataType.User:
                    return this.Connection != null ? this.Connection.BuilderFactory.GetUserFieldValueBuilder() : new UserFieldValueBuilder();
                case DataType.UnitOfMeasure:
                    return this.Connection != null ? this.Connection.BuilderFactory.GetUnitOfMeasureFieldValueBuilder() : new UnitOfMeasureFieldValueBuilder();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unlike CreateFieldValueBuilder, this has no fallback for a missing connection and reads
        /// Connection directly.
        /// </summary>
        public GenericFieldValueBuilder CreateGenericFieldValueBuilder()
        {
            return this.Connection.BuilderFactory.GetGenericFieldValueBuilder();
        }
    }
}
