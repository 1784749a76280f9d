/*
 * Converts a user field constraint between transport and domain form. The two allowed-set
 * properties travel as enum names and are parsed case-insensitively on the way in. The optional
 * default user id travels as a string and becomes a DomainId.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using Interface.Foundation.Common;

    internal class AdditionalFieldUserConstraintBuilder : Builder, IBuilder<AdditionalFieldUserConstraintData, UserConstraint>
    {
        public UserConstraint BuildDomainObject(AdditionalFieldUserConstraintData additionalFieldUserConstraintData)
        {
            var userConstraint = new UserConstraint();
            // Enum.Parse throws ArgumentNullException on a null string and ArgumentException on a
            // name matching no member. Both allowed-set strings are therefore required.
            userConstraint.ActiveStatesAllowed = (ActiveStatesAllowed)System.Enum.Parse(typeof(ActiveStatesAllowed), additionalFieldUserConstraintData.ActiveStatesAllowed, true);

            // A null default leaves DefaultValue unset rather than being parsed.
            if (additionalFieldUserConstraintData.DefaultValue != null)
                userConstraint.DefaultValue = DomainId.Parse(additionalFieldUserConstraintData.DefaultValue);

            userConstraint.ProfessionalTypesAllowed = (ProfessionalTypesAllowed)System.Enum.Parse(typeof(ProfessionalTypesAllowed), additionalFieldUserConstraintData.ProfessionalTypesAllowed, true);
            return userConstraint;
        }

        public AdditionalFieldUserConstraintData BuildTransportObject(UserConstraint additionalFieldUserConstraint)
        {
            var transportData = new AdditionalFieldUserConstraintData();
            // ToString writes the enum's name form, which the parse in BuildDomainObject reads
            // back.
            transportData.ActiveStatesAllowed = additionalFieldUserConstraint.ActiveStatesAllowed.ToString();

            if (additionalFieldUserConstraint.DefaultValue != null)
                transportData.DefaultValue = additionalFieldUserConstraint.DefaultValue.ToString();

            transportData.ProfessionalTypesAllowed = additionalFieldUserConstraint.ProfessionalTypesAllowed.ToString();
            return transportData;
        }
    }
}
