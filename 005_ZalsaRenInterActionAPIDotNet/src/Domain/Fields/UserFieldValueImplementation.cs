/*
 * Stores a user field value as a User object in FieldValue.UserValue. SetValue takes a User as
 * given, or builds a User holding only an Id from a DomainId or its text, and GetValueAsString
 * returns that Id. For additional-field definitions, DisplayValue takes the names from the user's
 * Contact when present and otherwise from the user itself, then formats them through
 * AdditionalFieldDisplayValueCalculator. The constructor requires a UserConstraint on the
 * definition.
 */
using System;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Implementation to allow for a user Field value.
    /// </summary>
    internal class UserFieldValueImplementation
        : FieldValueImplementation, IFieldValueImplementation
    {

        /// <summary>
        /// <see cref="IFieldValueImplementation.SetValue"/> for description here.
        /// In addition to the interface requirements, if value is a <see cref="User"/>, then the value
        /// of <see cref="FieldValue.UserValue"/> will be set to that instance.
        /// </summary>
        public void SetValue(object value)
        {

            try
            {
                if (value is User)
                {

                    // The instance is kept by reference, so later changes to it show through
                    // UserValue.
                    FieldValue.UserValue = (User)value;
                }
                else if (value is string)
                {

                    // An empty string leaves UserValue unchanged.
                    if (!string.IsNullOrEmpty((string)value))
                    {
                        // DomainId.Parse turns the text into an Id, and a FormatException from bad
                        // text becomes the cast error in the catch below. Only the Id is set on
                        // the new User, with no names or Contact.
                        FieldValue.UserValue = new User { Id = Interface.Foundation.Common.DomainId.Parse((string)value) };
                    }
                }
                else if (value is Interface.Foundation.Common.DomainId)
                {

                    // Same as the string case but without a parsing step.
                    FieldValue.UserValue = new User { Id = (Interface.Foundation.Common.DomainId)value };
                }
                else if (value == null)
                {

                    FieldValue.UserValue = null;
                }
                else
                {

                    // Any other type, such as a Contact, is rejected with the cast error.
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
            // A User without an Id reads back as string.Empty, the same as no user.
            if ((FieldValue.UserValue != null) && (FieldValue.UserValue.Id != null))
            {

                return (FieldValue.UserValue.Id.ToString());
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
                if (FieldValue.Definition is AdditionalFields.AdditionalFieldDefinition)
                {
                    if (FieldValue.UserValue != null)
                    {
                        var calculator = new AdditionalFieldDisplayValueCalculator();

                        // Contact names take precedence over the User's own and include the middle
                        // name; a Contact with first, middle and last names is passed to the
                        // calculator in the order first, last, middle.
                        if (FieldValue.UserValue.Contact != null)
                        {
                            var userItemValue = new AdditionalFieldDisplayValueCalculator.UserItemValue(FieldValue.UserValue.Contact.FirstName, FieldValue.UserValue.Contact.LastName, FieldValue.UserValue.Contact.MiddleName);

                            return (calculator.GetUserDisplayValue(userItemValue));

                        }
                        else
                        {

                            // Without a Contact only the User's first and last names are used, and
                            // the middle name is passed as empty.
                            var userItemValue = new AdditionalFieldDisplayValueCalculator.UserItemValue(FieldValue.UserValue.FirstName, FieldValue.UserValue.LastName, string.Empty);

                            return (calculator.GetUserDisplayValue(userItemValue));
                        }
                    }
                }

                // Reached for other definition kinds or when no user is set, and returns whatever
                // the setter last stored.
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

                // A user is sent only if it carries an Id, the same Id that GetValueAsString
                // reports.
                if ((FieldValue.UserValue != null) && (FieldValue.UserValue.Id != null) && (FieldValue.PendingAction != UpdateActionIndicator.Delete))
                {

                    return (true);
                }

                if ((FieldValue.Id != null) && (FieldValue.PendingAction == UpdateActionIndicator.Delete))
                {

                    return (true);
                }

                // A never-saved value marked for delete is sent only for project fields with
                // Created set.
                if (FieldValue.Id == null && FieldValue.Definition is Projects.ProjectFieldDefinition
                    && FieldValue.Created != null && FieldValue.PendingAction == UpdateActionIndicator.Delete)
                {
                    return (true);
                }

                return (false);
            }
        }


        /// <summary>
        /// <see cref="IUserFieldValueImplementation.RawFieldValue"/>
        /// </summary>
        public User RawFieldValue
        {
            get
            {

                return (m_value);
            }
            set
            {
                m_value = value;

                // Null marks the field for deletion; a non-null User leaves the pending action to
                // the base class helper.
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
        /// User.
        /// </summary>
        private User m_value;


        internal UserFieldValueImplementation(FieldValue value)
            : base(value)
        {

            // Fails with the invalid-definition error when the definition has no user constraint.
            if (value.Definition.UserConstraint == null)
            {
                throw (new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue));
            }
        }


        private string m_displayValue;
    }
}
