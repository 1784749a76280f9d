/*
 * Converts additional field definitions between the transport form and the domain form, in both
 * directions. BuildDomainObject and BuildTransportObject copy the shared fields, parse or format
 * the ids, the data type and the audit info, and pass the single constraint to a builder for that
 * constraint type. Subclasses pick the concrete object types through the two abstract factory
 * methods. They can also extend either build step by overriding it and casting the base result.
 * Each constraint builder comes from the connection's builder factory when a connection exists;
 * otherwise a new one is created.
 */
using System;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using Interface.Foundation.Common;
using System.Collections.Generic;


namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Builder class for AdditionalFieldDefinition when the type can be defaulted
    /// </summary>
    internal abstract class AdditionalFieldDefinitionBuilder : Builder, IAdditionalFieldDefinitionBuilder
    {
        #region abstract methods

        /// <summary>
        /// Called first by BuildDomainObject. Subclass overrides later cast the returned object to
        /// their own domain type, so its runtime type must match that subclass.
        /// </summary>
        protected abstract AdditionalFieldDefinition CreateAdditionalFieldDefinitionObject();
        /// <summary>
        /// Called first by BuildTransportObject. Subclass overrides cast the base result to their
        /// own data type, so the object returned here must be of that type.
        /// </summary>
        protected abstract AdditionalFieldDefinitionData CreateAdditionalFieldDefinitionDataObject();

        #endregion

        #region IBuilders<AdditionalFieldDefinition,AdditionalFieldDefinitionData> Members

        /// <summary>
        /// Reads the transport object field by field, so it must not be null, and its DataType must
        /// be a string that names a DataType member.
        /// </summary>
        public virtual AdditionalFieldDefinition BuildDomainObject(AdditionalFieldDefinitionData additionalFieldDefinitionData)
        {
            AdditionalFieldDefinition additionalFieldDefinition = CreateAdditionalFieldDefinitionObject();

            // A null Id skips parsing, which leaves the Id as the new domain object was created
            // with it.
            if (additionalFieldDefinitionData.Id != null)
            {
                additionalFieldDefinition.Id = DomainId.Parse(additionalFieldDefinitionData.Id);
            }
            additionalFieldDefinition.Name = additionalFieldDefinitionData.Name;
            additionalFieldDefinition.Description = additionalFieldDefinitionData.Description;
            // Enum.Parse is called with ignoreCase true, so any casing of a member name matches; a
            // null or unrecognised name makes it throw.
            additionalFieldDefinition.DataType = (DataType)Enum.Parse(typeof(DataType), additionalFieldDefinitionData.DataType, true);
            // Nullable flags become false when the transport leaves them null. IsMultiValueUnique
            // and IsSystem are copied as they are, with no defaulting.
            additionalFieldDefinition.IsActive = additionalFieldDefinitionData.IsActive.GetValueOrDefault();
            additionalFieldDefinition.IsMultiValue = additionalFieldDefinitionData.IsMultiValue.GetValueOrDefault();
            additionalFieldDefinition.IsMultiValueUnique = additionalFieldDefinitionData.IsMultiValueUnique;
            additionalFieldDefinition.UsesSecondaryField = additionalFieldDefinitionData.UsesSecondaryField.GetValueOrDefault();
            additionalFieldDefinition.SecondaryFieldName = additionalFieldDefinitionData.SecondaryFieldName;
            // Audit info is built only when a timestamp is present. The id passed along with it
            // may still be null. BuildModificationInfo is inherited, not defined here.
            if (additionalFieldDefinitionData.CreateDateTime != null)
            {
                additionalFieldDefinition.Created = BuildModificationInfo(additionalFieldDefinitionData.CreateId, additionalFieldDefinitionData.CreateDateTime);
            }
            if (additionalFieldDefinitionData.LastEditDateTime != null)
            {
                additionalFieldDefinition.LastModified = BuildModificationInfo(additionalFieldDefinitionData.LastEditId, additionalFieldDefinitionData.LastEditDateTime);
            }
            if (additionalFieldDefinitionData.DictionariedFieldId != null)
            {
                additionalFieldDefinition.DictionariedFieldId = DomainId.Parse(additionalFieldDefinitionData.DictionariedFieldId);
            }
            // Only the first non-null constraint is used, in the order Boolean, Date, Integer,
            // Decimal, String, User, List. For example, if the transport carries both a
            // DateConstraint and a ListConstraint, only the date one is built. When none is set,
            // Constraint is not assigned.
            if (additionalFieldDefinitionData.BooleanConstraint != null)
            {
                additionalFieldDefinition.Constraint = CreateAdditionalFieldBooleanConstraintBuilder().BuildDomainObject(additionalFieldDefinitionData.BooleanConstraint);
            }
            else if (additionalFieldDefinitionData.DateConstraint != null)
            {
                additionalFieldDefinition.Constraint = CreateAdditionalFieldDateConstraintBuilder().BuildDomainObject(additionalFieldDefinitionData.DateConstraint);
            }
            else if (additionalFieldDefinitionData.IntegerConstraint != null)
            {
                additionalFieldDefinition.Constraint = CreateAdditionalFieldIntegerConstraintBuilder().BuildDomainObject(additionalFieldDefinitionData.IntegerConstraint);
            }
            else if (additionalFieldDefinitionData.DecimalConstraint != null)
            {
                additionalFieldDefinition.Constraint = CreateAdditionalFieldDecimalConstraintBuilder().BuildDomainObject(additionalFieldDefinitionData.DecimalConstraint);
            }
            else if (additionalFieldDefinitionData.StringConstraint != null)
            {
                additionalFieldDefinition.Constraint = CreateAdditionalFieldStringConstraintBuilder().BuildDomainObject(additionalFieldDefinitionData.StringConstraint);
            }
            else if (additionalFieldDefinitionData.UserConstraint != null)
            {
                additionalFieldDefinition.Constraint = CreateAdditionalFieldUserConstraintBuilder().BuildDomainObject(additionalFieldDefinitionData.UserConstraint);
            }
            else if (additionalFieldDefinitionData.ListConstraint != null)
            {
                additionalFieldDefinition.Constraint = CreateAdditionalFieldListConstraintBuilder().BuildDomainObject(additionalFieldDefinitionData.ListConstraint);
            }
            additionalFieldDefinition.IsSystem = additionalFieldDefinitionData.IsSystem;

            return additionalFieldDefinition;
        }

        /// <summary>
        /// Writes the editable fields back. Id, Created, LastModified and DictionariedFieldId are
        /// not set on the transport object by this method.
        /// </summary>
        public virtual AdditionalFieldDefinitionData BuildTransportObject(AdditionalFieldDefinition additionalFieldDefinition)
        {
            AdditionalFieldDefinitionData additionalFieldDefinitionData = CreateAdditionalFieldDefinitionDataObject();

            additionalFieldDefinitionData.Name = additionalFieldDefinition.Name;
            additionalFieldDefinitionData.Description = additionalFieldDefinition.Description;
            // DataType is sent as the enum member's name, the same form that BuildDomainObject
            // parses back.
            additionalFieldDefinitionData.DataType = additionalFieldDefinition.DataType.ToString();
            additionalFieldDefinitionData.IsActive = additionalFieldDefinition.IsActive;
            additionalFieldDefinitionData.IsMultiValue = additionalFieldDefinition.IsMultiValue;
            additionalFieldDefinitionData.IsMultiValueUnique = additionalFieldDefinition.IsMultiValueUnique;
            additionalFieldDefinitionData.UsesSecondaryField = additionalFieldDefinition.UsesSecondaryField;
            additionalFieldDefinitionData.SecondaryFieldName = additionalFieldDefinition.SecondaryFieldName;
            // The runtime type of Constraint decides which single transport constraint property is
            // filled. A null constraint, or one of none of these seven types, leaves all of them
            // unset.
            if (additionalFieldDefinition.Constraint != null && additionalFieldDefinition.Constraint is BooleanConstraint)
            {
                additionalFieldDefinitionData.BooleanConstraint = CreateAdditionalFieldBooleanConstraintBuilder().BuildTransportObject((BooleanConstraint)additionalFieldDefinition.Constraint);
            }
            else if (additionalFieldDefinition.Constraint != null && additionalFieldDefinition.Constraint is DateConstraint)
            {
                additionalFieldDefinitionData.DateConstraint = CreateAdditionalFieldDateConstraintBuilder().BuildTransportObject((DateConstraint)additionalFieldDefinition.Constraint);
            }
            else if (additionalFieldDefinition.Constraint != null && additionalFieldDefinition.Constraint is IntegerConstraint)
            {
                additionalFieldDefinitionData.IntegerConstraint = CreateAdditionalFieldIntegerConstraintBuilder().BuildTransportObject((IntegerConstraint)additionalFieldDefinition.Constraint);
            }
            else if (additionalFieldDefinition.Constraint != null && additionalFieldDefinition.Constraint is DecimalConstraint)
            {
                additionalFieldDefinitionData.DecimalConstraint = CreateAdditionalFieldDecimalConstraintBuilder().BuildTransportObject((DecimalConstraint)additionalFieldDefinition.Constraint);
            }
            else if (additionalFieldDefinition.Constraint != null && additionalFieldDefinition.Constraint is StringConstraint)
            {
                additionalFieldDefinitionData.StringConstraint = CreateAdditionalFieldStringConstraintBuilder().BuildTransportObject((StringConstraint)additionalFieldDefinition.Constraint);
            }
            else if (additionalFieldDefinition.Constraint != null && additionalFieldDefinition.Constraint is UserConstraint)
            {
                additionalFieldDefinitionData.UserConstraint = CreateAdditionalFieldUserConstraintBuilder().BuildTransportObject((UserConstraint)additionalFieldDefinition.Constraint);
            }
            else if (additionalFieldDefinition.Constraint != null && additionalFieldDefinition.Constraint is ListConstraint)
            {
                additionalFieldDefinitionData.ListConstraint = CreateAdditionalFieldListConstraintBuilder().BuildTransportObject((ListConstraint)additionalFieldDefinition.Constraint);
            }
            additionalFieldDefinitionData.IsSystem = additionalFieldDefinition.IsSystem;
                
            return additionalFieldDefinitionData;
        }

        #endregion

        #region Create Constraint Methods

        /// <summary>
        /// Create an additionalfieldbooleanconstraint builder to build BooleanConstraint
        /// </summary>
        /// <returns>boolean constraint</returns>
        private AdditionalFieldBooleanConstraintBuilder CreateAdditionalFieldBooleanConstraintBuilder()
        {
            // The inherited Connection decides where the builder comes from. With a connection,
            // its BuilderFactory supplies the builder, so whatever builder is configured there is
            // the one used.
            if (Connection != null)
            {
                return Connection.BuilderFactory.GetAdditionalFieldBooleanConstraintBuilder();
            }
            // Without a connection, a fresh builder is created on every call.
            return new AdditionalFieldBooleanConstraintBuilder();
        }
        /// <summary>
        /// Create an additionalfielddateconstraint builder to build DateConstraint
        /// </summary>
        /// <returns>date constraint</returns>
        private AdditionalFieldDateConstraintBuilder CreateAdditionalFieldDateConstraintBuilder()
        {
            // Same connection-first rule as the boolean builder, applied to date constraints.
            if (Connection != null)
            {
                return Connection.BuilderFactory.GetAdditionalFieldDefinitionDateConstraintBuilder();
            }
            return new AdditionalFieldDateConstraintBuilder();
        }
        /// <summary>
        /// Create an additionalfieldintegerconstraint builder to build IntegerConstraint
        /// </summary>
        /// <returns>integer constraint</returns>
        private AdditionalFieldIntegerConstraintBuilder CreateAdditionalFieldIntegerConstraintBuilder()
        {
            if (Connection != null)
            {
                return Connection.BuilderFactory.GetAdditionalFieldDefinitionIntegerConstraintBuilder();
            }
            return new AdditionalFieldIntegerConstraintBuilder();
        }
        /// <summary>
        /// Create an additionalfielddecimalconstraint builder to build DecimalConstraint
        /// </summary>
        /// <returns>decimal constraint</returns>
        private AdditionalFieldDecimalConstraintBuilder CreateAdditionalFieldDecimalConstraintBuilder()
        {
            if (Connection != null)
            {
                return Connection.BuilderFactory.GetAdditionalFieldDefinitionDecimalConstraintBuilder();
            }
            return new AdditionalFieldDecimalConstraintBuilder();
        }
        /// <summary>
        /// Create an additionalfieldstringconstraint builder to build StringConstraint
        /// </summary>
        /// <returns>string constraint</returns>
        private AdditionalFieldStringConstraintBuilder CreateAdditionalFieldStringConstraintBuilder()
        {
            if (Connection != null)
            {
                return Connection.BuilderFactory.GetAdditionalFieldDefinitionStringConstraintBuilder();
            }
            return new AdditionalFieldStringConstraintBuilder();
        }
        /// <summary>
        /// Create an additionalfielduserconstraint builder to build UserConstraint
        /// </summary>
        /// <returns>user constraint</returns>
        private AdditionalFieldUserConstraintBuilder CreateAdditionalFieldUserConstraintBuilder()
        {
            // Same rule for user constraints; nothing is cached between calls.
            if (Connection != null)
            {
                return Connection.BuilderFactory.GetAdditionalFieldDefinitionUserConstraintBuilder();
            }
            return new AdditionalFieldUserConstraintBuilder();
        }
        /// <summary>
        /// Create an additionalfieldlistconstraint builder to build ListConstraint
        /// </summary>
        /// <returns>list constraint</returns>
        private AdditionalFieldListConstraintBuilder CreateAdditionalFieldListConstraintBuilder()
        {
            // Same rule for list constraints. This class keeps no builder field, so every
            // constraint mapped triggers a new factory request or a new instance.
            if (Connection != null)
            {
                return Connection.BuilderFactory.GetAdditionalFieldDefinitionListConstraintBuilder();
            }
            return new AdditionalFieldListConstraintBuilder();
        }

        #endregion
    }
}
