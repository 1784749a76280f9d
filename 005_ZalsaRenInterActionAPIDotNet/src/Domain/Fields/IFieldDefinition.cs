using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// The Interface for Field Definition
    /// </summary>
    public interface IFieldDefinition
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets boolean value constraints.
        /// </summary>
        BooleanConstraint BooleanValues { get; set; }

        /// <summary>
        /// Gets or sets date value constraints.
        /// </summary>
        DateConstraint DateConstraint { get; set; }

        /// <summary>
        /// Gets or sets decimal value constraints.
        /// </summary>
        DecimalConstraint DecimalConstraint { get; set; }

        /// <summary>
        /// Gets or sets integer value constraints.
        /// </summary>
        IntegerConstraint IntegerConstraint { get; set; }

        /// <summary>
        /// Gets or sets list value constraints.
        /// </summary>
        ListConstraint ListItems { get; set; }

        /// <summary>
        /// Gets or sets string value constraints.
        /// </summary>
        StringConstraint StringConstraint { get; set; }

        /// <summary>
        /// Gets or sets users value constraints.
        /// </summary>
        UserConstraint UserConstraint { get; set; }

        /// <summary>
        /// Gets or sets the data type of the field.
        /// </summary>
        DataType DataType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the field allows multiple values.
        /// </summary>
        bool IsMultiValue { get; set; }
        #endregion Public Properties

    }
}
