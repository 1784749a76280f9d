/*
 * Converts folder access rights in both directions. The transport form is a FolderAccessRightsData
 * whose list holds one entry per accessor, each with a user-grouping accessor and a flags object.
 * The domain form is a list of FolderAccessRights. Inbound, each entry's accessor id and grouping
 * type are parsed, and its flags are expanded by the static BuildFolderAccessDomainObject into a
 * FolderRights split into contact-data, folder-management and top-level permissions. Outbound,
 * BuildTransportObject reverses this, flattening each FolderRights back into one flags object
 * through BuildFolderAccessTransport. The static flag converters take everything from their
 * argument, so they also serve single-user rights through BuildUserFolderAccessDomainObject.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Both directions map entry by entry with no merging or sorting, so input order is kept and
    /// duplicate accessors stay duplicates in the output.
    /// </summary>
    internal class FolderAccessRightsBuilder : Builder, IFolderAccessRightsBuilder
    {
        #region IBuilder<FolderAccessRightsData,IList<FolderAccessRights>> Members

        /// <summary>
        /// Walks AccessRightsList in order and returns one FolderAccessRights per entry; an empty
        /// list gives an empty result. The list is enumerated without a null check, so the
        /// transport object must carry a list, even an empty one.
        /// </summary>
        public IList<FolderAccessRights> BuildDomainObject(FolderAccessRightsData folderAccessRightsData)
        {
            IList<FolderAccessRights> accessorList = new List<FolderAccessRights>();
            FolderAccessRights access;
            foreach (FolderAccessorWithFlagsData accessor in folderAccessRightsData.AccessRightsList)
            {
                // A new instance is created on every pass even though the variable is declared
                // outside the loop, so each list element is a distinct object.
                access = new FolderAccessRights();

                // A null EntityId leaves AccessorId at the FolderAccessRights default instead of
                // being parsed, so an accessor entry without an entity id still produces a domain
                // entry.
                if (accessor.UserGroupingAccessor.EntityId != null)
                    access.AccessorId = DomainId.Parse(accessor.UserGroupingAccessor.EntityId);

                // The third argument makes the match case-insensitive, so text that differs from a
                // UserGroupingType member name only in letter case maps to that member. Null or
                // text naming no member throws instead of falling back to a default.
                access.UserGroupingType = (UserGroupingType)Enum.Parse(typeof(UserGroupingType), accessor.UserGroupingAccessor.Type, true);
                // Uses the same static converter as the per-user path, so folder-level and
                // user-level flags follow one null-to-false rule.
                access.Access = FolderAccessRightsBuilder.BuildFolderAccessDomainObject(accessor.AccessFlags);
                accessorList.Add(access);
            }

            return accessorList;
        }

        /// <summary>
        /// For a null or empty source, the returned FolderAccessRightsData has no AccessRightsList
        /// assigned here; a list is created only when there is at least one rights entry to send.
        /// </summary>
        public FolderAccessRightsData BuildTransportObject(IList<FolderAccessRights> source)
        {
            FolderAccessRightsData folderAccessRightsData = new FolderAccessRightsData();
            if (source != null && source.Count > 0)
            {
                folderAccessRightsData.AccessRightsList = new List<FolderAccessorWithFlagsData>();
                FolderAccessorWithFlagsData accessRightsData;
                foreach (FolderAccessRights accessRights in source)
                {
                    accessRightsData = new FolderAccessorWithFlagsData();
                    accessRightsData.AccessFlags = BuildFolderAccessTransport(accessRights.Access);
                    // Type goes out as the enum member name, which the case-insensitive inbound
                    // parse reads back. AccessorId.ToString() is called without a null check, so
                    // every outbound entry must have an AccessorId set.
                    accessRightsData.UserGroupingAccessor =
                        new UserGroupingData
                        {
                            Type = accessRights.UserGroupingType.ToString(),
                            EntityId = accessRights.AccessorId.ToString()
                        };

                    folderAccessRightsData.AccessRightsList.Add(accessRightsData);
                }
            }

            return folderAccessRightsData;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Reads only UserFolderAccessFlags from the user-specific rights and delegates, so a
        /// user's rights are expanded exactly like a folder accessor's flags.
        /// </summary>
        public static FolderRights BuildUserFolderAccessDomainObject(UserFolderAccessRightsData transportRights)
        {
            FolderRights userAccess = BuildFolderAccessDomainObject(transportRights.UserFolderAccessFlags);
            return userAccess;
        }

        /// <summary>
        /// Each nullable transport flag becomes a plain bool through GetValueOrDefault, so a flag
        /// the transport left unset reads as false. For example, IsReadAllowed null gives false,
        /// and IsReadAllowed true gives true.
        /// </summary>
        public static FolderRights BuildFolderAccessDomainObject(FolderAccessFlagsData transportFlags)
        {
            // ContactData and FolderManagement use nested object initializers without new, which
            // in C# set properties on the instances FolderRights already holds. The FolderRights
            // constructor must therefore have created those sub-objects, or these assignments
            // throw NullReferenceException.
            FolderRights domainAccess = new FolderRights
            {
                ContactData =
                    {
                        IsAddActivitiesAllowed=transportFlags.IsAddActivitiesAllowed.GetValueOrDefault(),
                        IsAddAddressesAllowed=transportFlags.IsAddAddressesAllowed.GetValueOrDefault(),
                        IsAddClassificationsAllowed=transportFlags.IsAddClassificationsAllowed.GetValueOrDefault(),
                        IsAddElectronicAddressesAllowed=transportFlags.IsAddElectronicAddressesAllowed.GetValueOrDefault(),
                        IsAddPhonesAllowed=transportFlags.IsAddPhonesAllowed.GetValueOrDefault(),
                        IsAddRelatedContactsAllowed=transportFlags.IsAddRelatedContactsAllowed.GetValueOrDefault(),
                        IsDeleteActivitiesAllowed=transportFlags.IsDeleteActivitiesAllowed.GetValueOrDefault(),
                        IsDeleteAddressesAllowed=transportFlags.IsDeleteAddressesAllowed.GetValueOrDefault(),
                        IsDeleteClassificationsAllowed=transportFlags.IsDeleteClassificationsAllowed.GetValueOrDefault(),
                        IsDeleteElectronicAddressesAllowed=transportFlags.IsDeleteElectronicAddressesAllowed.GetValueOrDefault(),
                        IsDeletePhonesAllowed=transportFlags.IsDeletePhonesAllowed.GetValueOrDefault(),
                        IsDeleteRelatedContactsAllowed=transportFlags.IsDeleteRelatedContactsAllowed.GetValueOrDefault(),
                        IsEditActivitiesAllowed=transportFlags.IsEditActivitiesAllowed.GetValueOrDefault(),
                        IsEditAdditionalFieldsAllowed=transportFlags.IsEditAdditionalFieldsAllowed.GetValueOrDefault(),
                        IsEditAddressesAllowed=transportFlags.IsEditAddressesAllowed.GetValueOrDefault(),
                        IsEditCompanyAssocationAllowed=transportFlags.IsEditCompanyAssocationAllowed.GetValueOrDefault(),
                        IsEditContactNameAllowed=transportFlags.IsEditContactNameAllowed.GetValueOrDefault(),
                        IsEditElectronicAddressesAllowed=transportFlags.IsEditElectronicAddressesAllowed.GetValueOrDefault(),
                        IsEditNotesAllowed=transportFlags.IsEditNotesAllowed.GetValueOrDefault(),
                        IsEditPhonesAllowed=transportFlags.IsEditPhonesAllowed.GetValueOrDefault(),
                        IsEditRelatedContactsAllowed=transportFlags.IsEditRelatedContactsAllowed.GetValueOrDefault()
                    },
                FolderManagement =
                    {
                        IsAddAdditionalFieldDefinitionsAllowed=transportFlags.IsAddAdditionalFieldDefinitionsAllowed.GetValueOrDefault(),
                        IsAddClassificationDefinitionsAllowed=transportFlags.IsAddClassificationDefinitionsAllowed.GetValueOrDefault(),
                        IsDeleteAdditionalFieldDefinitionsAllowed=transportFlags.IsDeleteAdditionalFieldDefinitionsAllowed.GetValueOrDefault(),
                        IsDeleteClassificationDefinitionsAllowed=transportFlags.IsDeleteClassificationDefinitionsAllowed.GetValueOrDefault(),
                        IsEditAdditionalFieldDefinitionsAllowed=transportFlags.IsEditAdditionalFieldDefinitionsAllowed.GetValueOrDefault(),
                        IsEditClassificationDefinitionsAllowed=transportFlags.IsEditClassificationDefinitionsAllowed.GetValueOrDefault(),
                        IsEditFolderNameAndSettingsAllowed=transportFlags.IsEditFolderNameAndSettingsAllowed.GetValueOrDefault()
                    },
                IsAddContactAllowed=transportFlags.IsAddContactAllowed.GetValueOrDefault(),
                IsClearFlagAllowed=transportFlags.IsClearFlagAllowed.GetValueOrDefault(),
                IsDeleteContactAllowed=transportFlags.IsDeleteContactAllowed.GetValueOrDefault(),
                IsFolderAdministrationAllowed=transportFlags.IsFolderAdministrationAllowed.GetValueOrDefault(),
                IsLinkFromAllowed=transportFlags.IsLinkFromAllowed.GetValueOrDefault(),
                IsLinkIntoAllowed=transportFlags.IsLinkIntoAllowed.GetValueOrDefault(),
                IsReadAllowed = transportFlags.IsReadAllowed.GetValueOrDefault(),
                IsSetFlagAllowed=transportFlags.IsSetFlagAllowed.GetValueOrDefault()
            };

            return domainAccess;
        }

        /// <summary>
        /// Inverse of the domain converter: each bool is copied into its matching transport flag,
        /// so every flag is sent explicitly, even when false. A round trip therefore turns a null
        /// transport flag into an explicit false.
        /// </summary>
        public static FolderAccessFlagsData BuildFolderAccessTransport(FolderRights domainAccess)
        {
            // The properties are listed in a different order than in the domain converter, but
            // each flag is read from the same group it is written to on the way in: ContactData,
            // FolderManagement or the FolderRights top level.
            FolderAccessFlagsData folderAccessFlagsData =
                new FolderAccessFlagsData
                {
                    IsAddActivitiesAllowed = domainAccess.ContactData.IsAddActivitiesAllowed,
                    IsAddAddressesAllowed = domainAccess.ContactData.IsAddAddressesAllowed,
                    IsEditNotesAllowed = domainAccess.ContactData.IsEditNotesAllowed,
                    IsEditPhonesAllowed = domainAccess.ContactData.IsEditPhonesAllowed,
                    IsEditRelatedContactsAllowed = domainAccess.ContactData.IsEditRelatedContactsAllowed,
                    IsAddClassificationsAllowed = domainAccess.ContactData.IsAddClassificationsAllowed,
                    IsAddElectronicAddressesAllowed = domainAccess.ContactData.IsAddElectronicAddressesAllowed,
                    IsAddPhonesAllowed = domainAccess.ContactData.IsAddPhonesAllowed,
                    IsAddRelatedContactsAllowed = domainAccess.ContactData.IsAddRelatedContactsAllowed,
                    IsClearFlagAllowed = domainAccess.IsClearFlagAllowed,
                    IsDeleteActivitiesAllowed = domainAccess.ContactData.IsDeleteActivitiesAllowed,
                    IsDeleteClassificationsAllowed = domainAccess.ContactData.IsDeleteClassificationsAllowed,
                    IsDeleteContactAllowed = domainAccess.IsDeleteContactAllowed,
                    IsDeleteElectronicAddressesAllowed =
                        domainAccess.ContactData.IsDeleteElectronicAddressesAllowed,
                    IsDeletePhonesAllowed = domainAccess.ContactData.IsDeletePhonesAllowed,
                    IsDeleteRelatedContactsAllowed = domainAccess.ContactData.IsDeleteRelatedContactsAllowed,
                    IsEditActivitiesAllowed = domainAccess.ContactData.IsEditActivitiesAllowed,
                    IsEditAdditionalFieldsAllowed = domainAccess.ContactData.IsEditAdditionalFieldsAllowed,
                    IsEditAddressesAllowed = domainAccess.ContactData.IsEditAddressesAllowed,
                    IsEditCompanyAssocationAllowed = domainAccess.ContactData.IsEditCompanyAssocationAllowed,
                    IsEditContactNameAllowed = domainAccess.ContactData.IsEditContactNameAllowed,
                    IsEditElectronicAddressesAllowed =
                        domainAccess.ContactData.IsEditElectronicAddressesAllowed,
                    IsDeleteAddressesAllowed = domainAccess.ContactData.IsDeleteAddressesAllowed,
                    IsAddAdditionalFieldDefinitionsAllowed =
                        domainAccess.FolderManagement.IsAddAdditionalFieldDefinitionsAllowed,
                    IsAddClassificationDefinitionsAllowed =
                        domainAccess.FolderManagement.IsAddClassificationDefinitionsAllowed,
                    IsDeleteAdditionalFieldDefinitionsAllowed =
                        domainAccess.FolderManagement.IsDeleteAdditionalFieldDefinitionsAllowed,
                    IsDeleteClassificationDefinitionsAllowed =
                        domainAccess.FolderManagement.IsDeleteClassificationDefinitionsAllowed,
                    IsEditAdditionalFieldDefinitionsAllowed =
                        domainAccess.FolderManagement.IsEditAdditionalFieldDefinitionsAllowed,
                    IsEditClassificationDefinitionsAllowed =
                        domainAccess.FolderManagement.IsEditClassificationDefinitionsAllowed,
                    IsEditFolderNameAndSettingsAllowed =
                        domainAccess.FolderManagement.IsEditFolderNameAndSettingsAllowed,
                    IsAddContactAllowed = domainAccess.IsAddContactAllowed,
                    IsFolderAdministrationAllowed = domainAccess.IsFolderAdministrationAllowed,
                    IsLinkFromAllowed = domainAccess.IsLinkFromAllowed,
                    IsLinkIntoAllowed = domainAccess.IsLinkIntoAllowed,
                    IsReadAllowed = domainAccess.IsReadAllowed,
                    IsSetFlagAllowed = domainAccess.IsSetFlagAllowed
                };
            return folderAccessFlagsData;
        }
        #endregion


    }
}
