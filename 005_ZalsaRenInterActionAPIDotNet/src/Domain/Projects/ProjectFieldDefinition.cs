/*
 * Describes one kind of project field: its names, data type, multi-value and secondary-field
 * settings, display order and security group, plus at most one value constraint. Seven typed
 * constraint properties all read and write the single Constraint slot, and each accepts a non-null
 * value only when DataType matches its kind. CreateByModuleId picks an empty subclass from a
 * module id, and ProjectFieldDataAdapter uses it when asked for a field it does not yet hold. The
 * DomainObject base keeps creation and modification info.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Represents the definition of a type of field that is available in a ProjectType.
    /// </summary>
    /// <example>
    /// 	<p>e.g. Federal ID Number, Contact Reference.</p>
    /// </example>
    public class ProjectFieldDefinition : DomainObject, IFieldDefinition
    {
        /// <summary>
        /// Name of Project field definition.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Plural name of Project field definition.
        /// </summary>
        public string PluralName { get; set; }

        /// <summary>
        /// Every constraint setter below checks this, so assign it before assigning a constraint;
        /// changing it later leaves the stored constraint in place.
        /// </summary>
        public DataType DataType { get; set; }

        public bool IsMultiValue { get; set; }

        /// <summary>
        /// Nullable, so unlike IsMultiValue it can be left unset as well as true or false.
        /// </summary>
        public bool? IsMultiValueUnique { get; set; }

        public bool UsesSecondaryField { get; set; }

        public string SecondaryFieldName { get; set; }

        public short DisplayOrder { get; set; }

        public int SecurityGroup { get; set; }


        // 
        // ---- CONSTRAINTS 
        //

        internal FieldConstraint Constraint { get;set;	}

        /// <summary>
        /// A typed view of Constraint: the as cast returns null when the stored constraint is of
        /// another type, so at most one of these seven properties is non-null at a time.
        /// </summary>
        public BooleanConstraint BooleanValues
        {
            get
            {
                return Constraint as BooleanConstraint;
            }
            set
            {
                // Assigning a non-null BooleanConstraint while DataType is not Boolean throws
                // InvalidOperationException; null is always accepted and clears whatever
                // constraint was stored.
                if (value != null && DataType != DataType.Boolean)
                    throw new InvalidOperationException();

                Constraint = value;
            }
        }

        /// <summary>
        /// Same pattern for dates: with DataType String, setting a DateConstraint throws, while
        /// setting it to null also wipes a stored StringConstraint.
        /// </summary>
        public DateConstraint DateConstraint
        {
            get
            {
                return Constraint as DateConstraint;
            }
            set
            {
                if (value != null && DataType != DataType.DateTime)
                    throw new InvalidOperationException();

                Constraint = value;
            }
        }

        public DecimalConstraint DecimalConstraint
        {
            get
            {
                return Constraint as DecimalConstraint;
            }
            set
            {
                if (value != null && DataType != DataType.Decimal)
                    throw new InvalidOperationException();

                Constraint = value;
            }
        }

        public IntegerConstraint IntegerConstraint
        {
            get
            {
                return Constraint as IntegerConstraint;
            }
            set
            {
                if (value != null && DataType != DataType.Integer)
                    throw new InvalidOperationException();

                Constraint = value;
            }
        }

        /// <summary>
        /// List fields keep their allowed items as a ListConstraint in the same shared slot.
        /// </summary>
        public ListConstraint ListItems
        {
            get
            {
                return Constraint as ListConstraint;
            }
            set
            {
                if (value != null && DataType != DataType.List)
                    throw new InvalidOperationException();

                Constraint = value;
            }
        }

        public StringConstraint StringConstraint
        {
            get
            {
                return Constraint as StringConstraint;
            }
            set
            {
                if (value != null && DataType != DataType.String)
                    throw new InvalidOperationException();

                Constraint = value;
            }
        }


        /// <summary>
        /// Setting any one of the seven properties replaces a constraint set through another, since
        /// they all write Constraint.
        /// </summary>
        public UserConstraint UserConstraint
        {
            get
            {
                return Constraint as UserConstraint;
            }
            set
            {
                if (value != null && DataType != DataType.User)
                    throw new InvalidOperationException();

                Constraint = value;
            }
        }

        /// <summary>
        /// Returns a string representation of the definition.
        /// </summary>
        /// <returns>Meaningful text - e.g. "5; Federal ID Number", etc.</returns>
        public override string ToString()
        {
            // The formatted text needs both an Id and a non-empty Name; a definition with only an
            // Id falls back to base.ToString.
            if (Id != null && !string.IsNullOrEmpty(Name))
                return string.Format("{0}; {1}", Id, Name);

            return base.ToString();
        }

        /// <summary>
        /// Generates the proper strongly-typed def for a given module
        /// </summary>
        internal static ProjectFieldDefinition CreateByModuleId(DomainId moduleId)
        {
            // Module ids are tested in this order and the first match decides the subclass; the
            // Matters module id, for example, yields a MatterFieldDefinition.
            if (moduleId == InterActionConstants.ProjectModuleId.Engagements)
                return new EngagementFieldDefinition();

            if (moduleId == InterActionConstants.ProjectModuleId.Matters)
                return new MatterFieldDefinition();

            if (moduleId == InterActionConstants.ProjectModuleId.Opportunities)
                return new OpportunityFieldDefinition();

            if (moduleId == InterActionConstants.ProjectModuleId.StrategicAccountManagement)
                return new AccountPlanFieldDefinition();                

            // Any id matching none of the four modules gets the module-ignorant type instead of an
            // exception.
            return new ModuleIgnorantProjectFieldDefinition();
        }

        /// <summary>
        /// Gets a value indicating when and by whom the FieldDefinition was created.
        /// </summary>
        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            // The internal setter means only code in this assembly can record creation info; reads
            // go through the DomainObject base.
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        /// Gets a value indicating when and by whom the FieldDefinition was last edited.
        /// </summary>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }
    }
    
    /// <summary>
    /// This and the four classes below add no members; only their runtime type records which branch
    /// of CreateByModuleId produced them.
    /// </summary>
    internal class MatterFieldDefinition : ProjectFieldDefinition
    {
        public MatterFieldDefinition() : base()
        {
        }
    }

    internal class OpportunityFieldDefinition : ProjectFieldDefinition
    {
        public OpportunityFieldDefinition()
            : base()
        {
        }
    }
    internal class AccountPlanFieldDefinition : ProjectFieldDefinition
    {
        public AccountPlanFieldDefinition()
            : base()
        {
        }
    }
    
    internal class EngagementFieldDefinition : ProjectFieldDefinition
    {
        public EngagementFieldDefinition()
            : base()
        {
        }
    }
    
    internal class ModuleIgnorantProjectFieldDefinition : ProjectFieldDefinition
    {
        public ModuleIgnorantProjectFieldDefinition()
            : base()
        {
        }
    }
}
