// Stands in for the core's ContactCollectionTranslator (ZalsaRen.InterAction.API.Core.Translators): a contact
// collection row as the 008 ContactCollectionData the service returns.
using ZalsaRen.InterAction.API.Data.DataSets;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public class ContactCollectionTranslator
    {
        public ContactCollectionData TranlateToData(ContactCollectionDataSet.ContactCollectionRow row)
        {
            return new ContactCollectionData { Id = row.Id.ToString(), UserId = row.UserId.ToString() };
        }
    }
}
