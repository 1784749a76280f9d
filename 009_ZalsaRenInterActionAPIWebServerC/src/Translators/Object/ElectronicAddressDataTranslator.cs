/*
 * Converts electronic-address records between the transport ElectronicAddressData, whose
 * identifiers are strings, and the core ElectronicAddressModel, whose identifiers are DomainId
 * values. TranslateToModel copies plain fields and parses each identifier string only when it is
 * non-empty, then stamps the caller-supplied user/firm scope onto the model. TranslateToTransport
 * goes the other way, turning identifiers and audit timestamps into strings and adding
 * outbound-only fields such as the shared and global flags. The two methods share no instance
 * state, so one translator can serve both directions.
 */
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translates instances of <see cref="ElectronicAddressModel"/> to/from <see cref="ElectronicAddressData"/>.
    /// </summary>
    public class ElectronicAddressDataTranslator : AbstractDataTranslator,
        IModelToDataTranslator<ElectronicAddressModel, ElectronicAddressData>
    {
        /// <inheritdoc />
        public ElectronicAddressModel TranslateToModel(ElectronicAddressData eaddressData, UserFirmScopeIndicator userFirm)
        {
            ElectronicAddressModel eaddressModel;

            eaddressModel = new ElectronicAddressModel();

            // Every identifier follows the same rule: a null or empty string leaves the model
            // property at its default, and only non-empty text is handed to DomainId.Parse.
            if (!String.IsNullOrEmpty(eaddressData.Id))
            {
                eaddressModel.Id = DomainId.Parse(eaddressData.Id);
            }

            // The display names LocationType and Type are copied as they are next to their parsed
            // ids, and nothing here checks that a name matches its id.
            eaddressModel.LocationType = eaddressData.LocationType;

            if (!String.IsNullOrEmpty(eaddressData.LocationTypeId))
            {
                eaddressModel.LocationTypeId = DomainId.Parse(eaddressData.LocationTypeId);
            }

            eaddressModel.Type = eaddressData.Type;

            if (!String.IsNullOrEmpty(eaddressData.TypeId))
            {
                eaddressModel.TypeId = DomainId.Parse(eaddressData.TypeId);
            }

            eaddressModel.Description = eaddressData.Description;

            eaddressModel.AddressText = eaddressData.AddressText;

            if (!String.IsNullOrEmpty(eaddressData.ContactId))
            {
                eaddressModel.ContactId = DomainId.Parse(eaddressData.ContactId);
            }

            if (!String.IsNullOrEmpty(eaddressData.OwningContactId))
            {
                eaddressModel.OwningContactId = DomainId.Parse(eaddressData.OwningContactId);
            }

            if (!String.IsNullOrEmpty(eaddressData.FolderId))
            {
                eaddressModel.FolderId = DomainId.Parse(eaddressData.FolderId);
            }

            eaddressModel.IsExternalSystemManaged = eaddressData.IsExternalSystemManaged;

            if (!String.IsNullOrEmpty(eaddressData.ExternalSystemId))
            {
                eaddressModel.ExternalSystemId = DomainId.Parse(eaddressData.ExternalSystemId);
            }

            if (!String.IsNullOrEmpty(eaddressData.ExternalSystemSourceId))
            {
                eaddressModel.ExternalSystemSourceId = DomainId.Parse(eaddressData.ExternalSystemSourceId);
            }

            // When UpdateAction is empty, the model keeps whatever default ElectronicAddressModel
            // gives it. The note and flag translators instead set UpdateActionIndicator.None
            // explicitly.
            if (!String.IsNullOrEmpty(eaddressData.UpdateAction))
            {
                eaddressModel.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(eaddressData.UpdateAction);
            }

            // The scope comes from the caller's argument; the transport object has no scope field
            // that is read here.
            eaddressModel.UserFirm = userFirm;
            return eaddressModel;
        }

        /// <inheritdoc />
        public ElectronicAddressData TranslateToTransport(ElectronicAddressModel model)
        {
            ElectronicAddressData eaddressData;

            eaddressData = new ElectronicAddressData();

            // Only Id, FolderId and the two external-system ids are null-checked and left unset
            // when absent. LocationTypeId, TypeId, OwningContactId, ContactId and the audit values
            // are converted unconditionally.
            if (model.Id != null)
            {
                eaddressData.Id = model.Id.ToString();
            }

            eaddressData.LocationType = model.LocationType;
            eaddressData.LocationTypeId = model.LocationTypeId.ToString();

            eaddressData.Type = model.Type;
            eaddressData.TypeId = model.TypeId.ToString();

            eaddressData.Description = model.Description;

            eaddressData.AddressText = model.AddressText;

            eaddressData.OwningContactId = model.OwningContactId.ToString();
            eaddressData.ContactId = model.ContactId.ToString();

            if (model.FolderId != null)
            {
                eaddressData.FolderId = model.FolderId.ToString();
            }

            // The shared and global flags, like the audit fields below, travel outbound only;
            // TranslateToModel does not read them back.
            eaddressData.IsSharedElectronicAddress = model.IsSharedElectronicAddress;
            eaddressData.IsGlobalElectronicAddress = model.IsGlobalElectronicAddress;

            eaddressData.IsExternalSystemManaged = model.IsExternalSystemManaged;
            if (model.ExternalSystemId != null)
            {
                eaddressData.ExternalSystemId = model.ExternalSystemId.ToString();
            }

            if (model.ExternalSystemSourceId != null)
            {
                eaddressData.ExternalSystemSourceId = model.ExternalSystemSourceId.ToString();
            }

            // Audit ids and timestamps are rendered with their own ToString, so the text format is
            // whatever those types produce.
            eaddressData.LastEditId = model.LastEditId.ToString();
            eaddressData.LastEditDateTime = model.LastEditDateTime.ToString();
            eaddressData.CreateId = model.CreateId.ToString();
            eaddressData.CreateDateTime = model.CreateDateTime.ToString();

            return eaddressData;
        }
    }
}
