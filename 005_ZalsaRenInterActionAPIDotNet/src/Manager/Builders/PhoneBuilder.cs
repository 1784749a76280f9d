/*
 * Maps phones from the transport PhoneData to the domain Phone and back. Building a domain phone
 * first resolves its location and phone types, looking each id up through Connection when the id
 * parses and a connection exists. It then fills the phone between MarkLoading and MarkLoaded.
 * Transport data comes from the overload that also takes a contact, which decides the ContactId
 * and OwningContactId pair; the single-argument overload returns empty data.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using System;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using Domain;
    using Interface.Foundation.Common;

    /// <summary>
    /// Builder to construct <see cref="Phone"/> objects.
    /// </summary>
	internal class PhoneBuilder : Builder, IPhoneBuilder
	{
		/// <summary>
		/// Build a phone domain object from a <see cref="PhoneData"/> instance.
		/// </summary>
		/// <param name="phoneData">The transport phone to build.</param>
		/// <returns>A populated <see cref="Phone"/> instance.</returns>
		public Phone BuildDomainObject(PhoneData phoneData)
		{
            // The location type is chosen in three ways. A parsed id, with a connection present
            // and exactly one lookup match, yields the found type. A parsed id with zero or
            // several matches yields a new type holding only that Id. An empty or unparsable id,
            // or no connection, yields a blank type; for example, LocationTypeId "abc" fails
            // TryParse and gives new LocationType().
            LocationType locationType;
            DomainId locationTypeID = 0;
            if (!string.IsNullOrEmpty(phoneData.LocationTypeId) && DomainId.TryParse(phoneData.LocationTypeId, out locationTypeID) && Connection!=null)
            {
                var locationTypes = Connection.LocationTypes.FindLocationTypes(new LocationTypeSearchCriteria{ Id = locationTypeID });
                if (locationTypes != null && locationTypes.Count == 1)
                {
                    locationType = locationTypes[0];
                }
                else
                {
                    locationType = new LocationType { Id = locationTypeID };                   
                }

            }
            else
            {
                locationType = new LocationType();
            }

           

            // Phone types follow the same three cases; a parsed TypeId whose lookup returns two
            // types gives a new PhoneType built from that id.
            PhoneType phoneType;
            DomainId phoneTypeId = 0;
            if (!string.IsNullOrEmpty(phoneData.TypeId) && DomainId.TryParse(phoneData.TypeId, out phoneTypeId) && Connection != null)
            {
                var phoneTypes = Connection.Phones.FindPhoneTypes(new PhoneTypeSearchCriteria { Id = phoneTypeId});

                if (phoneTypes != null && phoneTypes.Count == 1)
                {
                    phoneType = phoneTypes[0];
                }
                else
                {
                    phoneType = new PhoneType(phoneTypeId);
                }

            }
            else
            {
                phoneType = new PhoneType();
            }
       

            var result = new Phone(phoneType, locationType);
            if (phoneData.Id != null)
			{
				result.Id  = DomainId.Parse(phoneData.Id);
			}
			result.MarkLoading();
            // Names from the transport data overwrite whatever name the resolved types carried,
            // including types returned by the lookups above.
            result.LocationType.Name = phoneData.LocationType;
            result.PhoneType.Name = phoneData.Type;
            result.Description = phoneData.Description;
			result.PhoneNumber = phoneData.PhoneNumber;
			result.Extension = phoneData.Extension;
            result.Folder = BuildGhost<Domain.ContactLists.Folder>(phoneData.FolderId);
			result.IsSharedPhone = phoneData.IsSharedPhone;

            // An id of "0" counts as no address; otherwise the address is created with the same
            // location type and given only its Id.
            if (!string.IsNullOrEmpty(phoneData.AssociatedAddressId) && phoneData.AssociatedAddressId != "0")
            {
                result.AssociatedAddress = new Address(locationType);
                result.AssociatedAddress.Id = DomainId.Parse(phoneData.AssociatedAddressId);
            }
                

			// Both contact ids are parsed only when ContactId is present, so OwningContactId is
			// expected whenever ContactId is set.
			if (phoneData.ContactId != null)
			{
				result.ContactId = DomainId.Parse(phoneData.ContactId);
                result.OwningContactId = DomainId.Parse(phoneData.OwningContactId);
			}            
                       
            result.Created = BuildModificationInfo(phoneData.CreateId, phoneData.CreateDateTime); 
            result.LastModified = BuildModificationInfo(phoneData.LastEditId, phoneData.LastEditDateTime);

            result.ExternalSystemInformation = BuildExternalSystemInformation(phoneData.ExternalSystemId, phoneData.ExternalSystemSourceId, phoneData.IsExternalSystemManaged);

            result.MarkLoaded();

			return result;
		}

		/// <summary>
		/// Returns an empty <see cref="PhoneData"/> instance; the overload taking a contact copies the phone's values.
		/// </summary>
		/// <param name="source">The domain instance to build from.</param>
		public PhoneData BuildTransportObject(Phone source)
		{
			PhoneData objData = new PhoneData();
            return objData;
		}

		/// <summary>
		/// Builds transport data from source object, including contact Id.
		/// </summary>
		/// <param name="source">Source object.</param>
		/// <param name="contact">Contact.</param>
		/// <returns>
		/// PhoneData object containing information from the source object.
		/// </returns>
		public PhoneData BuildTransportObject(Phone source, Domain.Contacts.Contact contact)
		{
			PhoneData to = new PhoneData();

			if (source.Id != null)
			{
				to.Id = source.Id.ToString();
			}
            // Type ids are written only when set, while type names are copied even when null.
            if (source.PhoneType.Id != null)
            {
                to.TypeId = source.PhoneType.Id.ToString();
            }
            if (source.LocationType.Id != null)
            {
                to.LocationTypeId = source.LocationType.Id.ToString();
            }
            to.Type = source.PhoneType.Name;
			to.LocationType = source.LocationType.Name;
			to.Description = source.Description;
			to.PhoneNumber = source.PhoneNumber;
			to.Extension = source.Extension;
            if(source.Folder != null)
            {
                to.FolderId = source.Folder.Id.ToString();
            }
            to.IsGlobalPhone = source.IsGlobalPhone;
			to.IsSharedPhone = source.IsSharedPhone;

            // A phone saved under a contact other than its owner keeps its owner: contact 5 with
            // OwningContactId 9 sends OwningContactId "9" and ContactId "5". With no owner, or
            // with owner 5, both become "5". If the contact has no Id, neither is set.
            if (contact.Id != null && source.OwningContactId!=null && contact.Id != source.OwningContactId)
            {
                to.OwningContactId = source.OwningContactId.ToString();
                to.ContactId = contact.Id.ToString();
            }
            else if (contact.Id != null)
            {
                to.OwningContactId = contact.Id.ToString();
                to.ContactId = contact.Id.ToString();
            }

            // The associated address is referenced only by its Id, matching how BuildDomainObject
            // rebuilds it.
            if (source.AssociatedAddress != null && source.AssociatedAddress.Id != null)
            {
                to.AssociatedAddressId = source.AssociatedAddress.Id.ToString();
            }
            to.UpdateAction = source.PendingAction.ToString();

			return to;
		}
	}
}
