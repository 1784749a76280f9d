using System.Collections.Generic;
using System.Linq;

using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Base class for all field types
    /// </summary>
    public abstract class Field
        : LoadableObject
    {
        /// <summary>
        /// Gets the internal field definition for this instance
        /// </summary>
        internal abstract IFieldDefinition InternalFieldDefinition { get; }

        /// <summary>
        /// Guards SingleValue so two callers cannot each find the list empty and both add a first
        /// value.
        /// </summary>
        private object m_lockObject = new object();
        private DomainObjectList<FieldValue> m_Values = new DomainObjectList<FieldValue>();
        /// <summary>
        /// True if any value would be sent in a save; the loop does not stop early, but the result
        /// is the same.
        /// </summary>
        internal bool HasTransportableValues
        {
            get
            {
                bool retVal = false;
                // Reads the inner list directly, so the scan sees every value regardless of how
                // the public Values wrapper behaves.
                IList<FieldValue> fieldValues = this.m_Values.InternalList;
                foreach (FieldValue value in fieldValues)
                {
                    if (value.IsTransportableValue)
                    {
                        retVal = true;
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Gets the list of field values.
        /// </summary>
        public IList<FieldValue> Values
        {
            get
            {
                return this.m_Values;
            }
        }

        /// <summary>
        /// Gets the single value object for this field.  Only valid for non-multi value fields.
        /// Creates the value object if it hasn't been created previously.
        /// </summary>
        public FieldValue SingleValue
        {
            get
            {
                lock (m_lockObject)
                {

                    // A multi value field has no single value to hand back, so asking for one is
                    // an error rather than returning the first.
                    if (IsMultiValue)
                    {
                        throw new DotNetAPIException(Common.ErrorCode.DotNetCannotUseSingleValueForMultiValueFields);
                    }
                    // The first read on an empty single value field creates the value, so this
                    // getter changes the list and marks it for linking.
                    if (this.m_Values.InternalList.Count == 0)
                    {
                        // Add a new fieldValue and sets its action as Linking, since this should only occur when adding fields to
                        // an object when adding fields before saving the object
                        this.m_Values.InternalList.Add(new FieldValue(this.InternalFieldDefinition));
                        this.m_Values.InternalList[0].PendingAction = UpdateActionIndicator.Linking;
                    }
                    // After the branch above the list has at least one entry, so this returns the
                    // first value rather than null.
                    return this.Values.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Returns true if this is a multi value additional field
        /// </summary>
        public bool IsMultiValue
        {
            get
            {
                return this.InternalFieldDefinition.IsMultiValue;
            }
        }

        /// <summary>
        /// Checks to see if an update is needed for this Field.
        /// Also checks the FieldValues of this Field to see if they need to be updated.
        /// </summary>
        /// <returns>True if the Field or one of its FieldValues needs to be updated, false otherwise</returns>
        public override bool IsUpdateNeeded()
        {
            // The field's own pending change wins first; its values are checked only if the field
            // itself is clean.
            if (base.IsUpdateNeeded())
            {
                return true;
            }

            if (this.Values != null)
            {
                // Stops at the first value that needs an update; later values are not looked at.
                foreach (FieldValue value in this.m_Values.InternalList)
                {
                    if (value.IsUpdateNeeded())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        internal override void ResetPendingAction()
        {
            // Values are reset before the field itself, so no value is left holding a pending
            // action after the field reports clean.
            foreach (FieldValue value in this.m_Values.InternalList)
            {
                value.ResetPendingAction();
            }

            base.ResetPendingAction();
        }
    }
}
