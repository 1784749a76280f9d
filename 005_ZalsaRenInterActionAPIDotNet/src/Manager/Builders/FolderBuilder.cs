/*
 * Maps folders between the FolderData transport object and the Folder domain object. Inbound, the
 * public BuildDomainObject creates a Folder and passes it to the virtual overload. That overload
 * fills it between MarkLoading and MarkLoaded, resolves its folder type through the connection's
 * folder lookups, and hands flag descriptions and additional field definitions to their own
 * builders. Outbound, BuildTransportObject flattens the folder, picks an owner from the connection
 * when the folder has none, and writes the pending action as UpdateAction. Both directions
 * therefore depend on Connection: inbound for the folder-type search and outbound for the default
 * owner.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Builder class used to build folder domain objects from transport data and vice versa.
    /// </summary>
    internal class FolderBuilder : Builder, IFolderBuilder
    {
        #region IBuilder<FolderData,Folder> Members

        /// <summary>
        /// Builds a <see cref="Folder"/> domain object from the passed in <see cref="FolderData"/> transport data.
        /// </summary>
        /// <param name="folderData">Transport data object to build a folder domain object from.</param>
        /// <returns>Folder domain object built from the input transport data object.</returns>
        public Folder BuildDomainObject(FolderData folderData)
        {
            Folder folder = new Folder();
            // The folder is filled in place by the virtual overload, so a subclass overriding that
            // overload changes what this entry point returns as well.
            this.BuildDomainObject(folder, folderData);

            return folder;
        }

        /// <summary>
        /// Builds <see cref="Folder"/> domain object from the passed in <see cref="FolderData"/> transport data.
        /// </summary>
        /// <param name="folder"><see cref="Folder"/> domain object to build from the passed in transport data object.</param>
        /// <param name="folderData">Transport data object to build a folder domain object from.</param>
        public virtual void BuildDomainObject(Folder folder, FolderData folderData)
        {
            // Id is assigned before MarkLoading, and every other property after it, up to the
            // closing MarkLoaded. New assignments added here belong between those two calls so
            // they are part of the same load phase.
            folder.Id = DomainId.Parse(folderData.Id);
            folder.MarkLoading();
            folder.Name = folderData.Name;

            FolderTypeSearchCriteria ftSearch = new FolderTypeSearchCriteria();
            ftSearch.Id = DomainId.Parse(folderData.FolderTypeId);
            // One folder-type search runs for each folder built, and the first match is taken. If
            // the type id matches nothing, indexing the empty result throws, so FolderTypeId must
            // resolve.
            folder.FolderType = this.Connection.Folders.FindFolderTypes(ftSearch)[0];
            
            // The folder class comes from the resolved folder type rather than from the transport
            // data, so the two always agree.
            folder.FolderClass = folder.FolderType.FolderClass;

            // The owner is a new User carrying only the id from the transport data; no other user
            // details are loaded here.
            folder.Owner = new User();
            folder.Owner.Id = DomainId.Parse(folderData.OwnerId);
            folder.IsFrequentlyUsed = folderData.IsFrequentlyUsed;

            folder.Description = folderData.Description;

            // Contact type details are optional. When absent, ContactTypeInformation keeps
            // whatever value Folder starts with.
            if (folderData.ContactTypeExtended != null)
            {
                folder.ContactTypeInformation = new ContactTypeInformation();
                folder.ContactTypeInformation.ContactTypeId = DomainId.Parse(folderData.ContactTypeExtended.ContactTypeId);
                folder.ContactTypeInformation.DisplayOrder = folderData.ContactTypeExtended.DisplayOrder;
                folder.ContactTypeInformation.IsAvailableOnNew = folderData.ContactTypeExtended.IsAvailableOnNew;
                folder.ContactTypeInformation.PluralName = folderData.ContactTypeExtended.PluralName;
                folder.ContactTypeInformation.SingularName = folderData.ContactTypeExtended.SingularName;
                folder.ContactTypeInformation.AutomaticallySyncAppointments = folderData.ContactTypeExtended.AutomaticallySyncAppointments;

                // Resets the pending action once the values are copied in, so the new sub-object
                // starts with no pending action.
                folder.ContactTypeInformation.ResetPendingAction();
            }

            // Data change management configuration is optional. When present, its two action
            // strings are parsed as extensible enum values and its rule collection id as a
            // DomainId.
            if (folderData.DataChangeManagementConfiguration != null)
            {
                DataChangeManagementFolderConfigurationData dcmData =
                    folderData.DataChangeManagementConfiguration;

                DataChangeManagementConfiguration dcm = new DataChangeManagementConfiguration();
                dcm.AddLinkRequestAction = ExtensibleEnum<DataChangeManagementRequestActionIndicator>.Parse(dcmData.AddLinkRequestAction);
                dcm.RemoveLinkRequestAction = ExtensibleEnum<DataChangeManagementRequestActionIndicator>.Parse(dcmData.RemoveLinkRequestAction);
                dcm.ContactDataTicketOwnerManagesUserRequest = dcmData.ContactDataTicketOwnerManagesUserRequest;
                dcm.IsLinkRequestPermitted = dcmData.IsLinkRequestPermitted;
                dcm.Priority = dcmData.Priority;
                dcm.RuleCollectionId = DomainId.Parse(dcmData.RuleCollectionId);
                folder.DataChangeManagementConfiguration = dcm;
            }

            folder.DCMApplies = folderData.IsDataChangeManagementApplied;
            folder.DCMConfigured = folderData.IsDataChangeManagementConfigured;

            folder.FlagDescription = folderData.FlagDescription;
            folder.IsInitiallyFlagged = folderData.IsInitiallyFlagged;
            folder.IsAudited = folderData.IsAudited;
            folder.IsEnterpriseFolder = folderData.IsEnterpriseFolder;
            // Unlike the flag indicator below, this is parsed with no empty check and
            // case-sensitively, so the transport must send an exact PersonCompanyAllowedIndicator
            // member name.
            folder.PersonCompanyAllowed = (PersonCompanyAllowedIndicator)Enum.Parse(typeof(PersonCompanyAllowedIndicator), folderData.PersonCompanyAllowed);
            // A null or empty DefaultFlagIndicator leaves the folder's default flag indicator as
            // it was instead of being parsed.
            if (!String.IsNullOrEmpty(folderData.DefaultFlagIndicator))
            {
                folder.DefaultFlagIndicator = ExtensibleEnum<FlagIndicator>.Parse(folderData.DefaultFlagIndicator);
            }

            // Descriptions are built in order with one shared builder and stored as a read-only
            // wrapper, so entries cannot be added or removed through the folder's property. A null
            // list leaves the property untouched.
            if (folderData.FlagDescriptions != null)
            {
                List<FlagDescription> flagDescriptions = new List<FlagDescription>();
                FlagDescriptionBuilder flagBuild = new FlagDescriptionBuilder();
                foreach (FlagDescriptionData desc in folderData.FlagDescriptions)
                {
                    flagDescriptions.Add(flagBuild.BuildDomainObject(desc));
                }
                folder.FlagDescriptions = flagDescriptions.AsReadOnly();
            }

            folder.IsFlagUsed = folderData.IsFlagUsed;
            // Creation and last-edit info each pair a user id with its timestamp through
            // BuildModificationInfo.
            folder.Created = this.BuildModificationInfo(folderData.CreateId, folderData.CreateDateTime);
            folder.LastModified = this.BuildModificationInfo(folderData.LastEditId, folderData.LastEditDateTime);

            // Definitions are built only when the list has at least one item, so a null list and
            // an empty list both leave the property as the folder had it.
            if(folderData.AdditionalFieldDefinitions!=null && folderData.AdditionalFieldDefinitions.Count>0)
            {
                folder.AdditionalFieldDefinitions = BuildAdditionalFieldDefinitions(folderData.AdditionalFieldDefinitions);
            }

            folder.MarkLoaded();
        }


        /// <summary>
        /// A fresh ContactAdditionalFieldDefinitionBuilder is made for each item, and its result is
        /// cast to ContactAdditionalFieldDefinition. The cast throws InvalidCastException if a
        /// different type comes back. Results are added through InternalList in input order.
        /// </summary>
        private IList<ContactAdditionalFieldDefinition> BuildAdditionalFieldDefinitions(List<ContactAdditionalFieldDefinitionData> dataFields)
        {
            DomainObjectList<ContactAdditionalFieldDefinition> fields = new DomainObjectList<ContactAdditionalFieldDefinition>();

            foreach(ContactAdditionalFieldDefinitionData item in dataFields)
            {
                ContactAdditionalFieldDefinitionBuilder builder = new ContactAdditionalFieldDefinitionBuilder();
                fields.InternalList.Add((ContactAdditionalFieldDefinition)builder.BuildDomainObject(item));
            }

            return fields;
        }

        /// <summary>
        /// Builds a <see cref="FolderData"/> transport data object from a <see cref="Folder"/> domain object.
        /// </summary>
        /// <param name="source"><see cref="Folder"/> domain object to build from.</param>
        /// <returns><see cref="FolderData"/> transport object built from a folder domain object.</returns>
        public FolderData BuildTransportObject(Folder source)
        {
            // Id is sent only when the folder has one, so a folder without an id goes out with no
            // id.
            FolderData folderData = new FolderData();
            if (source.Id != null)
            {
                folderData.Id = source.Id.ToString();
            }
            folderData.Name = source.Name;
            folderData.Description = source.Description;
            // FolderType is read without a null check, so a folder must have a type before it is
            // converted.
            folderData.FolderTypeId = source.FolderType.Id.ToString();

            // Owner precedence: the folder's own owner first, then the proxy user while the
            // connection acts as a proxy, then the current user. For example, a folder with no
            // owner built while acting as a proxy is sent as owned by the proxy user.
            if (source.Owner != null)
            {
                folderData.OwnerId = source.Owner.Id.ToString();
            }
            else if (Connection.IsActingAsProxy)
            {
                folderData.OwnerId = this.Connection.CurrentProxyUser.Id.ToString();
            }
            else
            {
                folderData.OwnerId = Connection.CurrentUser.Id.ToString();
            }

            // Contact type details are sent only when present, and the contact type id only when
            // that is set; the other values are copied as they are.
            if (source.ContactTypeInformation != null)
            {
                folderData.ContactTypeExtended = new ContactTypeExtendedData();
                if (source.ContactTypeInformation.ContactTypeId != null)
                {
                    folderData.ContactTypeExtended.ContactTypeId = source.ContactTypeInformation.ContactTypeId.ToString();
                }
                folderData.ContactTypeExtended.DisplayOrder = source.ContactTypeInformation.DisplayOrder;
                folderData.ContactTypeExtended.IsAvailableOnNew = source.ContactTypeInformation.IsAvailableOnNew;
                folderData.ContactTypeExtended.PluralName = source.ContactTypeInformation.PluralName;
                folderData.ContactTypeExtended.SingularName = source.ContactTypeInformation.SingularName;
                folderData.ContactTypeExtended.AutomaticallySyncAppointments = source.ContactTypeInformation.AutomaticallySyncAppointments;
            }

            // Undefined is replaced by BothAllowed, so Undefined is never sent; any other value
            // goes out as its member name.
            if (source.PersonCompanyAllowed == PersonCompanyAllowedIndicator.Undefined)
            {
                folderData.PersonCompanyAllowed = PersonCompanyAllowedIndicator.BothAllowed.ToString();
            }
            else
            {
                folderData.PersonCompanyAllowed = source.PersonCompanyAllowed.ToString();
            }
            
            folderData.IsFrequentlyUsed = source.IsFrequentlyUsed;
            folderData.IsDataChangeManagementApplied = source.DCMApplies;
            folderData.IsDataChangeManagementConfigured = source.DCMConfigured;
            folderData.FlagDescription = source.FlagDescription;
            folderData.IsInitiallyFlagged = source.IsInitiallyFlagged;
            folderData.IsAudited = source.IsAudited;
            folderData.IsEnterpriseFolder = source.IsEnterpriseFolder;           
            folderData.IsFlagUsed = source.IsFlagUsed;
            // UpdateAction holds the text of the folder's PendingAction, the same convention the
            // other builders use for their transport objects.
            folderData.UpdateAction = source.PendingAction.ToString();

            return folderData;
        }

        #endregion
    }
}
