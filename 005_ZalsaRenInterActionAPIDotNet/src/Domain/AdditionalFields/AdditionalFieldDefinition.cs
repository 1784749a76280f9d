using System;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields
{
    /// <summary>
    /// The base class that defines parameters common to all additional field types.
    /// </summary>
    public abstract class AdditionalFieldDefinition : DomainObject, IBasicObject, IFieldDefinition, IModificationInfo
    {
        private bool m_isSystem;
        private string m_name;
        private string m_description;
        private DataType m_dataType;
        private bool m_isActive;
        private bool m_isMultiValue;
        private bool? m_isMultiValueUnique;
        private bool m_usesSecondaryField;
        private string m_secondaryFieldName;
        private FieldConstraint m_constraint;
        
        /// <summary>
        /// Gets or sets the constraint on BooleanValues field.
        /// </summary>
        /// <value>The Boolean Values Constraint.</value>
        public BooleanConstraint BooleanValues
        {
            // Each typed constraint property reads the one shared Constraint; its getter returns
            // null when the stored constraint is of another type.
            get 
            {
                return this.Constraint as BooleanConstraint; 
            }
            set 
            {
                // A non-null constraint must match DataType, so DataType has to be set before the
                // constraint; null is always accepted and clears it.
                if (value != null && this.DataType != DataType.Boolean)
                {
                    throw new InvalidOperationException();
                }
                this.Constraint = value;
            }
        }

        /// <summary>
        /// Gets or sets the constraint on Date and Time field.
        /// </summary>
        /// <value>The Date Constraint.</value>
        public DateConstraint DateConstraint
        {
            get
            {
                return this.Constraint as DateConstraint;
            }
            set
            {
                if (value != null && this.DataType != DataType.DateAndTime)
                {
                    throw new InvalidOperationException();
                }
                this.Constraint = value;
            }
        }

        /// <summary>
        /// Gets or sets the constraint on Decimal field.
        /// </summary>
        /// <value>The Decimal Constraint.</value>
        public DecimalConstraint DecimalConstraint
        {
            get
            {
                return this.Constraint as DecimalConstraint;
            }
            set
            {
                if (value != null && this.DataType != DataType.Decimal)
                {
                    throw new InvalidOperationException();
                }
                this.Constraint = value;
            }
        }

        /// <summary>
        /// Gets or sets the constraint on Integer field.
        /// </summary>
        /// <value>The Integer Constraint.</value>
        public IntegerConstraint IntegerConstraint
        {
            get
            {
                return this.Constraint as IntegerConstraint;
            }
            set
            {
                if (value != null && this.DataType != DataType.Integer)
                {
                    throw new InvalidOperationException();
                }
                this.Constraint = value;
            }
        }

        /// <summary>
        /// Gets or sets the constraint on ListItems field.
        /// </summary>
        /// <value>The list dictionary Constraint.</value>
        public ListConstraint ListItems
        {
            get
            {
                return this.Constraint as ListConstraint;
            }
            set
            {
                if (value != null && this.DataType != DataType.ListItem)
                {
                    throw new InvalidOperationException();
                }
                this.Constraint = value;
            }
        }

        /// <summary>
        /// Gets or sets the constraint on a String field.
        /// </summary>
        /// <value>The string Constraint.</value>
        public StringConstraint StringConstraint 
        {
            get
            {
                return this.Constraint as StringConstraint;
            }
            set
            {
                if (value != null && this.DataType != DataType.String)
                {
                    throw new InvalidOperationException();
                }
                this.Constraint = value;
            }
        }

        /// <summary>
        /// Gets or sets the constraint on a User field.
        /// </summary>
        /// <value>The User Constraint.</value>
        public UserConstraint UserConstraint 
        {
            get
            {
                return this.Constraint as UserConstraint;
            }
            set
            {
                if (value != null && this.DataType != DataType.UserRelationship)
                {
                    throw new InvalidOperationException();
                }
                this.Constraint = value;
            }
        }

        /// <summary>
        /// Returns information about the additional field.
        /// </summary>
        /// <returns>
        /// 	<see cref="String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        public override string ToString()
        {

            // Both an id and a non-empty name are needed for the "id; name" form; for example an
            // id of 42 and the name Region give "42; Region".
            if (this.Id != null && !String.IsNullOrEmpty(this.Name))
            {
                return String.Format("{0}; {1}", this.Id, this.Name);
            } 
            else 
            {
                return base.ToString();
            }
        }

        /// <summary>
        /// Gets additional information about when an additional field was first created as well
        /// as what user created the field.
        /// </summary>
        /// <value></value>
        public ModificationInfo Created
        {
            // Reading may trigger a lazy load of the definition.
            get
            {
                return GetCreatedInfo();
            }
            internal set
            {
                SetCreatedInfo(value);
            }
        }

        /// <summary>
        /// LastModified is information about the last updating of this additional field.
        /// </summary>
        /// <value></value>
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
        /// Gets or sets the name of the field. The Name must be unique.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                // Going through SetValue raises change notification and sets the pending action,
                // unlike the auto-property DictionariedFieldId.
                this.SetValue("Name", ref this.m_name, value);
            }
        }

        /// <summary>
        /// Gets or sets the description for the additional field.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return this.m_description;
            }
            set
            {
                this.SetValue("Description", ref this.m_description, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the data for the field.
        /// </summary>
        /// <value>The type of the data.</value>
        public DataType DataType
        {
            get
            {
                return this.m_dataType;
            }
            set
            {
                this.SetValue("DataType", ref this.m_dataType, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsActive
        {
            get
            {
                return this.m_isActive;
            }
            set
            {
                this.SetValue("IsActive", ref this.m_isActive, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is multi value.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is multi value; otherwise, <c>false</c>.
        /// </value>
        public bool IsMultiValue
        {
            get
            {
                return this.m_isMultiValue;
            }
            set
            {
                this.SetValue("IsMultiValue", ref this.m_isMultiValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the is multi value unique.
        /// </summary>
        /// <value>The is multi value unique.</value>
        public bool? IsMultiValueUnique
        {
            get
            {
                return this.m_isMultiValueUnique;
            }
            set
            {
                this.SetValue("IsMultiValueUnique", ref this.m_isMultiValueUnique, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [uses secondary field].
        /// </summary>
        /// <value><c>true</c> if [uses secondary field]; otherwise, <c>false</c>.</value>
        public bool UsesSecondaryField 
        {
            get 
            { 
                return this.m_usesSecondaryField; 
            }
            set
            {
                this.SetValue("UsesSecondaryField", ref this.m_usesSecondaryField, value); 
            }
        }

        /// <summary>
        /// Gets or sets the name of the secondary field.
        /// </summary>
        /// <value>The name of the secondary field.</value>
        public string SecondaryFieldName 
        {
            get
            {
                return this.m_secondaryFieldName;
            }
            set
            {
                this.SetValue("SecondaryFieldName", ref this.m_secondaryFieldName, value);
            }
        }

        /// <summary>
        /// Get or sets the DictionariedFieldId.
        /// </summary>
        public DomainId DictionariedFieldId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the constraint on the additional field.
        /// </summary>
        /// <value>The constraint.</value>
        internal FieldConstraint Constraint
        {
            get
            {
                return this.m_constraint;
            }
            set
            {
                this.SetValue("Constraint", ref this.m_constraint, value);
            }
        }

        /// <summary>
        /// Get whether additional field is a system field.
        /// </summary>
        public bool IsSystem
        {
            get
            {
                return this.m_isSystem;
            }
            internal set
            {
                SetValue("IsSystem", ref this.m_isSystem, value);
            }
        }
    }
}
