/*
 * Converts a string field constraint between transport and domain form, copying the default value,
 * the multiline flag and the maximum length one to one.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;

    internal class AdditionalFieldStringConstraintBuilder : Builder, IBuilder<AdditionalFieldStringConstraintData, StringConstraint>
    {
        /// <summary>
        /// There is no check that DefaultValue fits within MaximumLength; whatever arrives is kept.
        /// </summary>
        public StringConstraint BuildDomainObject(AdditionalFieldStringConstraintData additionalFieldStringConstraintData)
        {
            return new StringConstraint
            {
                DefaultValue = additionalFieldStringConstraintData.DefaultValue,
                IsMultiline = additionalFieldStringConstraintData.IsMultiline,
                MaximumLength = additionalFieldStringConstraintData.MaximumLength
            };
        }

        /// <summary>
        /// Mirrors BuildDomainObject over the same three properties.
        /// </summary>
        public AdditionalFieldStringConstraintData BuildTransportObject(StringConstraint additionalFieldStringConstraint)
        {
            return new AdditionalFieldStringConstraintData
            {
                DefaultValue = additionalFieldStringConstraint.DefaultValue,
                IsMultiline = additionalFieldStringConstraint.IsMultiline,
                MaximumLength = additionalFieldStringConstraint.MaximumLength
            };
        }
    }
}
