/*
 * Stores an integer field value in FieldValue.IntegerValue. SetValue accepts an int, a numeric
 * string or null, and turns any other input into the API's cast error. GetValueAsString and
 * DisplayValue read the stored number back, and for additional-field definitions DisplayValue
 * formats it through AdditionalFieldDisplayValueCalculator. The constructor refuses a definition
 * without an IntegerConstraint, so every instance is bound to one. RawFieldValue keeps a separate
 * nullable int and updates the pending action on FieldValue when set.
 */
using System;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Implementation to allow for a integer Field value.
    /// </summary>
    internal class IntegerFieldValueImplementation
        : FieldValueImplementation, IFieldValueImplementation
    {

        /// <summary>
        /// <see cref="IFieldValueImplementation.SetValue"/>
        /// </summary>
        public void SetValue(object value)
        {

            try
            {
                // Only a boxed int matches; a boxed long such as 5L falls through to the cast
                // error below.
                if (value is int)
                {

                    FieldValue.IntegerValue = (int)value;
                }
                else if (value is string)
                {

                    // An empty string leaves IntegerValue unchanged rather than clearing it.
                    if (!string.IsNullOrEmpty((string)value))
                    {
                        // int.Parse uses the current culture; text such as "abc" throws
                        // FormatException, which the catch below turns into the cast error.
                        FieldValue.IntegerValue = int.Parse((string)value);
                    }
                }
                else if (value == null)
                {

                    FieldValue.IntegerValue = null;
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
            if (FieldValue.IntegerValue != null)
            {

                // For example, 42 gives "42", and a null value falls through to string.Empty.
                return (FieldValue.IntegerValue.ToString());
            }

            return (string.Empty);
        }


        /// <summary>
        /// <see cref="IFieldValueImplementation.DisplayValue"/>
        /// </summary>
        public string DisplayValue
        {
            get
            {
                // Only additional-field definitions that hold a value get a computed display
                // string; in every other case the text last assigned through the setter is
                // returned, which may be null.
                if (FieldValue.Definition is AdditionalFields.AdditionalFieldDefinition)
                {
                    if (FieldValue.IntegerValue != null)
                    {
                        int integerValue = (int)FieldValue.IntegerValue;
                        var calculator = new AdditionalFieldDisplayValueCalculator();

                        return (calculator.GetIntegerDisplayValue(integerValue));
                    }
                }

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

                if ((FieldValue.IntegerValue != null) && (FieldValue.PendingAction != UpdateActionIndicator.Delete))
                {

                    return (true);
                }

                // Deleting an existing value needs its Id; a never-saved value marked for delete
                // is sent only for project fields with Created set.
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
        /// <see cref="IIntegerFieldValueImplementation.RawFieldValue"/>
        /// </summary>
        public int? RawFieldValue
        {
            get
            {

                return (m_value);
            }
            set
            {
                m_value = value;

                // Null marks the field for deletion; any number, including 0, goes through the
                // base class helper for its pending action.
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
        /// Integer value.
        /// </summary>
        private int? m_value;


        internal IntegerFieldValueImplementation(FieldValue value)
            : base(value)
        {

            // Fails fast with the invalid-definition error when the definition has no integer
            // constraint.
            if (value.Definition.IntegerConstraint == null)
            {
                throw (new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue));
            }
        }


        private string m_displayValue;
    }
}
