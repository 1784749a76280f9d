/*
 * Converts an integer field constraint between transport and domain form by copying default,
 * maximum and minimum one to one. Unlike the decimal constraint, it carries no precision.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;

    internal class AdditionalFieldIntegerConstraintBuilder : Builder, IBuilder<AdditionalFieldIntegerConstraintData, IntegerConstraint>
    {
        /// <summary>
        /// Values are copied as received, with no check that the default lies between the minimum
        /// and maximum.
        /// </summary>
        public IntegerConstraint BuildDomainObject(AdditionalFieldIntegerConstraintData additionalFieldIntegerConstraintData)
        {
            return new IntegerConstraint
            {
                DefaultValue = additionalFieldIntegerConstraintData.DefaultValue,
                MaximumValue = additionalFieldIntegerConstraintData.MaximumValue,
                MinimumValue = additionalFieldIntegerConstraintData.MinimumValue
            };
        }

        /// <summary>
        /// Mirrors BuildDomainObject over the same three properties.
        /// </summary>
        public AdditionalFieldIntegerConstraintData BuildTransportObject(IntegerConstraint additionalFieldIntegerConstraint)
        {
            return new AdditionalFieldIntegerConstraintData
            {
                DefaultValue = additionalFieldIntegerConstraint.DefaultValue,
                MaximumValue = additionalFieldIntegerConstraint.MaximumValue,
                MinimumValue = additionalFieldIntegerConstraint.MinimumValue
            };
        }
    }
}
