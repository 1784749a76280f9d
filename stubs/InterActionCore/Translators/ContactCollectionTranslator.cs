// Stands in for the core's ContactCollectionTranslator (ZalsaRen.InterAction.API.Core.Translators): a contact
// collection row as the 008 ContactCollectionData the service returns, with the default contact availability
// ContactCollectionDirector keeps for it (the firm's, adding to the firm list, where it keeps none): new contacts of a
// collection kept in the user's list only are personal, otherwise business; no field has a visibility of its own.
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Data.DataSets;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public class ContactCollectionTranslator
    {
        public ContactCollectionData TranlateToData(ContactCollectionDataSet.ContactCollectionRow row)
        {
            ContactCollectionDirector.CollectionSettings settings;
            lock (ContactCollectionDirector.Settings)
            {
                ContactCollectionDirector.Settings.TryGetValue(row.Id, out settings);
            }
            return new ContactCollectionData
            {
                Id = row.Id.ToString(),
                UserId = row.UserId.ToString(),
                DefaultContactVisibilityIndicator = (settings?.DefaultContactAvailability == DefaultContactAvailabilityForContactCollection.KeepInUCLOnly
                    ? ContactVisibilityIndicator.Personal : ContactVisibilityIndicator.Business).ToString(),
                DefaultUserFieldVisibility = new List<UserContactFieldVisibilityData>()
            };
        }
    }
}
