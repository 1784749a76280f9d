/*
 * Converts addresses between the Address domain object and the AddressData transport object.
 * BuildDomainObject first resolves the location type, optionally through the connection's location
 * type search. It then fills the address from the transport fields and sets country, contact ids
 * and folder-specific mailing addresses between MarkLoading and MarkLoaded. The two-argument
 * BuildTransportObject maps an address back: IsGlobalAddress comes from the folder, the owning and
 * contact ids from the supplied contact, and each UpdateAction from a PendingAction.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders {
    internal class AddressBuilder : Builder, IAddressBuilder {

        /// <summary>
        /// The location type id is searched only when it is non-empty, DomainId.TryParse accepts it
        /// and Connection is non-null. Exactly one match is used; zero matches, several matches or
        /// a null list fall back to a new LocationType carrying only that id. An empty or
        /// unparsable id, or a null Connection, gives a blank LocationType.
        /// </summary>
        public Address BuildDomainObject(AddressData addressData) {

            LocationType locationType;
            DomainId id = DomainId.Null;
            if(!string.IsNullOrEmpty(addressData.LocationTypeId) && DomainId.TryParse(addressData.LocationTypeId, out id) && Connection != null) {
                var locationTypeList = Connection.LocationTypes.FindLocationTypes(new LocationTypeSearchCriteria() { Id = id });
                locationType = locationTypeList != null && locationTypeList.Count == 1 ? locationTypeList[0] : new LocationType() { Id = id };
            } else {
                locationType = new LocationType();
            }

            // The nested initializer LocationType = { Name = ... } sets Name on the object the
            // LocationType property already returns rather than replacing it. So the transport's
            // name overwrites the name of a location type found by the search. Id becomes null
            // when addressData.Id is null or empty.
            var returnValue = new Address(locationType) {
                Id = ParseIdOrNull(addressData.Id),
                LocationType = { Name = addressData.LocationType },
                Description = addressData.Description,
                Street = addressData.Street,
                FormattedAddress = addressData.FormattedAddress,
                City = addressData.City,
                State = addressData.State,
                StateName = addressData.StateName,
                PostalCode = addressData.PostalCode,
                Additional = addressData.Additional,
                Folder = BuildGhost<Folder>(addressData.FolderId),
                IsGlobalMailingAddress = addressData.IsGlobalMailingAddress,
                IsSharedAddress = addressData.IsSharedAddress,
                Created = BuildModificationInfo(addressData.CreateId, addressData.CreateDateTime),
                LastModified = BuildModificationInfo(addressData.LastEditId, addressData.LastEditDateTime),
                ExternalSystemInformation = BuildExternalSystemInformation(addressData.ExternalSystemId, addressData.ExternalSystemSourceId, addressData.IsExternalSystemManaged)
            };
            
            // The initializer values above are set before this call; only the assignments between
            // here and MarkLoaded run after it.
            returnValue.MarkLoading();

            // Country is a special case because it might have been an older unvalidated entry.
            // We never do lookup on country; if it comes down on the transfer object, use it!
            // Otherwise just ignore (nulls) and the default CountryId will be used on commit
            if(addressData.CountryName != null) {
                returnValue.CountryName = addressData.CountryName;
                // CountryId is read only inside the CountryName check, so a country id that
                // arrives without a name is dropped.
                if(addressData.CountryId != null) {
                    returnValue.CountryId = DomainId.Parse(addressData.CountryId);
                }
            }

            // Contact Info gets set after CountryName/ID because it overrides some defaults
            if(addressData.ContactId != null) {
                returnValue.ContactId = DomainId.Parse(addressData.ContactId);
                // OwningContactId is parsed whenever ContactId is present, with no null check of
                // its own.
                returnValue.OwningContactId = DomainId.Parse(addressData.OwningContactId);
            }

            if(addressData.FolderSpecificMailingAddresses != null) {
                foreach(MailingAddressData mailingAddressData in addressData.FolderSpecificMailingAddresses) {
                    var mailingAddress = new MailingAddress {
                        AddressId = DomainId.Parse(mailingAddressData.AddressId),
                        ContactId = DomainId.Parse(mailingAddressData.ContactId),
                        MailingAddressFolderId = DomainId.Parse(mailingAddressData.MailingAddressFolderId)
                    };
                    // The pending action is reset after the ids are set and before the entry joins
                    // the list; BuildTransportObject later writes each entry's PendingAction as
                    // its UpdateAction.
                    mailingAddress.ResetPendingAction();
                    returnValue.FolderSpecificMailingAddresses.Add(mailingAddress);
                }
            }

            returnValue.MarkLoaded();
            return returnValue;
        }

        public AddressData BuildTransportObject(Address source) {
            return new AddressData();
        }

        /// <summary>
        /// contact is dereferenced without a null check, so callers must pass a non-null contact.
        /// </summary>
        public AddressData BuildTransportObject(Address source, Domain.Contacts.Contact contact) {
            var returnValue = new AddressData();
            if(source.Id != null) { returnValue.Id = source.Id.ToString(); }
            if(source.LocationType.Id != null) { returnValue.LocationTypeId = source.LocationType.Id.ToString(); }
            returnValue.LocationType = source.LocationType.Name;
            returnValue.Description = source.Description;
            returnValue.City = source.City;
            returnValue.State = source.State;
            returnValue.PostalCode = source.PostalCode;
            returnValue.Street = source.Street;
            returnValue.Additional = source.Additional;
            if(source.Folder != null) { returnValue.FolderId = source.Folder.Id.ToString(); }
            returnValue.IsSharedAddress = source.IsSharedAddress;
            // IsGlobalAddress is true when there is no folder or the folder id equals
            // DomainId.Parse("0"): folder id 0 gives true, folder id 42 gives false.
            if(source.Folder == null) {
                returnValue.IsGlobalAddress = true;
            } else if(source.Folder.Id == DomainId.Parse("0")) {
                returnValue.IsGlobalAddress = true;
            } else {
                returnValue.IsGlobalAddress = false;
            }
            returnValue.IsGlobalMailingAddress = source.IsGlobalMailingAddress;
            // The transport list is created only when there is at least one entry; with none it is
            // left unassigned. Per entry, a null AddressId stays unset, while ContactId and
            // MailingAddressFolderId are converted without a check.
            if(source.InternalFolderSpecificMailingAddresses.Count > 0) {
                returnValue.FolderSpecificMailingAddresses = new List<MailingAddressData>();
                foreach(MailingAddress mailingAddress in source.InternalFolderSpecificMailingAddresses) {
                    var mailingAddressData = new MailingAddressData();
                    if(mailingAddress.AddressId != null) {
                        mailingAddressData.AddressId = mailingAddress.AddressId.ToString();
                    }
                    mailingAddressData.ContactId = mailingAddress.ContactId.ToString();
                    mailingAddressData.MailingAddressFolderId = mailingAddress.MailingAddressFolderId.ToString();
                    mailingAddressData.UpdateAction = mailingAddress.PendingAction.ToString();
                    returnValue.FolderSpecificMailingAddresses.Add(mailingAddressData);
                }
            }
            if(source.CountryName != null) { returnValue.CountryName = source.CountryName; }
            if(source.CountryId != null) { returnValue.CountryId = source.CountryId.ToString(); }
            // With contact id 7 and owner 3 the result is OwningContactId 3 and ContactId 7. With
            // owner 7 or null, both become 7. With a null contact id, neither is set.
            if(contact.Id != null && source.OwningContactId != null && contact.Id != source.OwningContactId) {
                returnValue.OwningContactId = source.OwningContactId.ToString();
                returnValue.ContactId = contact.Id.ToString();
            } else if(contact.Id != null) {
                returnValue.OwningContactId = contact.Id.ToString();
                returnValue.ContactId = contact.Id.ToString();
            }           
            returnValue.UpdateAction = source.PendingAction.ToString();
            return returnValue;
        }

        /// <summary>
        /// Null for a null or empty id, else the parsed id.
        /// </summary>
        private static DomainId ParseIdOrNull(string id) {
            return string.IsNullOrEmpty(id) ? null : DomainId.Parse(id);
        }
     }
}
