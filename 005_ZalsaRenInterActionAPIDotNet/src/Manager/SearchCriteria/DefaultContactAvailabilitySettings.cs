/*
 * Wraps one enumeration choice about default contact availability for a contact collection and
 * writes it to the transport request as a string through the base GetValueAsString helper. No
 * other field is sent.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class DefaultContactAvailabilitySettings : SearchCriteria<DefaultContactAvailabilitySettingsData>
    {
        public DefaultContactAvailabilityForContactCollection DefaultContactAvailabilityIndicator { get; set; }

        protected override void PopulateTransportQueryFields(DefaultContactAvailabilitySettingsData transportQueryFields)
        {
            transportQueryFields.DefaultContactAvailabilityIndicator = GetValueAsString(DefaultContactAvailabilityIndicator);
        }
    }
}
