/*
 * Holds one value of a field and routes every read and write to a per-type implementation object
 * that the constructor picks from the definition's DataType. A write, whether through
 * SetValue(object) or a typed property such as DecimalValue, ends in the implementation's
 * RawFieldValue setter, which records the change on this FieldValue's PendingAction: Deleting for
 * null (or empty for strings), otherwise Saving unless the value is already Linking.
 * IsUpdateNeeded combines the implementation's own state, the related data and that pending
 * action. IsTransportableValue then decides, per implementation, whether the value or its deletion
 * is sent at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Encapsulates the value semantics for additional fields and additional field instances
    /// </summary>
    public class FieldValue
        : DomainObject, IModificationInfo
    {
        /// <summary>
        /// Backing store for SecondaryValue; it is only written through the base SetValue overload
        /// with the property name, like the constraint classes' fields.
        /// </summary>
        private string m_secondaryValue;
        /// <summary>
        /// Stays null until RelatedData is first read; IsUpdateNeeded and ResetPendingAction read
        /// it through the property, so calling either creates it.
        /// </summary>
        private RelatedFieldValueInformation m_relatedData;

        /// <summary>
        /// Constructor. Instantiates a field value with the specified field definition.
        /// </summary>
        /// <param name="definition">field defintion to associate with this FieldValue</param>
        public FieldValue(IFieldDefinition definition)
        {
            // Definition has to be assigned before the switch, because the implementation
            // constructors read value.Definition (for example StringConstraint) and would
            // otherwise see null.
            this.Definition = definition;

            // With no definition there is no DataType to choose by, so the generic implementation
            // is used; its value is reached only through the internal GenericValue, and every
            // public typed getter returns null for it.
            if (this.Definition != null)
            {
                // Each DataType maps to one implementation class. The string, boolean, date and
                // decimal constructors throw DotNetAPIException when the definition lacks the
                // matching constraint, so a definition whose DataType is Decimal but whose
                // DecimalConstraint is null fails here rather than on a later write.
                switch (this.Definition.DataType)
                {
                    case Common.Enumeration.Data.DataType.DateTime:
                        this.FieldValueImplementation = new DateFieldValueImplementation(this);
                        break;

                    case Common.Enumeration.Data.DataType.Decimal:
                        this.FieldValueImplementation = new DecimalFieldValueImplementation(this);
                        break;

                    case Common.Enumeration.Data.DataType.Integer:
                        this.FieldValueImplementation = new IntegerFieldValueImplementation(this);
                        break;

                    case Common.Enumeration.Data.DataType.List:
                        this.FieldValueImplementation = new ListFieldValueImplementation(this);
                        break;

                    case Common.Enumeration.Data.DataType.String:
                        this.FieldValueImplementation = new StringFieldValueImplementation(this);
                        break;

                    case Common.Enumeration.Data.DataType.Boolean:
                        this.FieldValueImplementation = new BooleanFieldValueImplementation(this);
                        break;

                    case Common.Enumeration.Data.DataType.User:
                        this.FieldValueImplementation = new UserFieldValueImplementation(this);
                        break;

                    // UnitOf values are held by the Uom implementation and exposed through
                    // UnitOfMeasureValue.
                    case Common.Enumeration.Data.DataType.UnitOf:
                        this.FieldValueImplementation = new UomFieldValueImplementation(this);
                        break;
                }
            }
            else
            {
                this.FieldValueImplementation = new GenericFieldValueImplementation(this);
            }
        }

        /// <summary>
        /// Determines whether update is needed.
        /// </summary>
        /// <returns>bool value indicates whether update is needed</returns>
        public override bool IsUpdateNeeded()
        {
            // Checks run cheapest-first in this order and return on the first hit: the
            // implementation's own update state, then the related data, then the pending action
            // recorded on this object.
            if (this.FieldValueImplementation.IsUpdateNeeded())
            {
                return true;
            }

            if (this.RelatedData.IsUpdateNeeded())
            {
                return true;
            }

            // Only these three actions count as pending work; a value created through a field's
            // SingleValue starts as Linking, so it reports an update even before any value is
            // assigned.
            if (PendingAction == UpdateActionIndicator.Linking ||
                PendingAction == UpdateActionIndicator.Saving ||
                PendingAction == UpdateActionIndicator.Deleting)
            {
                return true;
            }

            return false;
        }

        internal override void ResetPendingAction()
        {
            // The base reset runs before the related data is reset, so both this object and its
            // RelatedData are cleared together.
            base.ResetPendingAction();

            this.RelatedData.ResetPendingAction();
        }

        /// <summary>
        /// Returns true or false representing editability.  Default value is null.
        /// </summary>
        public bool? IsEditable { get; internal set; }

        /// <summary>
        /// Returns the data type of the field, found in the field definition, as type DataType.
        /// Returns null if the DataType value is not present in field definition.
        /// </summary>
        public DataType? DataType
        {
            // Null here means the value was built without a definition and uses the generic
            // implementation.
            get
            {
                if (this.Definition != null)
                {
                    return this.Definition.DataType;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns raw string value from field value.
        /// Value is NULL if field value object is not a string type.
        /// </summary>
        public String StringValue
        {
            get
            {
                // The test is on the implementation's runtime type, not on DataType, so it agrees
                // with whatever the constructor chose.
                if (this.FieldValueImplementation is StringFieldValueImplementation)
                {
                    return ((StringFieldValueImplementation)FieldValueImplementation).RawFieldValue;
                }
                // Null is returned both for a non-string field and for a string field with no
                // value, so a null result alone does not say which case applies.
                return null;
            }
            // Unlike the getter, the setter throws on a type mismatch instead of ignoring the
            // value. On a string field the assignment lands in RawFieldValue, which also sets
            // PendingAction; for example assigning an empty string marks the value Deleting.
            set
            {
                if (this.FieldValueImplementation is StringFieldValueImplementation)
                {
                    ((StringFieldValueImplementation)this.FieldValueImplementation).RawFieldValue = value;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
                }
            }
        }

        /// <summary>
        /// Returns raw string value from field value.
        /// Value is NULL if field value object is not a boolean type.
        /// </summary>
        public Nullable<Boolean> BooleanValue
        {
            get
            {
                if (this.FieldValueImplementation is BooleanFieldValueImplementation)
                {
                    return ((BooleanFieldValueImplementation)FieldValueImplementation).RawFieldValue;
                }
                return null;
            }
            set
            {
                // Assigning null to a boolean field marks it Deleting; true or false marks it
                // Saving unless it is already Linking.
                if (this.FieldValueImplementation is BooleanFieldValueImplementation)
                {
                    ((BooleanFieldValueImplementation)this.FieldValueImplementation).RawFieldValue = value;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
                }
            }
        }

        /// <summary>
        /// Returns raw string value for field value.
        /// Value is NULL if field value object is not a DateTime type.
        /// </summary>
        public Nullable<DateTime> DateValue
        {
            // Date reads and writes go straight to the date implementation's RawFieldValue;
            // SetValue(object) is the path that parses strings.
            get
            {
                if (this.FieldValueImplementation is DateFieldValueImplementation)
                {
                    return ((DateFieldValueImplementation)FieldValueImplementation).RawFieldValue;
                }
                return null;
            }
            set
            {
                // A null date marks the value Deleting, any date marks it Saving or keeps Linking.
                if (this.FieldValueImplementation is DateFieldValueImplementation)
                {
                    ((DateFieldValueImplementation)this.FieldValueImplementation).RawFieldValue = value;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
                }
            }
        }

        /// <summary>
        /// Returns raw string value from field value.
        /// Value is NULL if field value object is not a decimal type.
        /// </summary>
        public Nullable<Double> DecimalValue
        {
            // The decimal getter returns the stored double unchanged; formatting happens only in
            // GetValueAsString and DisplayValue.
            get
            {
                if (this.FieldValueImplementation is DecimalFieldValueImplementation)
                {
                    return ((DecimalFieldValueImplementation)FieldValueImplementation).RawFieldValue;
                }
                return null;
            }
            set
            {
                // Writes must already be a double; SetValue(object) is the route that accepts
                // strings.
                if (this.FieldValueImplementation is DecimalFieldValueImplementation)
                {
                    ((DecimalFieldValueImplementation)this.FieldValueImplementation).RawFieldValue = value;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
                }
            }
        }

        /// <summary>
        /// Returns a User.
        /// Value is NULL if field value object is not a User type.
        /// </summary>
        public User UserValue
        {
            get
            {
                // Same pattern as the other typed accessors: null for any other implementation,
                // exception on a mismatched write.
                if (this.FieldValueImplementation is UserFieldValueImplementation)
                {
                    return ((UserFieldValueImplementation)FieldValueImplementation).RawFieldValue;
                }
                return null;
            }
            set
            {
                if (this.FieldValueImplementation is UserFieldValueImplementation)
                {
                    ((UserFieldValueImplementation)this.FieldValueImplementation).RawFieldValue = value;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
                }
            }
        }

        /// <summary>
        /// Returns raw string.
        /// Value is NULL if field value object is not an Integer type.
        /// </summary>
        public Nullable<Int32> IntegerValue
        {
            get
            {
                // Integer values are held by a separate implementation from decimals, so
                // IntegerValue is null on a Decimal field even when DecimalValue holds a whole
                // number.
                if (this.FieldValueImplementation is IntegerFieldValueImplementation)
                {
                    return ((IntegerFieldValueImplementation)FieldValueImplementation).RawFieldValue;
                }
                return null;
            }
            set
            {
                if (this.FieldValueImplementation is IntegerFieldValueImplementation)
                {
                    ((IntegerFieldValueImplementation)this.FieldValueImplementation).RawFieldValue = value;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
                }
            }
        }

        /// <summary>
        /// Returns a ListConstraintItem.
        /// Value is NULL if field value object is not a List type.
        /// </summary>
        public ListConstraintItem ListValue
        {
            get
            {
                // The list value is a ListConstraintItem object rather than a raw string;
                // SecondaryValue holds the list's secondary text separately.
                if (this.FieldValueImplementation is ListFieldValueImplementation)
                {
                    return ((ListFieldValueImplementation)FieldValueImplementation).RawFieldValue;
                }
                return null;
            }
            set
            {
                if (this.FieldValueImplementation is ListFieldValueImplementation)
                {
                    ((ListFieldValueImplementation)this.FieldValueImplementation).RawFieldValue = value;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
                }
            }
        }

        /// <summary>
        /// Returns raw string.
        /// Value is NULL if field value object is not a Uom type.
        /// </summary>
        public Nullable<Double> UnitOfMeasureValue
        {
            get
            {
                // Unit-of-measure values are doubles, like decimals, but are read only through
                // this property and not through DecimalValue.
                if (this.FieldValueImplementation is UomFieldValueImplementation)
                {
                    return ((UomFieldValueImplementation)FieldValueImplementation).RawFieldValue;
                }
                return null;
            }
            set
            {
                if (this.FieldValueImplementation is UomFieldValueImplementation)
                {
                    ((UomFieldValueImplementation)this.FieldValueImplementation).RawFieldValue = value;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
                }
            }
        }

        /// <summary>
        /// Internal counterpart of the typed properties for values created without a definition.
        /// </summary>
        internal string GenericValue
        {
            get
            {
                if (this.FieldValueImplementation is GenericFieldValueImplementation)
                {
                    return ((GenericFieldValueImplementation)FieldValueImplementation).RawFieldValue;
                }
                return null;
            }
            set
            {
                if (this.FieldValueImplementation is GenericFieldValueImplementation)
                {
                    ((GenericFieldValueImplementation)this.FieldValueImplementation).RawFieldValue = value;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
                }
            }
        }

        /// <summary>
        /// Assigned once by the constructor; SetValue, GetValueAsString, DisplayValue,
        /// IsTransportableValue and every typed property delegate to it.
        /// </summary>
        internal IFieldValueImplementation FieldValueImplementation { get; set; }
        /// <summary>
        /// Read by the implementation constructors to check constraints, and by DisplayValue and
        /// IsTransportableValue to test the definition's kind.
        /// </summary>
        internal IFieldDefinition Definition { get; set; }

        /// <summary>
        /// Sets value of the field value specified in the object variable.
        /// </summary>
        /// <param name="value">object containing the value to be stored</param>
        public void SetValue(object value)
        {
            // Conversion rules belong to the implementation. On a Decimal field, SetValue("5")
            // stores 5.0, while SetValue(5) with a boxed Int32 throws the cast error because only
            // Double and String are accepted.
            this.FieldValueImplementation.SetValue(value);
        }

        /// <summary>
        /// Gets value as string.
        /// </summary>
        /// <returns>returns string representation for the internal field value object.</returns>
        public String GetValueAsString()
        {
            // For the implementations in this file an unset value comes back as an empty string,
            // never null.
            return this.FieldValueImplementation.GetValueAsString();
        }

        /// <summary>
        /// Returns display value of the field value as a string.
        /// For example, a current authority field for a task object contains an integer value relating to current authority.
        /// It would return the “Current Authority” string value.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                // For additional field definitions that hold a value, the implementation computes
                // the text; otherwise it returns whatever was last assigned through the internal
                // setter.
                return this.FieldValueImplementation.DisplayValue;
            }
            internal set
            {
                this.FieldValueImplementation.DisplayValue = value;
            }
        }

        internal bool IsTransportableValue
        {
            get
            {
                // Field.HasTransportableValues asks this of every value in its list to decide
                // whether the field has anything to send.
                return this.FieldValueImplementation.IsTransportableValue;
            }
        }

        /// <summary>
        /// Returns ModificationInfo object containing Created information for this FieldValue object.
        /// This property is only retrievable by GetObjectById().
        /// </summary>
        public ModificationInfo Created
        {
            get
            {
                // Stored by the base class; the project-field rule in IsTransportableValue checks
                // this for null to decide whether an unidentified value being deleted is still
                // sent.
                return GetCreatedInfo();
            }
            internal set
            {
                SetCreatedInfo(value);
            }
        }

        /// <summary>
        /// Returns ModificationInfo object containing LastModified information for this FieldValue object.
        /// This property is only retrievable by GetObjectById().
        /// </summary>
        public ModificationInfo LastModified
        {
            get
            {
                return GetLastModifiedInfo();
            }
            internal set
            {
                SetLastModifiedInfo(value);
            }
        }

        /// <summary>
        /// Returns flag indicating whether field value is external system managed.
        /// </summary>
        public bool IsExternalSystemManaged
        {
            // Set only inside the assembly; callers can read but not change it.
            get;
            internal set;
        }

        /// <summary>
        /// Returns external system ID associated with the field value object.
        /// If field value object is external system managed, property will return the primary external key.
        /// </summary>
        public Int32 ExternalSystemId
        {
            // Primary external key when the value is external system managed.
            get;
            internal set;
        }

        /// <summary>
        /// Returns external multi value system ID associated with the field value object.
        /// If field value object is external system managed, property will return the secondary external key.
        /// </summary>
        public Int32 ExternalMultiValueSystemId
        {
            // Secondary external key, paired with ExternalSystemId.
            get;
            internal set;
        }
        
        /// <summary>
        /// Unlike the neighbouring external properties, this one has a public setter.
        /// </summary>
        public int ExternalSystemSourceId{ get; set; }

        /// <summary>
        /// Secondary field value associated with a list type field.
        /// </summary>
        public string SecondaryValue
        {
            get
            {
                return m_secondaryValue;
            }
            set
            {
                // Goes through the base SetValue with the property name, the same path the
                // constraint classes use, rather than through the typed implementation.
                SetValue("SecondaryValue", ref m_secondaryValue, value);
            }
        }

        /// <summary>
        /// Gets the RelatedData information for this FieldValue
        /// </summary>
        public RelatedFieldValueInformation RelatedData
        {
            get
            {
                // Lazy creation means this getter never returns null, so callers such as
                // IsUpdateNeeded need no null check.
                if (this.m_relatedData == null)
                {
                    this.m_relatedData = new RelatedFieldValueInformation();
                }
                return this.m_relatedData;
            }
        }
    }

    /// <summary>
    /// Shared base for the typed implementations; it keeps a back reference to the owning
    /// FieldValue so that raw value setters record pending actions on the owner rather than on
    /// themselves.
    /// </summary>
    internal class FieldValueImplementation
       : UpdateableObject
    {
        internal FieldValueImplementation(FieldValue value)
        {
            this.FieldValue = value;
        }

        /// <summary>
        /// Sets pending action of the field value to saving.  Does not change pending action of the field value
        /// if the pending action is already set to linking.
        /// </summary>
        protected void SetFieldValueImplementationPendingAction()
        {
            // A value still waiting to be linked must keep Linking even after it gets data;
            // otherwise setting a value on a new field through SingleValue would turn the link
            // into a plain save of something that does not yet exist.
            if (this.FieldValue.PendingAction == UpdateActionIndicator.Linking)
            {
                return;
            }

            // Any other state, including Deleting from an earlier null assignment, is replaced by
            // Saving once a real value arrives.
            this.FieldValue.PendingAction = UpdateActionIndicator.Saving;
        }

        protected FieldValue FieldValue { get; set; }
    }

    /// <summary>
    /// Holds string values; it is chosen only for DataType.String definitions.
    /// </summary>
    internal class StringFieldValueImplementation
        : FieldValueImplementation, IFieldValueImplementation
    {
        private string m_displayValue;
        private String m_value;

        internal StringFieldValueImplementation(FieldValue value)
            : base(value)
        {
            // A string field needs a StringConstraint on its definition; without one the
            // FieldValue cannot be constructed.
            if (value.Definition.StringConstraint == null)
            {
                throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
            }
        }

        #region IFieldValueImplementation Members

        /// <summary>
        /// Null and strings pass through as they are; any other object is stored as its ToString
        /// text, so 42 becomes "42". Every branch writes through FieldValue.StringValue, so the
        /// pending-action rules in RawFieldValue apply.
        /// </summary>
        public void SetValue(object value)
        {
            try
            {
                if (value == null)
                {
                    this.FieldValue.StringValue = null;
                }
                else if (value is string)
                {
                    this.FieldValue.StringValue = (String)value;
                }
                else
                {
                    this.FieldValue.StringValue = value.ToString();
                }
            }
            catch (FormatException)
            {
                // A FormatException raised during conversion is reported as the API's cast error
                // rather than escaping as is.
                throw new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError);
            }
        }

        public String GetValueAsString()
        {
            // Null and empty both come back as an empty string.
            if (!String.IsNullOrEmpty(this.FieldValue.StringValue))
            {
                return this.FieldValue.StringValue;
            }
            else
            {
                return String.Empty;
            }
        }

        public string DisplayValue
        {
            get
            {
                // A new calculator is made on every read; the stored m_displayValue is used only
                // for non-additional definitions or when the string is null.
                if (this.FieldValue.Definition is AdditionalFieldDefinition && this.FieldValue.StringValue != null)
                {
                    AdditionalFieldDisplayValueCalculator adfvCalc = new AdditionalFieldDisplayValueCalculator();
                    return adfvCalc.GetStringDisplayValue(this.FieldValue.StringValue);
                }
                else
                {
                    return this.m_displayValue;
                }
            }
            set
            {
                this.m_displayValue = value;
            }
        }

        public bool IsTransportableValue
        {
            get
            {
                // Rule one: a present value that is not being deleted is sent.
                if (this.FieldValue.StringValue != null &&
                    this.FieldValue.PendingAction != UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                // Rule two: a deletion is sent when the value already has an Id, meaning it exists
                // on the server. A new value with no Id that is set to "" becomes Deleting but
                // matches neither rule and is dropped.
                if (this.FieldValue.Id != null &&
                    this.FieldValue.PendingAction == UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                // Rule three: project field values being deleted are still sent without an Id, as
                // long as Created information is present.
                if (this.FieldValue.Id == null &&
                    this.FieldValue.Definition is Domain.Projects.ProjectFieldDefinition &&
                    this.FieldValue.Created != null &&
                    this.FieldValue.PendingAction == UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion

        /// <summary>
        /// Raw value of the string in this instance.
        /// </summary>
        public String RawFieldValue
        {
            get
            {
                return m_value;
            }
            set
            {
                // The value is stored first and the pending action is derived from it. Empty is
                // treated like null, so assigning "" marks Deleting even on a value that was
                // Linking.
                m_value = value;
                if (String.IsNullOrEmpty(value))
                {
                    FieldValue.PendingAction = UpdateActionIndicator.Deleting;
                }
                else
                {
                    SetFieldValueImplementationPendingAction();
                }
            }
        }
    }

    /// <summary>
    /// Holds boolean values; display text comes from the definition's BooleanValues labels.
    /// </summary>
    internal class BooleanFieldValueImplementation
        : FieldValueImplementation, IFieldValueImplementation
    {
        private string m_displayValue;
        private Nullable<Boolean> m_value;

        internal BooleanFieldValueImplementation(FieldValue value)
            : base(value)
        {
            // A boolean field needs BooleanValues on its definition, since DisplayValue reads its
            // TrueStringValue and FalseStringValue.
            if (value.Definition.BooleanValues == null)
            {
                throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
            }
        }

        #region IFieldValueImplementation Members

        public void SetValue(object value)
        {
            try
            {
                // Accepts a bool, a string or null; anything else, such as the integer 1, throws
                // the cast error directly.
                if (value is Boolean)
                {
                    this.FieldValue.BooleanValue = (Boolean)value;
                }
                else if (value is String)
                {
                    // An empty string is ignored, leaving the current value and pending action
                    // unchanged rather than clearing them.
                    if (!String.IsNullOrEmpty((String)value))
                    {
                        // Boolean.Parse accepts "true" or "False" in any case; text such as "yes"
                        // raises FormatException, which becomes the cast error below.
                        this.FieldValue.BooleanValue = Boolean.Parse((String)value);
                    }
                }
                else if (value == null)
                {
                    this.FieldValue.BooleanValue = null;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError);
                }
            }
            catch (FormatException)
            {
                throw new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError);
            }
        }

        public string GetValueAsString()
        {
            if (this.FieldValue.BooleanValue != null)
            {
                // Nullable bool ToString gives "True" or "False".
                return this.FieldValue.BooleanValue.ToString();
            }
            else
            {
                return String.Empty;
            }
        }

        public string DisplayValue
        {
            get
            {
                if (this.FieldValue.Definition is AdditionalFieldDefinition && this.FieldValue.BooleanValue != null)
                {
                    bool boolVal = (bool)this.FieldValue.BooleanValue;
                    // The definition's true and false labels are passed to the calculator, so a
                    // true value is shown with the TrueStringValue text instead of "True".
                    AdditionalFieldDisplayValueCalculator adfvCalc = new AdditionalFieldDisplayValueCalculator(this.FieldValue.Definition.BooleanValues.TrueStringValue, this.FieldValue.Definition.BooleanValues.FalseStringValue);
                    return adfvCalc.GetBooleanDisplayValue(boolVal);
                }
                else
                {
                    // Used for non-additional definitions or when no value is set.
                    return this.m_displayValue;
                }
            }
            set
            {
                this.m_displayValue = value;
            }
        }

        public bool IsTransportableValue
        {
            get
            {
                // Same three transport rules as the string implementation, tested against
                // BooleanValue.
                if (this.FieldValue.BooleanValue != null &&
                    this.FieldValue.PendingAction != UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                if (this.FieldValue.Id != null &&
                    this.FieldValue.PendingAction == UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                if (this.FieldValue.Id == null &&
                    this.FieldValue.Definition is Domain.Projects.ProjectFieldDefinition &&
                    this.FieldValue.Created != null &&
                    this.FieldValue.PendingAction == UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion

        /// <summary>
        /// Raw value of the boolean in this instance
        /// </summary>
        public Nullable<Boolean> RawFieldValue
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
                // Null clears the field and marks it Deleting; false is a real value and marks
                // Saving or keeps Linking.
                if (value == null)
                {
                    FieldValue.PendingAction = UpdateActionIndicator.Deleting;
                }
                else
                {
                    SetFieldValueImplementationPendingAction();
                }
            }
        }
    }

    /// <summary>
    /// Holds date values and requires a DateConstraint on the definition.
    /// </summary>
    internal class DateFieldValueImplementation
        : FieldValueImplementation, IFieldValueImplementation
    {
        private string m_displayValue;
        private Nullable<DateTime> m_value;

        internal DateFieldValueImplementation(FieldValue value)
            : base(value)
        {
            // Without a DateConstraint the FieldValue constructor fails for a DateTime definition.
            if (value.Definition.DateConstraint == null)
            {
                throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
            }
        }

        #region IFieldValueImplementation Members

        public void SetValue(object value)
        {
            try
            {
                // Strings are parsed with DateTime.Parse, which uses the current culture, so the
                // accepted text format depends on the thread's culture; empty strings are ignored
                // as in the boolean case.
                if (value is String)
                {
                    if (!String.IsNullOrEmpty((String)value))
                    {
                        this.FieldValue.DateValue = DateTime.Parse((String)value);
                    }
                }
                else if (value is DateTime)
                {
                    this.FieldValue.DateValue = (DateTime)value;
                }
                else if (value == null)
                {
                    this.FieldValue.DateValue = null;
                }
                else
                {
                    // Any other type, including a string that is already a DateTimeOffset, is
                    // rejected with the cast error.
                    throw new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError);
                }
            }
            catch (FormatException)
            {
                throw new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError);
            }
        }

        public string GetValueAsString()
        {
            if (this.FieldValue.DateValue != null)
            {
                // Formatted with GlobalDate.FormatString, not with the current culture used when
                // parsing strings in SetValue.
                return this.FieldValue.DateValue.Value.ToString(GlobalDate.FormatString);
            }
            else
            {
                return String.Empty;
            }
        }

        public string DisplayValue
        {
            get
            {
                if (this.FieldValue.Definition is AdditionalFieldDefinition && this.FieldValue.DateValue != null)
                {
                    AdditionalFieldDisplayValueCalculator adfvCalc = new AdditionalFieldDisplayValueCalculator();
                    // Only additional field definitions get a computed date display; others return
                    // the stored text.
                    return adfvCalc.GetDateTimeDisplayValue(this.FieldValue.DateValue.Value);
                }
                else
                {
                    return this.m_displayValue;
                }
            }
            set
            {
                m_displayValue = value;
            }
        }

        public bool IsTransportableValue
        {
            get
            {
                // Same transport rules as the other implementations, tested against DateValue.
                if (this.FieldValue.DateValue != null &&
                    this.FieldValue.PendingAction != UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                if (this.FieldValue.Id != null &&
                    this.FieldValue.PendingAction == UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                if (this.FieldValue.Id == null &&
                    this.FieldValue.Definition is Domain.Projects.ProjectFieldDefinition &&
                    this.FieldValue.Created != null &&
                    this.FieldValue.PendingAction == UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion

        /// <summary>
        /// Raw value of the date in this instance.
        /// </summary>
        public Nullable<DateTime> RawFieldValue
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
                // Null marks Deleting; any date marks Saving or keeps Linking.
                if (value == null)
                {
                    FieldValue.PendingAction = UpdateActionIndicator.Deleting;
                }
                else
                {
                    SetFieldValueImplementationPendingAction();
                }
            }
        }
    }

    /// <summary>
    /// Holds decimal values as doubles and requires a DecimalConstraint on the definition.
    /// </summary>
    internal class DecimalFieldValueImplementation
        : FieldValueImplementation, IFieldValueImplementation
    {
        private string m_displayValue;
        private Nullable<Double> m_value;

        internal DecimalFieldValueImplementation(FieldValue value)
            : base(value)
        {
            // A Decimal definition without a DecimalConstraint cannot get a FieldValue.
            if (value.Definition.DecimalConstraint == null)
            {
                throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldDefinitionForValue);
            }
        }

        #region IFieldValueImplementation Members

        public void SetValue(object value)
        {
            try
            {
                // Only a boxed Double is accepted directly; int, float or decimal objects fall
                // through to the cast error.
                if (value is Double)
                {
                    this.FieldValue.DecimalValue = (Double)value;
                }
                else if (value is String)
                {
                    String stringValue = (String)value;
                    if (!String.IsNullOrEmpty(stringValue))
                    {
                        // Parsing uses NumberStyles.Any with the invariant culture, so "1,234.5"
                        // becomes 1234.5 whatever the machine's culture is.
                        this.FieldValue.DecimalValue = Double.Parse(stringValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (value == null)
                {
                    this.FieldValue.DecimalValue = null;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError);
                }

            }
            catch (FormatException)
            {
                throw new DotNetAPIException(ErrorCode.DotNetSetAdditionalFieldValueFromObjectCastError);
            }
        }

        public string GetValueAsString()
        {
            if (this.FieldValue.DecimalValue != null)
            {
                // Also formatted with the invariant culture, so 1234.5 becomes "1234.5" and can be
                // parsed back by SetValue.
                return this.FieldValue.DecimalValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                return String.Empty;
            }
        }

        public string DisplayValue
        {
            get
            {
                // Only additional field definitions with a value get a computed display through
                // the calculator.
                if (this.FieldValue.Definition is AdditionalFieldDefinition && this.FieldValue.DecimalValue != null)
                {
                    AdditionalFieldDisplayValueCalculator adfvCalc = new AdditionalFieldDisplayValueCalculator();
                    return adfvCalc.GetDecimalDisplayValue((double)this.FieldValue.DecimalValue.Value);
                }
                else
                {
                    return this.m_displayValue;
                }
            }
            set
            {
                m_displayValue = value;
            }
        }

        public bool IsTransportableValue
        {
            get
            {
                // Same transport rules as the other implementations, tested against DecimalValue.
                if (this.FieldValue.DecimalValue != null &&
                    this.FieldValue.PendingAction != UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                if (this.FieldValue.Id != null &&
                    this.FieldValue.PendingAction == UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                if (this.FieldValue.Id == null &&
                    this.FieldValue.Definition is Domain.Projects.ProjectFieldDefinition &&
                    this.FieldValue.Created != null &&
                    this.FieldValue.PendingAction == UpdateActionIndicator.Deleting)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion

        /// <summary>
        /// Raw value of the decimal in this instance.
        /// </summary>
        public Nullable<Double> RawFieldValue
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
                // Null marks Deleting; zero is a real value and marks Saving or keeps Linking.
                if (value == null)
                {
                    FieldValue.PendingAction = UpdateActionIndicator.Deleting;
                }
                else
                {
                    SetFieldValueImplementationPendingAction();
                }
            }
        }
    }
}
