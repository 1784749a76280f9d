/*
 * Converts a boolean field constraint between its transport form and its domain form by copying
 * the true string, the false string and the default value one to one in each direction.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using DomainObjects = ZalsaRen.InterAction.API.DotNet.Domain;

    internal class AdditionalFieldBooleanConstraintBuilder : Builder, IBuilder<AdditionalFieldBooleanConstraintData, BooleanConstraint>
    {
        /// <summary>
        /// Copies the three properties straight across with no parsing or checks. A null argument
        /// throws NullReferenceException as soon as its first property is read.
        /// </summary>
        public BooleanConstraint BuildDomainObject(AdditionalFieldBooleanConstraintData additionalFieldBooleanConstraintData)
        {
            return new BooleanConstraint
            {
                TrueStringValue = additionalFieldBooleanConstraintData.TrueStringValue,
                FalseStringValue = additionalFieldBooleanConstraintData.FalseStringValue,
                DefaultValue = additionalFieldBooleanConstraintData.DefaultValue
            };
        }

        /// <summary>
        /// Mirrors BuildDomainObject, filling a new transport object property by property from the
        /// domain constraint.
        /// </summary>
        public AdditionalFieldBooleanConstraintData BuildTransportObject(BooleanConstraint additionalFieldBooleanConstraint)
        {
            var transport = new AdditionalFieldBooleanConstraintData();
            transport.TrueStringValue = additionalFieldBooleanConstraint.TrueStringValue;
            transport.FalseStringValue = additionalFieldBooleanConstraint.FalseStringValue;
            transport.DefaultValue = additionalFieldBooleanConstraint.DefaultValue;

            return transport;
        }
    }
}
