/*
 * Converts a decimal field constraint between transport and domain form. It copies default,
 * maximum, minimum and precision straight across in both directions.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;

    internal class AdditionalFieldDecimalConstraintBuilder : Builder, IBuilder<AdditionalFieldDecimalConstraintData, DecimalConstraint>
    {
        /// <summary>
        /// There is no check that MinimumValue is at most MaximumValue, or that DefaultValue lies
        /// between them. Values pass through exactly as received.
        /// </summary>
        public DecimalConstraint BuildDomainObject(AdditionalFieldDecimalConstraintData additionalFieldDecimalConstraintData)
        {
            return new DecimalConstraint
            {
                DefaultValue = additionalFieldDecimalConstraintData.DefaultValue,
                MaximumValue = additionalFieldDecimalConstraintData.MaximumValue,
                MinimumValue = additionalFieldDecimalConstraintData.MinimumValue,
                Precision = additionalFieldDecimalConstraintData.Precision
            };
        }

        /// <summary>
        /// Mirrors BuildDomainObject, copying the same four properties back.
        /// </summary>
        public AdditionalFieldDecimalConstraintData BuildTransportObject(DecimalConstraint additionalFieldDecimalConstraint)
        {
            return new AdditionalFieldDecimalConstraintData
            {
                DefaultValue = additionalFieldDecimalConstraint.DefaultValue,
                MaximumValue = additionalFieldDecimalConstraint.MaximumValue,
                MinimumValue = additionalFieldDecimalConstraint.MinimumValue,
                Precision = additionalFieldDecimalConstraint.Precision
            };
        }
    }
}
