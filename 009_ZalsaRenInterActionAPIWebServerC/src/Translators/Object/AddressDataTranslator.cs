using System.Collections.Generic;
using System.Text;

using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Maps postal addresses and their folder-specific mailing addresses. Outgoing addresses log an
    /// error for each required identifier or audit field that is missing.
    /// </summary>
    public class AddressDataTranslator : AbstractDataTranslator, IModelToDataTranslator<AddressModel, AddressData>
    {
        /// <summary>
        /// Translate the transport data to a corresponding object in model
        /// </summary>
        /// <param name="addressData">Source</param>
        /// <param name="userFirm">User firm</param>
        /// <returns>Destination</returns>
        public AddressModel TranslateToModel(AddressData addressData, UserFirmScopeIndicator userFirm)
        {
            // The firm scope is passed in separately because AddressData does not carry it.
            AddressModel model = new AddressModel();

            //// Id => Id
            if (!string.IsNullOrEmpty(addressData.Id))
            {
                model.Id = DomainId.Parse(addressData.Id);
            }

            //// LocationType => LocationType
            model.LocationType = addressData.LocationType;

            //// LocationTypeId => LocationTypeId
            if (!string.IsNullOrEmpty(addressData.LocationTypeId))
            {
                model.LocationTypeId = DomainId.Parse(addressData.LocationTypeId);
            }

            // Locations require data maintenance other than formatted address and this changes the way access control works.
            // As a transition tool we set all fields left unset to empty when the address is deleted.
            string formattedAddressNullStrategy = addressData.UpdateAction == UpdateActionIndicator.Delete.ToString() ? string.Empty : null;

            //// Description => Description
            model.Description = addressData.Description ?? formattedAddressNullStrategy;

            //// Street => Street
            model.Street = addressData.Street ?? formattedAddressNullStrategy;

            //// FormattedAddress => FormattedAddress
            model.FormattedAddress = addressData.FormattedAddress ?? formattedAddressNullStrategy;

            //// City => City
            model.City = addressData.City ?? formattedAddressNullStrategy;

            //// State => State
            model.State = addressData.State ?? formattedAddressNullStrategy;

            //// StateName => StateName
            model.StateName = addressData.StateName ?? formattedAddressNullStrategy;

            //// PostalCode => PostalCode
            model.PostalCode = addressData.PostalCode ?? formattedAddressNullStrategy;

            //// Additional => Additional
            model.Additional = addressData.Additional ?? formattedAddressNullStrategy;

            //// CountryId => CountryId
            if (!string.IsNullOrEmpty(addressData.CountryId))
            {
                model.CountryId = DomainId.Parse(addressData.CountryId);
            }

            //// ContactId  => ContactId
            if (!string.IsNullOrEmpty(addressData.ContactId))
            {
                model.ContactId = DomainId.Parse(addressData.ContactId);
            }

            //// OwningContactId => OwningContactId
            if (!string.IsNullOrEmpty(addressData.OwningContactId))
            {
                model.OwningContactId = DomainId.Parse(addressData.OwningContactId);
            }

            ////FolderId => FolderId
            if (!string.IsNullOrEmpty(addressData.FolderId))
            {
                model.FolderId = DomainId.Parse(addressData.FolderId);
            }

            ////IsGlobalMailingAddress => IsGlobalMailingAddress
            model.IsGlobalMailingAddress = addressData.IsGlobalMailingAddress;

            ////IsExternalSystemManaged => IsExternalSystemManaged
            model.IsExternalSystemManaged = addressData.IsExternalSystemManaged;

            ////ExternalSystemId => ExternalSystemId
            if (!string.IsNullOrEmpty(addressData.ExternalSystemId))
            {
                model.ExternalSystemId = DomainId.Parse(addressData.ExternalSystemId);
            }

            ////ExternalSystemSourceId => ExternalSystemSourceId
            if (!string.IsNullOrEmpty(addressData.ExternalSystemSourceId))
            {
                model.ExternalSystemSourceId = DomainId.Parse(addressData.ExternalSystemSourceId);
            }

            //// UpdateAction  => UpdateAction, When updating address/location, Default as 'None' if not set.
            if (string.IsNullOrEmpty(addressData.UpdateAction))
            {
                model.UpdateAction = UpdateActionIndicator.None;
            }
            else
            {
                model.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(addressData.UpdateAction);
            }

            //// Note: UserFirm is needed in the translation from Location to Address in order to
            //// remember whether the UserFirm supports Locations.
            //// Passing the value here into the Model allows this information to be used later.
            model.UserFirm = userFirm;

            ////FolderSpecificMailingAddresses => FolderSpecificMailingAddresses
            model.FolderSpecificMailingAddresses = new List<MailingAddressModel>();
            // The model list is always created, so callers get an empty list rather than null when
            // no mailing addresses are sent.
            if (addressData.FolderSpecificMailingAddresses != null)
            {
                foreach (MailingAddressData mailingAddressData in addressData.FolderSpecificMailingAddresses)
                {
                    // Calls the MailingAddressData overload below, which parses ContactId and
                    // MailingAddressFolderId without an empty check.
                    MailingAddressModel mailingAddressModel = TranslateToModel(mailingAddressData);
                    model.FolderSpecificMailingAddresses.Add(mailingAddressModel);
                }
            }

            return model;
        }

        /// <summary>
        /// Translate the model to a corresponding object in transport
        /// </summary>
        /// <param name="model">Source</param>
        /// <returns>Destination</returns>
        public AddressData TranslateToTransport(AddressModel model)
        {
            AddressData addressData = new AddressData();

            //// Id => Id
            if (model.Id != null)
            {
                addressData.Id = model.Id.ToString();
            }

            // The contact id, or "<null>", is attached to every error logged below so the address
            // can be traced.
            StringBuilder sb = new StringBuilder();
            sb.Append("Contact.Id=");
            sb.Append(model.ContactId == null ? "<null>" : model.ContactId.ToString());
            string logMessage = sb.ToString();

            //// LocationType => LocationType
            addressData.LocationType = model.LocationType;

            //// LocationTypeId => LocationTypeId
            if (model.LocationTypeId == null)
            {
                // The error is logged and the transport value is left null, so a null here is
                // reported before the next line runs.
                IALog.AddMessage(LogLevel.Error, CoreRequest.CurrentInstance, "AddressDataTranslator", "TranslateToTransport(AddressModel)", "LocationTypeId is null, " + logMessage);
            }

            // Runs even when LocationTypeId was null; the log entry above comes first.
            addressData.LocationTypeId = model.LocationTypeId == null ? null : model.LocationTypeId.ToString();

            //// Description => Description
            addressData.Description = model.Description;

            //// Street => Street
            addressData.Street = model.Street;

            //// FormattedAddress => FormattedAddress
            addressData.FormattedAddress = model.FormattedAddress;

            //// City => City
            addressData.City = model.City;

            //// State => State
            addressData.State = model.State;

            //// StateName => StateName
            addressData.StateName = model.StateName;

            //// PostalCode => PostalCode
            addressData.PostalCode = model.PostalCode;

            //// CountryId => CountryId
            if (model.CountryId == null)
            {
                // Same pattern as for LocationTypeId: the error is logged first, then the value is
                // left null.
                IALog.AddMessage(LogLevel.Error, CoreRequest.CurrentInstance, "AddressDataTranslator", "TranslateToTransport(AddressModel)", "CountryId is null, " + logMessage);
            }

            addressData.CountryId = model.CountryId == null ? null : model.CountryId.ToString();

            //// CountryName => CountryName
            addressData.CountryName = model.CountryName;

            //// Additional => Additional
            addressData.Additional = model.Additional;

            //// OwningContactId => OwningContactId
            if (model.OwningContactId == null)
            {
                IALog.AddMessage(LogLevel.Error, CoreRequest.CurrentInstance, "AddressDataTranslator", "TranslateToTransport(AddressModel)", "OwningContactId is null, " + logMessage);
            }

            // OwningContactId is converted without a guard, just like ContactId below.
            addressData.OwningContactId = model.OwningContactId.ToString();

            //// ContactId => ContactId
            if (model.ContactId == null)
            {
                IALog.AddMessage(LogLevel.Error, CoreRequest.CurrentInstance, "AddressDataTranslator", "TranslateToTransport(AddressModel)", "ContactId is null, " + logMessage);
            }

            addressData.ContactId = model.ContactId.ToString();

            //// FolderId => FolderId
            if (model.FolderId != null)
            {
                // FolderId is optional on an address, so it is neither logged nor converted when
                // absent.
                addressData.FolderId = model.FolderId.ToString();
            }

            //// IsGlobalMailingAddress => IsGlobalMailingAddress
            addressData.IsGlobalMailingAddress = model.IsGlobalMailingAddress;

            //// IsSharedAddress => IsSharedAddress
            addressData.IsSharedAddress = model.IsSharedAddress;

            //// IsGlobalAddress => IsGlobalAddress
            addressData.IsGlobalAddress = model.IsGlobalAddress;

            //// IsExternalSystemManaged => IsExternalSystemManaged
            addressData.IsExternalSystemManaged = model.IsExternalSystemManaged;

            //// ExternalSystemId => ExternalSystemId
            if (model.ExternalSystemId != null)
            {
                // The external-system ids are optional and are converted only when present.
                addressData.ExternalSystemId = model.ExternalSystemId.ToString();
            }

            //// ExternalSystemSourceId => ExternalSystemSourceId
            if (model.ExternalSystemSourceId != null)
            {
                addressData.ExternalSystemSourceId = model.ExternalSystemSourceId.ToString();
            }

            //// LastEditId => LastEditId
            if (model.LastEditId == null)
            {
                IALog.AddMessage(LogLevel.Error, CoreRequest.CurrentInstance, "AddressDataTranslator", "TranslateToTransport(AddressModel)", "LastEditId is null, " + logMessage);
            }

            // The audit identifiers and timestamps are all expected to be set, and each one is
            // logged before it is converted.
            addressData.LastEditId = model.LastEditId.ToString();

            //// LastEditDateTime => LastEditDateTime
            if (model.LastEditDateTime == null)
            {
                IALog.AddMessage(LogLevel.Error, CoreRequest.CurrentInstance, "AddressDataTranslator", "TranslateToTransport(AddressModel)", "LastEditDateTime is null, " + logMessage);
            }

            addressData.LastEditDateTime = model.LastEditDateTime.ToString();

            //// CreateId => CreateId
            if (model.CreateId == null)
            {
                IALog.AddMessage(LogLevel.Error, CoreRequest.CurrentInstance, "AddressDataTranslator", "TranslateToTransport(AddressModel)", "CreateId is null, " + logMessage);
            }

            addressData.CreateId = model.CreateId.ToString();

            //// CreateDateTime => CreateDateTime
            if (model.CreateDateTime == null)
            {
                IALog.AddMessage(LogLevel.Error, CoreRequest.CurrentInstance, "AddressDataTranslator", "TranslateToTransport(AddressModel)", "CreateDateTime is null, " + logMessage);
            }

            addressData.CreateDateTime = model.CreateDateTime.ToString();

            ////FolderSpecificMailingAddresses => FolderSpecificMailingAddresses
            if (model.FolderSpecificMailingAddresses != null && model.FolderSpecificMailingAddresses.Count > 0)
            {
                // Unlike the model direction, an empty or null list leaves the transport field
                // null instead of an empty list.
                addressData.FolderSpecificMailingAddresses = new List<MailingAddressData>();
                foreach (MailingAddressModel mailingAddressModel in model.FolderSpecificMailingAddresses)
                {
                    MailingAddressData mailingAddressData = TranslateToTransport(mailingAddressModel);
                    addressData.FolderSpecificMailingAddresses.Add(mailingAddressData);
                }
            }

            return addressData;
        }

        /// <summary>
        /// Translate the transport data to a corresponding object in model
        /// </summary>
        /// <param name="transport">Source</param>
        /// <returns>Destination</returns>
        public MailingAddressModel TranslateToModel(MailingAddressData transport)
        {
            // When UpdateAction is empty, the model keeps its own default, even though the comment
            // below says None.
            MailingAddressModel model = new MailingAddressModel();

            //// UpdateAction => UpdateAction, Default as 'None' if not set.
            if (!string.IsNullOrEmpty(transport.UpdateAction))
            {
                model.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(transport.UpdateAction);
            }

            //// AddressId  => AddressId
            if (!string.IsNullOrEmpty(transport.AddressId))
            {
                // AddressId is optional here, but ContactId and MailingAddressFolderId are always
                // parsed, so they must be present.
                model.AddressId = DomainId.Parse(transport.AddressId);
            }

            //// ContactId  => ContactId
            model.ContactId = DomainId.Parse(transport.ContactId);

            //// MailingAddressFolderId => MailingAddressFolderId
            model.MailingAddressFolderId = DomainId.Parse(transport.MailingAddressFolderId);

            return model;
        }

        /// <summary>
        /// Translate the model to a corresponding object in transport
        /// </summary>
        /// <param name="model">Source</param>
        /// <returns>Destination</returns>
        public MailingAddressData TranslateToTransport(MailingAddressModel model)
        {
            // AddressId is optional; ContactId and MailingAddressFolderId are converted
            // unconditionally, so each must be set on the model.
            return new MailingAddressData
            {
                //// AddressId => AddressId
                AddressId = model.AddressId == null ? null : model.AddressId.ToString(),

                //// ContactId => ContactId
                ContactId = model.ContactId.ToString(),

                //// MailingAddressFolderId => MailingAddressFolderId
                MailingAddressFolderId = model.MailingAddressFolderId.ToString()
            };
        }
    }
}
