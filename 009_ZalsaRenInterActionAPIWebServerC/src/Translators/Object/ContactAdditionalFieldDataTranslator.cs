using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Adds the contact and folder identifiers on top of the shared custom-field mapping.
    /// </summary>
    public class ContactAdditionalFieldDataTranslator : AdditionalFieldDataTranslator
    {
        /// <summary>
        /// Translate the model to a corresponding object in transport
        /// </summary>
        /// <param name="model">Source</param>
        /// <returns>Destination</returns>
        public ContactAdditionalFieldData TranslateToTransport(ContactAdditionalFieldModel model)
        {
            ContactAdditionalFieldData data = new ContactAdditionalFieldData();

            // The shared fields are filled first. The contact-specific fields below are set
            // afterwards and only touch their own properties.
            PopulateTransport(model, data);

            //// ContactId => ContactId
            if (model.ContactId != null)
            {
                data.ContactId = model.ContactId.ToString();
            }

            //// FolderId => FolderId
            if (model.FolderId != null)
            {
                data.FolderId = model.FolderId.ToString();
            }

            //// IsUserContactField => IsUserContactField
            data.IsUserContactField = model.IsUserContactField;

            return data;
        }

        /// <summary>
        /// Translate the transport data to a corresponding object in model
        /// </summary>
        /// <param name="data">Source</param>
        /// <returns>Destination</returns>
        public ContactAdditionalFieldModel TranslateToModel(ContactAdditionalFieldData data)
        {
            ContactAdditionalFieldModel model = new ContactAdditionalFieldModel();

            // Definition id and values are parsed by the base class before the contact-scoped ids
            // are read.
            PopulateModel(data, model);

            //// ContactId => ContactId
            if (!string.IsNullOrEmpty(data.ContactId))
            {
                // An empty ContactId or FolderId leaves the model value unset rather than parsing
                // an empty string.
                model.ContactId = DomainId.Parse(data.ContactId);
            }

            //// FolderId => FolderId
            if (!string.IsNullOrEmpty(data.FolderId))
            {
                model.FolderId = DomainId.Parse(data.FolderId);
            }

            //// IsUserContactField => IsUserContactField
            model.IsUserContactField = data.IsUserContactField;

            return model;
        }
    }
}
