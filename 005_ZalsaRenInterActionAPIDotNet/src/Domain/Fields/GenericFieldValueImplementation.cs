/*
 * Keeps a field value whose type is not fixed as text in FieldValue.GenericValue, which the base
 * class supplies. SetValue turns incoming objects into that text, and GetValueAsString and
 * DisplayValue read it back. IsTransportableValue decides from the value, its Id and its pending
 * action whether it counts as transportable. RawFieldValue keeps its own string in m_value, apart
 * from GenericValue, and its setter updates the pending action on FieldValue.
 */
using System;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Implementation to allow for Field values where the specific
    /// type cannot be determined at compile time.
    /// </summary>
    internal class GenericFieldValueImplementation
        : FieldValueImplementation, IFieldValueImplementation
    {

        /// <summary>
        /// <see cref="IFieldValueImplementation.SetValue"/>
        /// </summary>
        public void SetValue(object value)
        {

            try
            {
                if (value is string)
                {

                    // An empty string is ignored, so GenericValue keeps what it held before; only
                    // null clears it.
                    if (!string.IsNullOrEmpty((string)value))
                    {

                        FieldValue.GenericValue = (string)value;
                    }
                }
                else if (value == null)
                {

                    FieldValue.GenericValue = null;
                }
                else
                {

                    // Any other object is stored through its ToString, e.g. the integer 42 becomes
                    // "42".
                    FieldValue.GenericValue = value.ToString();
                }
            }
            catch (FormatException)
            {

                // A FormatException raised during conversion is reported as the API's cast error
                // code instead.
                throw (new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError));
            }
        }



        /// <summary>
        /// <see cref="IFieldValueImplementation.GetValueAsString"/>
        /// </summary>
        public string GetValueAsString()
        {
            if (!string.IsNullOrEmpty(FieldValue.GenericValue))
            {

                return (FieldValue.GenericValue.ToString());
            }

            // Null and empty both read back as string.Empty, so callers never get null here.
            return (string.Empty);
        }


        /// <summary>
        /// <see cref="IFieldValueImplementation.DisplayValue"/>
        /// </summary>
        public string DisplayValue
        {
            get
            {
                // A non-empty GenericValue always wins, so the stored display text only shows when
                // GenericValue is null or empty.
                if (string.IsNullOrEmpty(FieldValue.GenericValue))
                {
                    return (m_displayValue);
                }

                return (FieldValue.GenericValue);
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

                if ((FieldValue.GenericValue != null) && (FieldValue.PendingAction != UpdateActionIndicator.Delete))
                {

                    return (true);
                }

                // A delete is sent when the value already has an Id to delete against.
                if ((FieldValue.Id != null) && (FieldValue.PendingAction == UpdateActionIndicator.Delete))
                {

                    return (true);
                }

                // For project fields a value without an Id can still carry a delete once Created
                // is set; any other never-saved value marked for delete is not transportable.
                if (FieldValue.Id == null && FieldValue.Definition is Projects.ProjectFieldDefinition
                    && FieldValue.Created != null && FieldValue.PendingAction == UpdateActionIndicator.Delete)
                {
                    return (true);
                }

                return (false);
            }
        }


        /// <summary>
        /// <see cref="IGenericFieldValueImplementation.RawFieldValue"/>
        /// </summary>
        public string RawFieldValue
        {
            get
            {

                return (m_value);
            }
            set
            {
                m_value = value;

                // Setting null marks the field for deletion; any non-null value, including an
                // empty string, leaves the pending action to the base class helper.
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
        /// Raw value.
        /// </summary>
        private string m_value;


        internal GenericFieldValueImplementation(FieldValue value)
            : base(value)
        {
        }


        private string m_displayValue;
    }
}
