/*
 * Converts a date field constraint between transport strings and the domain's
 * DefaultDateProperties. Inbound, the optional date strings are parsed with DateTime.Parse, and
 * the default value type string is parsed case-insensitively into DateDefaultType. Outbound, dates
 * are written with GlobalDate.FormatString and the enum by its member name.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
    using Interface.Foundation.Common;
    using System;

    internal class AdditionalFieldDateConstraintBuilder : Builder, IBuilder<AdditionalFieldDateConstraintData, DateConstraint>
    {
        public DateConstraint BuildDomainObject(AdditionalFieldDateConstraintData additionalFieldDateConstraintData)
        {
            DateConstraint dateConstraint = new DateConstraint();
            // A new DefaultDateProperties is created before any property is set, so the domain
            // constraint carries one even when every date is absent.
            dateConstraint.DefaultDateProperties = new DefaultDateProperties();

            // A null string leaves DefaultDate unset. DateTime.Parse reads the string using the
            // current culture and throws FormatException if it cannot parse it.
            if (additionalFieldDateConstraintData.DefaultDate != null)
            {
                dateConstraint.DefaultDateProperties.DefaultDate = DateTime.Parse(additionalFieldDateConstraintData.DefaultDate);
            }

            dateConstraint.DefaultDateProperties.DefaultRelativeDays = additionalFieldDateConstraintData.DefaultRelativeDays;

            if (additionalFieldDateConstraintData.DefaultValue != null)
            {
                dateConstraint.DefaultDateProperties.DefaultValue= DateTime.Parse(additionalFieldDateConstraintData.DefaultValue);
            }
            // The parse ignores case. A null DefaultValueType throws ArgumentNullException, and a
            // name matching no DateDefaultType member throws ArgumentException.
            dateConstraint.DefaultDateProperties.DefaultValueType = (DateDefaultType)Enum.Parse(typeof(DateDefaultType), additionalFieldDateConstraintData.DefaultValueType, true);

            return dateConstraint;
        }

        /// <summary>
        /// DefaultDateProperties must be non-null on the incoming constraint; BuildDomainObject
        /// always sets it.
        /// </summary>
        public AdditionalFieldDateConstraintData BuildTransportObject(DateConstraint additionalFieldDateConstraint)
        {
            var additionalFieldDateConstraintData = new AdditionalFieldDateConstraintData();
            // Nullable dates are formatted only when they have a value. Otherwise the transport
            // string stays null, which BuildDomainObject maps back to unset.
            if (additionalFieldDateConstraint.DefaultDateProperties.DefaultDate != null)
            {
                additionalFieldDateConstraintData.DefaultDate = additionalFieldDateConstraint.DefaultDateProperties.DefaultDate.Value.ToString(GlobalDate.FormatString);
            }

            additionalFieldDateConstraintData.DefaultRelativeDays = additionalFieldDateConstraint.DefaultDateProperties.DefaultRelativeDays;

            if (additionalFieldDateConstraint.DefaultDateProperties.DefaultValue != null)
            {
                additionalFieldDateConstraintData.DefaultValue = additionalFieldDateConstraint.DefaultDateProperties.DefaultValue.Value.ToString(GlobalDate.FormatString);
            }

            // ToString gives the member name, which the case-insensitive parse in
            // BuildDomainObject accepts back.
            additionalFieldDateConstraintData.DefaultValueType = additionalFieldDateConstraint.DefaultDateProperties.DefaultValueType.ToString();

            return additionalFieldDateConstraintData;
        }
    }
}
