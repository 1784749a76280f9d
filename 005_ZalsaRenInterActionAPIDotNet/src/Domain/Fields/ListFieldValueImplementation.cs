/*
 * Stores a list field value as one ListConstraintItem in FieldValue.ListValue, chosen from the
 * items of the definition's ListItems constraint. SetValue resolves a string, a DomainId or an
 * item into that choice. GetValueAsString returns the chosen item's Id, and DisplayValue returns
 * its name formatted by AdditionalFieldDisplayValueCalculator. IsTransportableValue only counts a
 * chosen item that has an Id. The constructor requires the ListItems constraint, which SetValue
 * relies on when looking items up.
 */
using System;
using System.Collections.Generic;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

using DomainId = Interface.Foundation.Common.DomainId;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Implementation to allow for a list Field value.
    /// </summary>
    internal class ListFieldValueImplementation
        : FieldValueImplementation, IFieldValueImplementation
    {

        /// <summary>
        /// <see cref="IFieldValueImplementation.SetValue"/>
        /// </summary>
        public void SetValue(object value)
        {

            try
            {
                if (value is String)
                {
                    string valueString = (string)value;

                    // An empty string leaves ListValue unchanged.
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        // A string that parses as a DomainId is matched against item Ids. Any
                        // other string is matched by exact, case-sensitive Name, so "open" does
                        // not find an item named "Open".
                        if (DomainId.TryParse(valueString, out DomainId id))
                        {
                            // Values must be a List<ListConstraintItem> for this cast. Find
                            // returns null when no item matches, so an unknown Id or name clears
                            // the selection instead of failing.
                            FieldValue.ListValue = ((List<ListConstraintItem>)FieldValue.Definition.ListItems.Values).Find(x => x.Id.Equals(id));
                        }
                        else
                        {
                            FieldValue.ListValue = ((List<ListConstraintItem>)FieldValue.Definition.ListItems.Values).Find(x => x.Name.Equals(valueString));
                        }
                    }
                }
                else if (value is DomainId)
                {
                    DomainId idOfListItem = (DomainId)value;

                    FieldValue.ListValue = ((List<ListConstraintItem>)FieldValue.Definition.ListItems.Values).Find(x => x.Id.Equals(idOfListItem));
                }
                else if (value is ListConstraintItem)
                {

                    // The item is taken as given, with no check that it belongs to this
                    // definition's list.
                    FieldValue.ListValue = (ListConstraintItem)value;
                }
                else if (value == null)
                {

                    FieldValue.ListValue = null;
                }
                else
                {

                    // Other types, such as an int index, are rejected with the cast error.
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
            // An item without an Id reads back as string.Empty, the same as no item at all.
            if ((FieldValue.ListValue != null) && (FieldValue.ListValue.Id != null))
            {

                return (FieldValue.ListValue.Id.ToString());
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
                // Additional-field definitions with a chosen item show the item's name through the
                // calculator; otherwise the text last set through the setter is returned.
                if (FieldValue.Definition is AdditionalFields.AdditionalFieldDefinition)
                {
                    if (FieldValue.ListValue != null)
                    {
                        var calculator = new AdditionalFieldDisplayValueCalculator();

                        return (calculator.GetListItemDisplayValue(FieldValue.ListValue.Name));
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

                // A chosen item is sent only if it carries an Id; an item without one counts as no
                // value unless one of the delete cases below applies.
                if ((FieldValue.ListValue != null) && (FieldValue.ListValue.Id != null) && (FieldValue.PendingAction != UpdateActionIndicator.Delete))
                {

                    return (true);
                }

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
        /// <see cref="IListFieldValueImplementation.RawFieldValue"/>
        /// </summary>
        public ListConstraintItem RawFieldValue
        {
            get
            {

                return (m_value);
            }
            set
            {
                m_value = value;

                // Null marks the field for deletion; a non-null item leaves the pending action to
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
        /// Raw value.
        /// </summary>
        private ListConstraintItem m_value;


        internal ListFieldValueImplementation(FieldValue value)
            : base(value)
        {

            // Without a ListItems constraint SetValue would have no items to search, so
            // construction fails with the invalid-definition error.
            if (value.Definition.ListItems == null)
            {
                throw (new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue));
            }
        }


        private string m_displayValue;
    }
}
