/*
 * Stores a unit-of-measure number in FieldValue.UnitOfMeasureValue as a nullable double. SetValue
 * accepts a double, numeric text or null, and parses text in the invariant culture.
 * GetValueAsString writes the number back in round-trip form, so parsing and output agree whatever
 * the machine's culture. DisplayValue returns only text assigned to it, with no computed
 * formatting. The constructor requires a DecimalConstraint on the definition.
 */
using System;
using System.Globalization;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Implementation to allow for a unit of measure Field value.
    /// </summary>
    internal class UomFieldValueImplementation
        : FieldValueImplementation, IFieldValueImplementation
    {

        /// <summary>
        /// <see cref="IFieldValueImplementation.SetValue"/>
        /// </summary>
        public void SetValue(object value)
        {

            try
            {
                // Only a boxed double matches; an int such as 3 or a decimal falls through to the
                // cast error.
                if (value is double)
                {

                    FieldValue.UnitOfMeasureValue = (double)value;
                }
                else if (value is string)
                {

                    string stringValue = (string)value;

                    if (!string.IsNullOrEmpty(stringValue))
                    {
                        // NumberStyles.Any with the invariant culture takes '.' as the decimal
                        // point and allows thousands separators, signs and exponents, e.g.
                        // "1,234.5" becomes 1234.5 and "1e3" becomes 1000. Unparsable text throws
                        // FormatException, which is caught below.
                        FieldValue.UnitOfMeasureValue = double.Parse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture);
                    }
                }
                else if (value == null)
                {

                    FieldValue.UnitOfMeasureValue = null;
                }
                else
                {

                    throw (new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError));
                }
            }
            catch (FormatException)
            {

                throw (new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError));
            }
        }



        /// <summary>
        /// <see cref="IFieldValueImplementation.GetValueAsString"/>
        /// </summary>
        public string GetValueAsString()
        {
            if (FieldValue.UnitOfMeasureValue != null)
            {

                // The "R" format gives text that parses back to the same double, e.g. 0.1 gives
                // "0.1", and the invariant culture keeps '.' as the separator.
                return (FieldValue.UnitOfMeasureValue.Value.ToString("R", CultureInfo.InvariantCulture));
            }

            return (string.Empty);
        }


        /// <summary>
        /// <see cref="IFieldValueImplementation.DisplayValue"/>
        /// </summary>
        public string DisplayValue
        {
            // Unlike the other field kinds, no calculator is used here, so this stays null until
            // display text is assigned.
            get
            {
                return (m_displayValue);
            }
            set
            {
                m_displayValue = value;
            }
        }


        /// <summary>
        /// <see cref="IFieldValueImplementation.IsTransportableValue"/>
        /// </summary>
        public bool IsTransportableValue
        {
            get
            {

                if ((FieldValue.UnitOfMeasureValue != null) && (FieldValue.PendingAction != UpdateActionIndicator.Delete))
                {

                    return (true);

                }

                // An existing value with an Id can be sent for deletion; a value without one only
                // in the project-field case that follows.
                if ((FieldValue.Id != null) && (FieldValue.PendingAction == UpdateActionIndicator.Delete))
                {

                    return (true);

                }

                if (FieldValue.Id == null && FieldValue.Definition is Projects.ProjectFieldDefinition
                    && FieldValue.Created != null && FieldValue.PendingAction == UpdateActionIndicator.Delete)
                {
                    return (true);
                }

                return (false);
            }
        }


        /// <summary>
        /// <see cref="IUomFieldValueImplementation.RawFieldValue"/>
        /// </summary>
        public double? RawFieldValue
        {
            get
            {

                return (m_value);
            }
            set
            {
                m_value = value;

                // Null marks the field for deletion; any number, including 0.0, leaves the pending
                // action to the base class helper.
                if (value == null)
                {

                    FieldValue.PendingAction = UpdateActionIndicator.Delete;
                }
                else
                {

                    SetFieldValueImplementationPendingAction();
                }
            }
        }



        /// <summary>
        /// Uom value.
        /// </summary>
        private double? m_value;


        internal UomFieldValueImplementation(FieldValue value)
            : base(value)
        {

            // Unit-of-measure values need a decimal constraint on the definition; without one,
            // construction fails with the invalid-definition error.
            if (value.Definition.DecimalConstraint == null)
            {
                throw (new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue));
            }
        }


        private string m_displayValue;
    }
}
