/*
 * Converts phone records between PhoneData and PhoneModel, following the same pattern as the
 * electronic-address translator and adding a phone number, an extension and an optional associated
 * address id. TranslateToModel parses each non-empty identifier string into a DomainId, copies
 * plain text fields, leaves UpdateAction at the model default when none is given, and assigns the
 * caller's user/firm scope. TranslateToTransport stringifies identifiers and audit values and adds
 * the shared and global flags that the inbound path does not read.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translates instances of <see cref="PhoneModel"/> to/from <see cref="PhoneData"/>.
    /// </summary>
    public class PhoneDataTranslator : AbstractDataTranslator,
        IModelToDataTranslator<PhoneModel, PhoneData>
    {
        /// <inheritdoc />
        public PhoneModel TranslateToModel(PhoneData phoneData, UserFirmScopeIndicator userFirm)
        {
            PhoneModel phoneModel;

            phoneModel = new PhoneModel();

            // A null or empty identifier string leaves the model property unassigned; only
            // non-empty text reaches DomainId.Parse.
            if (!string.IsNullOrEmpty(phoneData.Id))
            {
                phoneModel.Id = DomainId.Parse(phoneData.Id);
            }

            phoneModel.LocationType = phoneData.LocationType;

            if (!string.IsNullOrEmpty(phoneData.LocationTypeId))
            {
                phoneModel.LocationTypeId = DomainId.Parse(phoneData.LocationTypeId);
            }

            phoneModel.Type = phoneData.Type;

            if (!string.IsNullOrEmpty(phoneData.TypeId))
            {
                phoneModel.TypeId = DomainId.Parse(phoneData.TypeId);
            }

            phoneModel.Description = phoneData.Description;

            // The associated address id is only parsed; this method does no lookup of the
            // referenced address.
            if (!string.IsNullOrEmpty(phoneData.AssociatedAddressId))
            {
                phoneModel.AssociatedAddressId = DomainId.Parse(phoneData.AssociatedAddressId);
            }

            // PhoneNumber and Extension are copied verbatim, with no formatting or validation.
            phoneModel.PhoneNumber = phoneData.PhoneNumber;

            phoneModel.Extension = phoneData.Extension;

            if (!string.IsNullOrEmpty(phoneData.ContactId))
            {
                phoneModel.ContactId = DomainId.Parse(phoneData.ContactId);
            }

            if (!string.IsNullOrEmpty(phoneData.OwningContactId))
            {
                phoneModel.OwningContactId = DomainId.Parse(phoneData.OwningContactId);
            }

            if (!string.IsNullOrEmpty(phoneData.FolderId))
            {
                phoneModel.FolderId = DomainId.Parse(phoneData.FolderId);
            }

            phoneModel.IsExternalSystemManaged = phoneData.IsExternalSystemManaged;

            if (!string.IsNullOrEmpty(phoneData.ExternalSystemId))
            {
                phoneModel.ExternalSystemId = DomainId.Parse(phoneData.ExternalSystemId);
            }

            if (!string.IsNullOrEmpty(phoneData.ExternalSystemSourceId))
            {
                phoneModel.ExternalSystemSourceId = DomainId.Parse(phoneData.ExternalSystemSourceId);
            }

            // A missing UpdateAction leaves the PhoneModel default in place rather than setting
            // None.
            if (!string.IsNullOrEmpty(phoneData.UpdateAction))
            {
                phoneModel.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(phoneData.UpdateAction);
            }

            // User/firm scope comes only from the caller's argument, never from the transport
            // object.
            phoneModel.UserFirm = userFirm;

            return phoneModel;
        }

        /// <inheritdoc />
        public PhoneData TranslateToTransport(PhoneModel model)
        {
            var phoneData = new PhoneData();

            // Id, AssociatedAddressId, FolderId and the external-system ids are null-checked and
            // omitted when absent.
            if (model.Id != null)
            {
                phoneData.Id = model.Id.ToString();
            }

            phoneData.LocationType = model.LocationType;
            // LocationTypeId and TypeId are stringified unconditionally, so the model is expected
            // to carry both.
            phoneData.LocationTypeId = model.LocationTypeId.ToString();

            phoneData.Type = model.Type;
            phoneData.TypeId = model.TypeId.ToString();

            if (model.AssociatedAddressId != null)
            {
                phoneData.AssociatedAddressId = model.AssociatedAddressId.ToString();
            }

            phoneData.Description = model.Description;

            phoneData.PhoneNumber = model.PhoneNumber;
            phoneData.Extension = model.Extension;

            // Both the owning contact id and the contact id are always emitted. On input they are
            // parsed independently, so nothing here requires them to match.
            phoneData.OwningContactId = model.OwningContactId.ToString();
            phoneData.ContactId = model.ContactId.ToString();

            if (model.FolderId != null)
            {
                phoneData.FolderId = model.FolderId.ToString();
            }

            // The shared and global flags exist only on the outbound path; TranslateToModel does
            // not set them.
            phoneData.IsSharedPhone = model.IsSharedPhone;
            phoneData.IsGlobalPhone = model.IsGlobalPhone;

            phoneData.IsExternalSystemManaged = model.IsExternalSystemManaged;
            if (model.ExternalSystemId != null)
            {
                phoneData.ExternalSystemId = model.ExternalSystemId.ToString();
            }

            if (model.ExternalSystemSourceId != null)
            {
                phoneData.ExternalSystemSourceId = model.ExternalSystemSourceId.ToString();
            }

            // The audit fields are outbound only and are formatted by their own ToString.
            phoneData.LastEditId = model.LastEditId.ToString();
            phoneData.LastEditDateTime = model.LastEditDateTime.ToString();
            phoneData.CreateId = model.CreateId.ToString();
            phoneData.CreateDateTime = model.CreateDateTime.ToString();

            return phoneData;
        }
    }
}
