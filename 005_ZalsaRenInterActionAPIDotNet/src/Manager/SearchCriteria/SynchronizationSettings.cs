/*
 * Two synchronization choices for a contact collection, each sent to the transport request as a
 * string unless it equals None.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class SynchronizationSettings : SearchCriteria<SynchronizationSettingsData>
    {
        public ContactCollectionSynchronizationSettings PIMSynchronizationSetting { get; set; }

        public ContactCollectionSynchronizationSettings UserToFirmContactSynchronizationSetting { get; set; }

        protected override void PopulateTransportQueryFields(SynchronizationSettingsData transportQueryFields)
        {
            // None means leave the field unset, so it keeps its prior value instead of receiving a
            // string. For example, PIMSynchronizationSetting None with
            // UserToFirmContactSynchronizationSetting set sends only the second.
            if (this.PIMSynchronizationSetting != ContactCollectionSynchronizationSettings.None)
            {
                transportQueryFields.PIMSynchronizationSetting = this.GetValueAsString(this.PIMSynchronizationSetting);
            }

            if (this.UserToFirmContactSynchronizationSetting != ContactCollectionSynchronizationSettings.None)
            {
                transportQueryFields.UserToFirmContactSynchronizationSetting =
                    this.GetValueAsString(this.UserToFirmContactSynchronizationSetting);
            }
        }
    }
}
