/*
 * Converts electronic addresses between transport data and domain objects. Building a domain
 * object first resolves its location type and address type. When the id parses and a connection
 * exists, each is looked up through the connection; otherwise it falls back to a type holding only
 * the id, or an empty type. The address is then constructed with both types and filled in between
 * MarkLoading and MarkLoaded. The contact-aware transport build copies fields back and picks which
 * contact ids to send by comparing the given contact with the address's owning contact.
 */
using System.Collections.Generic;

using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Objects;
using FoundationCommon = Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Handles build operations related to <see cref="ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.ElectronicAddress"/> objects.
    /// </summary>
    internal class ElectronicAddressBuilder : Builder, IElectronicAddressBuilder
    {
        #region IElectronicAddressBuilder Members

        /// <summary>
        /// Builds a <see cref="ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.ElectronicAddress"/> object based on the data contained in the <see cref="ElectronicAddressData"/>.
        /// </summary>
        /// <param name="electronicAddressData">The <see cref="ElectronicAddressData"/>.</param>
        /// <returns>The built <see cref="ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses.ElectronicAddress"/> object.</returns>
        public ElectronicAddress BuildDomainObject(ElectronicAddressData electronicAddressData)
        {
            // Location type resolution has three outcomes. Exactly one search hit gives the stored
            // type. Zero or several hits give a new LocationType carrying only the id. A missing
            // or unparsable id, or no connection, gives an empty LocationType. In every case its
            // Name is overwritten from transport data after MarkLoading.
            LocationType locationType;
            FoundationCommon.DomainId locationTypeId = default(FoundationCommon.DomainId);
            if (string.IsNullOrEmpty(electronicAddressData.LocationTypeId) == false && FoundationCommon.DomainId.TryParse(electronicAddressData.LocationTypeId, out locationTypeId) && this.Connection != null)
            {
                IList<LocationType> locationTypeResults = this.Connection.LocationTypes.FindLocationTypes(new LocationTypeSearchCriteria() { Id = locationTypeId });
                // The count must be exactly one, so two matches are handled the same way as none.
                if (locationTypeResults != null && locationTypeResults.Count == 1)
                {
                    locationType = locationTypeResults[0];
                }
                else
                {
                    locationType = new LocationType() { Id = locationTypeId };
                }
            }
            else
            {
                locationType = new LocationType();
            }

            // The address type follows the same three-way resolution as the location type, using
            // FindElectronicAddressTypes and the ElectronicAddressType constructors.
            ElectronicAddressType electronicAddressType;
            FoundationCommon.DomainId electronicAddressTypeId = default(FoundationCommon.DomainId);
            if (string.IsNullOrEmpty(electronicAddressData.TypeId) == false && FoundationCommon.DomainId.TryParse(electronicAddressData.TypeId, out electronicAddressTypeId) && this.Connection != null)
            {
                IList<ElectronicAddressType> electronicAddressResults = this.Connection.ElectronicAddresses.FindElectronicAddressTypes(new ElectronicAddressTypeSearchCriteria() { Id = electronicAddressTypeId });
                if (electronicAddressResults != null && electronicAddressResults.Count == 1)
                {
                    electronicAddressType = electronicAddressResults[0];
                }
                else
                {
                    electronicAddressType = new ElectronicAddressType(electronicAddressTypeId);
                }
            }
            else
            {
                electronicAddressType = new ElectronicAddressType();
            }

            ElectronicAddress electronicAddress = new ElectronicAddress(electronicAddressType, locationType);
            // The id is tested against null only before parsing.
            if (electronicAddressData.Id != null)
            {
                electronicAddress.Id = FoundationCommon.DomainId.Parse(electronicAddressData.Id);
            }

            // We need to know if the data is loading so that we can
            // determine what is a pending add.
            // Therefore all calls to a property MUST be AFTER this
            // call.
            electronicAddress.MarkLoading();

            // The transport names replace the names on the resolved types, whether those types
            // were fetched through the connection or created above.
            electronicAddress.LocationType.Name = electronicAddressData.LocationType;
            electronicAddress.ElectronicAddressType.Name = electronicAddressData.Type;

            electronicAddress.Description = electronicAddressData.Description;
            electronicAddress.AddressText = electronicAddressData.AddressText;
            // The folder is set as a ghost built from FolderId by the base helper.
            electronicAddress.Folder = base.BuildGhost<Folder>(electronicAddressData.FolderId);
            electronicAddress.IsSharedElectronicAddress = electronicAddressData.IsSharedElectronicAddress;

            // ContactId and OwningContactId are set together, and the check looks at ContactId
            // only.
            if (electronicAddressData.ContactId != null)
            {
                electronicAddress.ContactId = FoundationCommon.DomainId.Parse(electronicAddressData.ContactId);
                electronicAddress.OwningContactId = FoundationCommon.DomainId.Parse(electronicAddressData.OwningContactId);
            }

            electronicAddress.Created = base.BuildModificationInfo(electronicAddressData.CreateId, electronicAddressData.CreateDateTime);
            electronicAddress.LastModified = base.BuildModificationInfo(electronicAddressData.LastEditId, electronicAddressData.LastEditDateTime);
            // The three external-system fields are combined into a single object by the base
            // builder.
            electronicAddress.ExternalSystemInformation = base.BuildExternalSystemInformation(electronicAddressData.ExternalSystemId, electronicAddressData.ExternalSystemSourceId, electronicAddressData.IsExternalSystemManaged);

            electronicAddress.MarkLoaded();
            return electronicAddress;
        }

        /// <summary>
        /// Builds a <see cref="ElectronicAddressData"/> object based on the data contained in the <see cref="ElectronicAddress"/> object.
        /// </summary>
        /// <param name="source">The <see cref="ElectronicAddress"/>.</param>
        /// <returns>The built <see cref="ElectronicAddressData"/> object.</returns>
        public ElectronicAddressData BuildTransportObject(ElectronicAddress source)
        {
            ElectronicAddressData electronicAddress = new ElectronicAddressData();
            return electronicAddress;
        }

        /// <summary>
        /// Builds a <see cref="ElectronicAddressData"/> object based on the data contained in the <see cref="ElectronicAddress"/>, <see cref="Contact"/> object.
        /// </summary>
        /// <param name="source">The <see cref="ElectronicAddress"/>.</param>
        /// <param name="contact">
        /// The <see cref="Contact"/> object for which the electronic address relates.  The electronic address may have been accessed through a contact relationship.
        /// </param>
        /// <returns>The built <see cref="ElectronicAddressData"/> object.</returns>
        public ElectronicAddressData BuildTransportObject(ElectronicAddress source, Contact contact)
        {
            // The source, its ElectronicAddressType and LocationType, and the contact are all
            // dereferenced without null checks, so each must be non-null.
            ElectronicAddressData electronicAddress = new ElectronicAddressData();

            if (source.Id != null)
            {
                electronicAddress.Id = source.Id.ToString();
            }

            if (source.ElectronicAddressType.Id != null)
            {
                electronicAddress.TypeId = source.ElectronicAddressType.Id.ToString();
            }

            if (source.LocationType.Id != null)
            {
                electronicAddress.LocationTypeId = source.LocationType.Id.ToString();
            }

            electronicAddress.Type = source.ElectronicAddressType.Name;
            electronicAddress.LocationType = source.LocationType.Name;
            electronicAddress.Description = source.Description;
            electronicAddress.AddressText = source.AddressText;

            // FolderId is sent only when a folder is set.
            if (source.Folder != null)
            {
                electronicAddress.FolderId = source.Folder.Id.ToString();
            }

            electronicAddress.IsGlobalElectronicAddress = source.IsGlobalElectronicAddress;
            electronicAddress.IsSharedElectronicAddress = source.IsSharedElectronicAddress;
            // Example: an address owned by contact B but reached through contact A sends
            // OwningContactId B and ContactId A. An address owned by A, or with no owning id,
            // sends A in both fields. When the contact id is null, neither field is set.
            if (contact.Id != null && source.OwningContactId != null && contact.Id != source.OwningContactId)
            {
                electronicAddress.OwningContactId = source.OwningContactId.ToString();
                electronicAddress.ContactId = contact.Id.ToString();
            }
            else if (contact.Id != null)
            {
                electronicAddress.OwningContactId = contact.Id.ToString();
                electronicAddress.ContactId = contact.Id.ToString();
            }

            // The pending action is sent as the UpdateAction string.
            electronicAddress.UpdateAction = source.PendingAction.ToString();
            return electronicAddress;
        }
        #endregion
    }
}
