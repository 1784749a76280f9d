using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq;
using System.Net.Sockets;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects.AccountPlans;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// This class contains business rules about the security system within InterAction.
    /// It does not manage an individual security object.
    /// </summary>
    public class SecurityManager : BaseManager
    {
        #region Constructors

        internal SecurityManager() : this(null)
        {
        }

        internal SecurityManager(Connection connection)
            : base(connection)
        {
            // Every sub-manager shares this manager's connection, so their cached lookups go
            // through the same connection caches.
            this.Folders = new FolderSecurityManager(connection);
            this.Contacts = new ContactSecurityManager(connection);
            this.Activities = new ActivitySecurityManager(connection);
            this.Projects = new ProjectSecurityManager(connection);
        }

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Subordinate manager designated to manage Folder-based security.
        /// </summary>
        public FolderSecurityManager Folders { get; internal set; }

        /// <summary>
        /// Subordinate manager designated to manage Contact-based security.
        /// </summary>
        public ContactSecurityManager Contacts { get; internal set; }

        /// <summary>
        /// Subordinate manager designated to manage Activity-based security.
        /// </summary>
        public ActivitySecurityManager Activities { get; internal set; }

        /// <summary>
        /// Subordinate manager designated to manage Project-based security.
        /// </summary>
        public ProjectSecurityManager Projects { get; internal set; }
        
        /// <summary>
        /// Retrieve contact list folder rights based on the folder Id for the user.
        /// </summary>
        /// <param name="folderId">The id the folder.</param>
        /// <returns>The access rights to the requested folder..</returns>
        public UserFolderAccessRights RetrieveMyAccessRights(DomainId folderId)
        {
            // Results come from the folder-rights cache; on a miss the cache uses
            // FindFolderRightsForFolderRightsCache to load them. Only the first match is used, and
            // null means no rights entry, which every caller treats as no access.
            IList<UserFolderAccessRightsInternal> result = CurrentConnection.FolderRightsCache.FindDomainObjects(
                new FolderRightsSearchCriteria()
                {
                    Id = folderId
                },
                CurrentConnection,
                CurrentConnection.Folders.FindFolderRightsForFolderRightsCache);

            if (result != null && result.Count > 0)
            {
                var userAccessRight = new UserFolderAccessRights
                { 
                    InternalUserFolderAccessRights = result[0]
                };

                return userAccessRight;
            }

            return null;
        }

        /// <summary>
        /// Retrieve all contact list folder rights for the user.
        /// </summary>
        public IList<UserFolderAccessRights> RetrieveMyAccessRights()
        {
            // Empty search criteria ask the cache for every folder the user has rights to. The
            // result is enumerated without a null check, so it must never be null.
            IList<UserFolderAccessRightsInternal> internalVersion = CurrentConnection.FolderRightsCache.FindDomainObjects(
                new FolderRightsSearchCriteria(),
                CurrentConnection,
                CurrentConnection.Folders.FindFolderRightsForFolderRightsCache);

            IList<UserFolderAccessRights> publicVersion = new List<UserFolderAccessRights>();

            foreach (UserFolderAccessRightsInternal item in internalVersion)
            {
                var accessRights = new UserFolderAccessRights();
                accessRights.InternalUserFolderAccessRights = item;
                publicVersion.Add(accessRights);
            }

            return publicVersion;
        }

        /// <summary>
        /// Retrieve project access rights based on the project Id for the user.
        /// </summary>
        /// <param name="projectId">The id the project.</param>
        /// <returns>The access rights for the current user to the requested project.</returns>
        public MyProjectAccessRights RetrieveMyProjectAccessRights(
            DomainId projectId)
        {
            // This is a one-id search so the single and list lookups share the same cache path. An
            // empty result gives null.
            ProjectSecuritySearchCriteria searchCriteria =
                new ProjectSecuritySearchCriteria();
            searchCriteria.ProjectIds = new List<DomainId>();
            searchCriteria.ProjectIds.Add(projectId);

            IList<MyProjectAccessRights> result =
                RetrieveMyProjectAccessRights(searchCriteria);

            if (result != null && result.Count > 0)
                return result[0];

            return null;
        }

        /// <summary>
        /// Retrieve my access rights by project id.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>The access rights for the current user to the requested projects.</returns>
        public IList<MyProjectAccessRights> RetrieveMyProjectAccessRights(
            ProjectSecuritySearchCriteria searchCriteria)
        {
            // The cache is given a null loader here, so its own configuration decides how misses
            // are filled.
            return CurrentConnection.ProjectAccessRightsCache.FindDomainObjects(
                searchCriteria, CurrentConnection, null);
        }

        /// <summary>
        /// This is the server call used to fill the project rights cache. A non-success error code
        /// is logged and raised as DotNetAPIException, while communication failures are passed to
        /// HandleException and rethrown unchanged.
        /// </summary>
        internal IList<MyProjectAccessRights> RetrieveMyProjectAccessRightsForCache(
            ProjectSecuritySearchCriteria searchCriteria)
        {
            try
            {
                ProjectProxy projectProxy = new ProjectProxy(Connection.RESTAPIUrl);
                FindMyProjectSecurityResponse response =
                    projectProxy.FindMyProjectSecurity(CurrentConnection,
                        searchCriteria.BuildTransportQueryFields());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(),
                            new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);

                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // Warnings are checked only after a success code, so an error response never
                // reaches this line.
                CheckForSystemWarnings(response);

                IList<MyProjectAccessRights> projectAccessRights =
                    PopulateAccessRightsFromTransportList(response.MyProjectAccessRights);

                return projectAccessRights;
            }
            catch (FaultException exception)
            {
                HandleException(exception);

                throw;
            }
            catch (SocketException exception)
            {
                HandleException(exception);

                throw;
            }
            catch (CommunicationException exception)
            {
                HandleException(exception);

                throw;
            }
        }

        private IList<MyProjectAccessRights>
            PopulateAccessRightsFromTransportList(List<ZalsaRen.InterAction.API.Transport.Objects.MyProjectAccessRightsData> accessRightsData)
        {
            MyProjectAccessRightsBuilder projectAccessRightsBuilder =
                CurrentConnection.BuilderFactory.GetMyProjectAccessRightsBuilder();

            IList<MyProjectAccessRights> projectAccessRights =
                new List<MyProjectAccessRights>();

            // accessRightsData is enumerated without a null check, so a successful response must
            // carry a list, even an empty one.
            foreach (var item in accessRightsData)
            {
                projectAccessRights.Add(projectAccessRightsBuilder.BuildDomainObject(item));
            }

            return projectAccessRights;
        }

        internal void ResetManagerLevelSecurityProperties()
        {
            // Only the project manager holds manager-level cached state; the other sub-managers
            // have none to clear.
            this.Projects.ResetProjectManagerLevelSecurityProperties();
        }

        #endregion

        /// <summary>
        /// This subordiate class contains business rules about the security system within InterAction.
        /// It does not manage an individual folder-based security object.
        /// </summary>
        public class FolderSecurityManager : BaseManager
        {
            #region Constructors

            #region Constructors

            internal FolderSecurityManager() : this(null)
            {
            }

            internal FolderSecurityManager(Connection connection)
                : base(connection)
            {
            }

            #endregion 

            #endregion

            #region Public Methods

            /// <summary>
            /// Can the current user can add a folder of this type?
            /// </summary>
            /// <param name="folderType">The folder type.</param>
            /// <returns>true if client can add folder.</returns>
            public bool CanAddFolder(FolderType folderType)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                FolderType.UserFolderTypeAccessRights folderTypeAccessRights = folderType
                    .GetMyUserFolderTypeAccessRights(CurrentConnection);

                return folderTypeAccessRights != null
                    && folderTypeAccessRights.CanAddFolder;
            }

            /// <summary>
            /// Can the current user edit the name and settings on this folder?
            /// </summary>
            /// <param name="folder">The folder.</param>
            /// <returns>true if client can edit folder name and settings.</returns>
            public bool CanEditNameAndSettings(Folder folder)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                    .RetrieveMyAccessRights(folder.Id);

                return accessRights != null
                    && accessRights.FolderRights.FolderManagement.IsEditFolderNameAndSettingsAllowed;
            }

            /// <summary>
            /// Can the current user edit the folder type?
            /// </summary>
            /// <param name="folder">The folder.</param>
            /// <param name="folderType">The folder type.</param>
            /// <returns>true if client can edit folder type.</returns>
            public bool CanEditFolderType(Folder folder, FolderType folderType)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                return folder.FolderType != null
                    && folder.FolderType.FolderClass != null
                    && folder.FolderType.FolderClass.Equals(folderType.FolderClass)
                    && CanAddFolder(folderType);
            }

            /// <summary>
            /// Can the current user edit who is the owner of this folder?
            /// </summary>
            /// <param name="folder">The folder.</param>
            /// <returns>true if client can edit folder owner.</returns>
            public bool CanEditFolderOwner(Folder folder)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                    .RetrieveMyAccessRights(folder.Id);

                return accessRights != null
                    && accessRights.FolderRights.IsFolderAdministrationAllowed;
            }

            /// <summary>
            /// Can the current user delete this folder?
            /// </summary>
            /// <param name="folder">The folder.</param>
            /// <returns>true if client can delete folder.</returns>
            public bool CanDelete(Folder folder)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                    .RetrieveMyAccessRights(folder.Id);

                return accessRights != null
                    && accessRights.CanDeleteFolder;
            }

            #endregion
        }

        /// <summary>
        /// This subordinate class designated to manage Contact-based security
        /// from within SecurityManager.
        /// </summary>
        public class ContactSecurityManager : BaseManager
        {
            #region Constructors

            internal ContactSecurityManager() : this(null)
            {
            }

            internal ContactSecurityManager(Connection connection)
                : base(connection)
            {
            }

            #endregion

            #region Public Methods
            
            #region Contact

            /// <summary>
            /// Can the current user add a contact to this folder?
            /// </summary>
            /// <param name="folder">The folder.</param>
            /// <returns>true if client can add contacts to folder.</returns>
            public bool CanAddContact(Folder folder)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                    .RetrieveMyAccessRights(folder.Id);

                return accessRights != null
                    && accessRights.FolderRights.IsAddContactAllowed;
            }

            /// <summary>
            /// Can the current user link the given contact into this folder?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <param name="linkIntoFolder">The folder to link contact into.</param>
            /// <returns>true if client can link contact into folder.</returns>
            public bool CanLinkContactIntoFolder(Contact contact, Folder linkIntoFolder)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                // A user-scoped contact cannot be linked and throws. A firm contact without a
                // source folder, or with rights missing on either folder, gives false.
                if (contact.UserFirmScope == UserFirmScopeIndicator.Firm)
                {
                    if (contact.FirmContactInformation.SourceFolder != null
                        && contact.FirmContactInformation.SourceFolder.Id != null)
                    {
                        UserFolderAccessRights linkFromFolderRights = CurrentConnection
                            .SecurityManager.RetrieveMyAccessRights(contact.FirmContactInformation.SourceFolder.Id);

                        UserFolderAccessRights linkIntoFolderRights = CurrentConnection
                            .SecurityManager.RetrieveMyAccessRights(linkIntoFolder.Id);

                        if (linkFromFolderRights != null
                            && linkIntoFolderRights != null)
                        {
                            // Linking needs both sides: the link-from right on the contact's
                            // source folder and the link-into right on the target folder.
                            if (linkFromFolderRights.FolderRights.IsLinkFromAllowed
                                && linkIntoFolderRights.FolderRights.IsLinkIntoAllowed)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                }

                return false;
            }

            /// <summary>
            /// Can the current user remove the given contact from this folder?
            /// </summary>
            /// <param name="contact">The contact to remove.</param>
            /// <param name="folder">The folder to remove contact from.</param>
            /// <returns>true if client can delete contact from folder</returns>
            public bool CanRemoveContactFromFolder(Contact contact, Folder folder)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                if (contact.UserFirmScope == UserFirmScopeIndicator.Firm)
                {
                    // We must delete the contact from the source folder.
                    if (contact.FirmContactInformation.SourceFolder.Equals(folder))
                    {
                        return false;
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                }

                UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                    .RetrieveMyAccessRights(folder.Id);

                return accessRights != null
                    && accessRights.FolderRights.IsDeleteContactAllowed;
            }
            #endregion

            #region APEs

            /// <summary>
            /// Can the current user add an address to this contact?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <returns>true if client can add address to contact.</returns>
            public bool CanAddAddress(Contact contact)
            {
                // The initial test returns true or false when it can decide alone, and null when
                // the folder rights must decide.
                ISecurityManagerInitialTest passWithConditions = new BasicAddAPEToFolderSecurityManagerInitialTest(CurrentConnection, contact);

                bool? determinedResult = passWithConditions.Execute();

                if (determinedResult.HasValue)
                {
                    return (bool)determinedResult;
                }

                // With no folder given, the rights come from the contact's source folder. The
                // overload that takes a folder checks that folder instead.
                UserFolderAccessRights accessRights = GetSourceFolderRightsFromFirmContactWithAccessRights(contact);

                return accessRights != null && accessRights.FolderRights.ContactData.IsAddAddressesAllowed;
            }
            
            /// <summary>
            /// Can the current user add an address to this folder for this contact?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <param name="folder">The folder.</param>
            /// <returns>true if client can add address to folder for contact.</returns>
            public bool CanAddAddress(Contact contact, Folder folder)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicAddAPEToFolderSecurityManagerInitialTest(CurrentConnection, contact);

                bool? determinedResult = passWithConditions.Execute();

                if (determinedResult.HasValue)
                {
                    return (bool)determinedResult;
                }

                UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                    .RetrieveMyAccessRights(folder.Id);

                return accessRights != null
                    && accessRights.FolderRights.ContactData.IsAddAddressesAllowed;
            }

            /// <summary>
            /// Can the current user add a phone to this contact?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <returns>true if client can add phone to contact.</returns>
            public bool CanAddPhone(Contact contact)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicAddAPEToFolderSecurityManagerInitialTest(CurrentConnection, contact);

                bool? determinedResult = passWithConditions.Execute();

                if (determinedResult.HasValue)
                {
                    return (bool)determinedResult;
                }

                UserFolderAccessRights accessRights = GetSourceFolderRightsFromFirmContactWithAccessRights(contact);

                return accessRights != null && accessRights.FolderRights.ContactData.IsAddPhonesAllowed;
            }

            /// <summary>
            /// Can the current user add a phone to this folder for this contact?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <param name="folder">The folder.</param>
            /// <returns>true if client can add phone to folder for contact.</returns>
            public bool CanAddPhone(Contact contact, Folder folder)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicAddAPEToFolderSecurityManagerInitialTest(CurrentConnection, contact);

                bool? determinedResult = passWithConditions.Execute();

                if (determinedResult.HasValue)
                {
                    return (bool)determinedResult;
                }

                UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                    .RetrieveMyAccessRights(folder.Id);

                return accessRights != null
                    && accessRights.FolderRights.ContactData.IsAddPhonesAllowed;
            }

            /// <summary>
            /// Can the current user add an electronic address to this contact?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <returns>true if client can add electronic address to contact.</returns>
            public bool CanAddElectronicAddress(Contact contact)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicAddAPEToFolderSecurityManagerInitialTest(CurrentConnection, contact);

                bool? determinedResult = passWithConditions.Execute();

                if (determinedResult.HasValue)
                {
                    return (bool)determinedResult;
                }

                UserFolderAccessRights accessRights = GetSourceFolderRightsFromFirmContactWithAccessRights(contact);

                return accessRights != null
                    && accessRights.FolderRights.ContactData.IsAddElectronicAddressesAllowed;
            }

            /// <summary>
            /// Can the current user add an electronic address to this folder for this contact?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <param name="folder">The folder.</param>
            /// <returns>true if client can add electronic address to folder for contact.</returns>
            public bool CanAddElectronicAddress(Contact contact, Folder folder)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicAddAPEToFolderSecurityManagerInitialTest(CurrentConnection, contact);

                bool? determinedResult = passWithConditions.Execute();

                if (determinedResult.HasValue)
                {
                    return (bool)determinedResult;
                }

                UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                    .RetrieveMyAccessRights(folder.Id);

                return accessRights != null
                    && accessRights.FolderRights.ContactData.IsAddElectronicAddressesAllowed;
            }

            #endregion

            #region Relationship

            /// <summary>
            /// Can the current user add a generic relationship between the given contacts?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <param name="relatedContact">The related contact.</param>
            /// <param name="relationshipType">The type of relationship.</param>
            /// <returns>true if client can add a relationship between contacts.</returns>
            public bool CanAddRelationship(
                Contact contact, Contact relatedContact, RelationshipType relationshipType)
            {
                // Passed() is used here while most checks compare Execute() to true. Both
                // short-circuit for admins.
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Passed() == true)
                {
                    return true;
                }

                // The "manual" relationships we are NOT going to check rights with are
                // "Knows" and "Strategic".
                //
                if (relationshipType.Id == InterActionConstants.RelationshipTypeId.Knows
                    || relationshipType.Id == InterActionConstants.RelationshipTypeId.KnownBy
                    || relationshipType.Id == InterActionConstants.RelationshipTypeId.Strategic
                    || relationshipType.Id == InterActionConstants.RelationshipTypeId.StrategicIncluded)
                {
                    throw new InvalidOperationException();
                }

                // Both contacts must be firm-scoped; any user-scoped contact throws. Missing
                // source folders on either side fall through to false.
                if (contact.UserFirmScope == UserFirmScopeIndicator.Firm
                    && relatedContact.UserFirmScope == UserFirmScopeIndicator.Firm)
                {
                    if (contact.FirmContactInformation.SourceFolder != null
                        && contact.FirmContactInformation.SourceFolder.Id != null
                        && relatedContact.FirmContactInformation.SourceFolder != null
                        && relatedContact.FirmContactInformation.SourceFolder.Id != null)
                    {
                        UserFolderAccessRights myContactsFolderRights = CurrentConnection
                            .SecurityManager.RetrieveMyAccessRights(contact.FirmContactInformation.SourceFolder.Id);

                        UserFolderAccessRights myRelatedContactsFolderRights = CurrentConnection
                            .SecurityManager.RetrieveMyAccessRights(relatedContact.FirmContactInformation.SourceFolder.Id);

                        if (myContactsFolderRights != null
                            && myRelatedContactsFolderRights != null
                            && myContactsFolderRights.FolderRights.ContactData.IsAddRelatedContactsAllowed
                            && myRelatedContactsFolderRights.FolderRights.ContactData.IsAddRelatedContactsAllowed)
                        {
                            // Folder rights on both sides are necessary but not enough: the user
                            // must also belong to the relationship type's permission group.
                            IList<Group> myGroups = CurrentConnection.Groups.FindMyGroups();

                            bool doIBelongToPermissionGroup = false;

                            foreach (Group item in myGroups)
                            {
                                if (item.Id.Equals(relationshipType.PermissionGroup.Id))
                                {
                                    doIBelongToPermissionGroup = true;
                                    break;
                                }
                            }

                            return doIBelongToPermissionGroup;
                        }
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                }

                return false;
            }

            /// <summary>
            /// Can the current user add a knows relationship between the given contacts?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <param name="relatedContact">The related contact.</param>
            /// <returns>true if client can add knows relation ship.</returns>
            public bool CanAddKnowsRelationship(Contact contact, Contact relatedContact)
            {
                return CanModifyKnowsRelationship(contact, relatedContact);
            }

            /// <summary>
            /// Can the current user add a strategic relationship between the given contacts?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <param name="relatedContact">The related contact.</param>
            /// <returns>true if client can add strategic relationship.</returns>
            public bool CanAddStrategicRelationship(Contact contact, Contact relatedContact)
            {
                // Strategic relationships go through the same rule as knows relationships.
                return CanModifyKnowsRelationship(contact, relatedContact);
            }

            #endregion

            #region Items by Id

            /// <summary>
            /// Can the current user edit this address?
            /// </summary>
            /// <param name="address">The address.</param>
            /// <returns>true if client can edit address.</returns>
            public bool CanEdit(Address address)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(CurrentConnection, address);

                bool? completelyDetermined = passWithConditions.Execute();

                if (completelyDetermined != null)
                {
                    return (bool)completelyDetermined;
                }

                UserFolderAccessRights sourceFolderRights = RetrieveSourceFolderRightsFromLocator(address.Folder, address.OwningContactId);

                if (sourceFolderRights != null)
                {
                    return CanEditOrDeleteAPEs(address, () => sourceFolderRights.FolderRights.ContactData.IsEditAddressesAllowed);
                }

                return false;
            }

            /// <summary>
            /// Can the current user edit this phone?
            /// </summary>
            /// <param name="phone">The phone.</param>
            /// <returns>true if client can edit phone.</returns>
            public bool CanEdit(Phone phone)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(CurrentConnection, phone);

                bool? completelyDetermined = passWithConditions.Execute();

                if (completelyDetermined != null)
                {
                    return (bool)completelyDetermined;
                }

                UserFolderAccessRights sourceFolderRights = RetrieveSourceFolderRightsFromLocator(phone.Folder, phone.OwningContactId);

                if (sourceFolderRights != null)
                {
                    return CanEditOrDeleteAPEs(phone, () => sourceFolderRights.FolderRights.ContactData.IsEditPhonesAllowed);
                }

                return false;
            }

            /// <summary>
            /// Can the current user edit this electronic address?
            /// </summary>
            /// <param name="electronicAddress">The electronic address.</param>
            /// <returns>true if client can edit electronic address.</returns>
            public bool CanEdit(ElectronicAddress electronicAddress)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(CurrentConnection, electronicAddress);

                bool? completelyDetermined = passWithConditions.Execute();

                if (completelyDetermined != null)
                {
                    return (bool)completelyDetermined;
                }

                UserFolderAccessRights sourceFolderRights = RetrieveSourceFolderRightsFromLocator(electronicAddress.Folder, electronicAddress.OwningContactId);

                if (sourceFolderRights != null)
                {
                    return CanEditOrDeleteAPEs(electronicAddress, () => sourceFolderRights.FolderRights.ContactData.IsEditElectronicAddressesAllowed);
                }

                return false;
            }

            /// <summary>
            /// Can the current user edit this additional field?
            /// </summary>
            /// <param name="additionalField">The additional field.</param>
            /// <returns>true if client can edit additional field.</returns>
            public bool CanEdit(ContactAdditionalField additionalField)
            {
                return CanEditOrDeleteAdditionalField(additionalField);
            }

            /// <summary>
            /// Can the current user edit this relationship?
            /// </summary>
            /// <param name="relationship">The relationship.</param>
            /// <returns>true if client can edit relationship.</returns>
            public bool CanEdit(Relationship relationship)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                // Knows and KnownBy follow the personal-contact rule. Every other type needs the
                // edit right in both contacts' source folders, and those lookups throw if a
                // contact has no source folder.
                if (relationship.RelationshipType.Id == InterActionConstants.RelationshipTypeId.Knows
                    || relationship.RelationshipType.Id == InterActionConstants.RelationshipTypeId.KnownBy)
                {
                    return CanModifyKnowsRelationship(relationship.Contact, relationship.RelatedContact);
                }
                else
                {
                    UserFolderAccessRights contactSourceFolderRights = GetSourceFolderRightsFromFirmContactWithAccessRights(
                        relationship.Contact);

                    UserFolderAccessRights relatedContactSourceFolderRights = GetSourceFolderRightsFromFirmContactWithAccessRights(
                        relationship.RelatedContact);

                    return contactSourceFolderRights != null && relatedContactSourceFolderRights != null
                        && contactSourceFolderRights.FolderRights.ContactData.IsEditRelatedContactsAllowed
                        && relatedContactSourceFolderRights.FolderRights.ContactData.IsEditRelatedContactsAllowed;
                }
            }

            /// <summary>
            /// Can the current user edit this phone extension?
            /// </summary>
            /// <param name="phone">The phone.</param>
            /// <returns>true if client can edit phone extension.</returns>
            public bool CanEditPhoneExtension(Phone phone)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(CurrentConnection, phone);

                bool? completelyDetermined = passWithConditions.Execute();

                if (completelyDetermined != null)
                {
                    return (bool)completelyDetermined;
                }

                UserFolderAccessRights sourceFolderRights = RetrieveSourceFolderRightsFromLocator(phone.Folder, phone.ContactId);

                if (sourceFolderRights != null)
                {
                    // Editing an extension is gated by the add-phones right, not the edit-phones
                    // right. It also resolves by ContactId where the other phone checks use
                    // OwningContactId.
                    return CanEditOrDeleteAPEs(phone, () => sourceFolderRights.FolderRights.ContactData.IsAddPhonesAllowed);
                }

                return false;
            }

            /// <summary>
            /// Can the current user edit the contact name/attributes?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <returns>true if client can edit contact name and attributes.</returns>
            public bool CanEditContact(Contact contact)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(CurrentConnection, contact);

                bool? completelyDetermined = passWithConditions.Execute();

                if (completelyDetermined != null)
                {
                    return (bool)completelyDetermined;
                }

                // A user-scoped contact is editable or deletable only if the current user can
                // fetch it as one of their own user contacts.
                if (contact.UserFirmScope == UserFirmScopeIndicator.User)
                {
                    return DoesUserContactExistInMyContacts(contact);
                }

                UserFolderAccessRights sourceFolderRights = GetSourceFolderRightsFromFirmContactWithAccessRights(
                    contact);

                if (sourceFolderRights != null)
                {
                    // The name edit is also allowed when data change management applies to the
                    // source folder, even without the name right.
                    return CanEditOrDeleteFirmContact(contact, () => sourceFolderRights.FolderRights.ContactData.IsEditContactNameAllowed
                        || sourceFolderRights.DataChangeManagementApplies);
                }

                return false;
            }

            /// <summary>
            /// Can the current user edit the company association?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <returns>true if client can edit company association.</returns>
            public bool CanEditCompanyAssociation(Contact contact)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                // Only firm-scoped persons are valid input; companies and user contacts throw.
                if (contact.UserFirmScope == UserFirmScopeIndicator.Firm
                    && contact is Person)
                {
                    Person person = (Person)contact;

                    ExternalSystemInformation esi = person.FirmContactInformation.ExternalSystemInformation;

                    // Here a nonzero Id also blocks the edit, but it is compared directly rather
                    // than through SingleId as in the other external-system checks.
                    if ((esi.Id != null && esi.Id != 0))
                    {
                        return false;
                    }

                    UserFolderAccessRights sourceFolderRights = CurrentConnection.SecurityManager
                        .RetrieveMyAccessRights(person.FirmContactInformation.SourceFolder.Id);

                    if (sourceFolderRights != null
                        && sourceFolderRights.FolderRights.ContactData.IsEditCompanyAssocationAllowed)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                } 
            }
            
            /// <summary>
            /// Can the current user delete this contact?
            /// </summary>
            /// <param name="contact">The contact.</param>
            /// <returns>true if client can delete contact.</returns>
            public bool CanDelete(Contact contact)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(CurrentConnection, contact);

                bool? completelyDetermined = passWithConditions.Execute();

                if (completelyDetermined != null)
                {
                    return (bool)completelyDetermined;
                }

                if (contact.UserFirmScope == UserFirmScopeIndicator.User)
                {
                    return DoesUserContactExistInMyContacts(contact);
                }

                UserFolderAccessRights sourceFolderRights = GetSourceFolderRightsFromFirmContactWithAccessRights(
                    contact);

                if (sourceFolderRights != null)
                {
                    return CanEditOrDeleteFirmContact(contact, () => sourceFolderRights.FolderRights.IsDeleteContactAllowed);
                }

                return false;
            }

            /// <summary>
            /// Can the current user delete this address?
            /// </summary>
            /// <param name="address">The address.</param>
            /// <returns>true if client can delete address.</returns>
            public bool CanDelete(Address address)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(CurrentConnection, address);

                bool? completelyDetermined = passWithConditions.Execute();

                if (completelyDetermined != null)
                {
                    return (bool)completelyDetermined;
                }

                UserFolderAccessRights sourceFolderRights = RetrieveSourceFolderRightsFromLocator(address.Folder, address.OwningContactId);

                if (sourceFolderRights != null)
                {
                    return CanEditOrDeleteAPEs(address, () => sourceFolderRights.FolderRights.ContactData.IsDeleteAddressesAllowed);
                }

                return false;
            }

            /// <summary>
            /// Can the current user delete this phone?
            /// </summary>
            /// <param name="phone">The phone.</param>
            /// <returns>true if client can delete phone.</returns>
            public bool CanDelete(Phone phone)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(CurrentConnection, phone);

                bool? completelyDetermined = passWithConditions.Execute();

                if (completelyDetermined != null)
                {
                    return (bool)completelyDetermined;
                }

                UserFolderAccessRights sourceFolderRights = RetrieveSourceFolderRightsFromLocator(phone.Folder, phone.OwningContactId);

                if (sourceFolderRights != null)
                {
                    return CanEditOrDeleteAPEs(phone, () => sourceFolderRights.FolderRights.ContactData.IsDeletePhonesAllowed);
                }

                return false;
            }

            /// <summary>
            /// Can the current user delete this electronic address?
            /// </summary>
            /// <param name="electronicAddress">The electronic address.</param>
            /// <returns>true if client can delete electronic address.</returns>
            public bool CanDelete(ElectronicAddress electronicAddress)
            {
                ISecurityManagerInitialTest passWithConditions = new BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(CurrentConnection, electronicAddress);

                bool? completelyDetermined = passWithConditions.Execute();

                if (completelyDetermined != null)
                {
                    return (bool)completelyDetermined;
                }

                UserFolderAccessRights sourceFolderRights = RetrieveSourceFolderRightsFromLocator(electronicAddress.Folder, electronicAddress.OwningContactId);

                if (sourceFolderRights != null)
                {
                    return CanEditOrDeleteAPEs(electronicAddress, () => sourceFolderRights.FolderRights.ContactData.IsDeleteElectronicAddressesAllowed);
                }

                return false;
            }

            /// <summary>
            /// Can the current user delete this additional field?
            /// </summary>
            /// <param name="additionalField">The additional field.</param>
            /// <returns>true if client can delete additional field.</returns>
            public bool CanDelete(ContactAdditionalField additionalField)
            {
                return CanEditOrDeleteAdditionalField(additionalField);
            }

            /// <summary>
            /// Can the current user delete this relationship?
            /// </summary>
            /// <param name="relationship">The relationship.</param>
            /// <returns>true if client can delete relationship.</returns>
            public bool CanDelete(Relationship relationship)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                if (relationship.RelationshipType.Id == InterActionConstants.RelationshipTypeId.Knows
                    || relationship.RelationshipType.Id == InterActionConstants.RelationshipTypeId.KnownBy)
                {
                    return CanModifyKnowsRelationship(relationship.Contact, relationship.RelatedContact);
                }
                else
                {
                    UserFolderAccessRights contactSourceFolderRights = GetSourceFolderRightsFromFirmContactWithAccessRights(
                        relationship.Contact);

                    UserFolderAccessRights relatedContactSourceFolderRights = GetSourceFolderRightsFromFirmContactWithAccessRights(
                        relationship.RelatedContact);

                    return contactSourceFolderRights != null && relatedContactSourceFolderRights != null
                        && contactSourceFolderRights.FolderRights.ContactData.IsDeleteRelatedContactsAllowed
                        && relatedContactSourceFolderRights.FolderRights.ContactData.IsDeleteRelatedContactsAllowed;
                }
            }
            #endregion

            #endregion

            #region Private Methods

            private bool CanEditOrDeleteFirmContact(Contact contact, Func<bool> checkAccess)
            {
                ExternalSystemInformation esi = contact.FirmContactInformation.ExternalSystemInformation;

                // A firm contact linked to an external system (a nonzero SingleId) is never
                // editable or deletable here, whatever the folder rights. checkAccess runs only
                // when there is no such link, so the rights lookup is skipped for linked contacts.
                return (esi.Id == null || esi.Id.SingleId == 0) && checkAccess.Invoke();
            }

            private bool CanEditOrDeleteAPEs(Locator locator, Func<bool> checkAccess)
            { 
                // Addresses, phones and electronic addresses that are synced from an external
                // system are read-only regardless of folder rights. The lambda is only invoked
                // after this check.
                if (IsExternalSystemSetOnLocator(locator))
                {
                    return false;
                }

                return checkAccess.Invoke();
            }

            private bool CanEditOrDeleteAdditionalField(ContactAdditionalField additionalField)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Passed())
                {
                    return true;
                }

                // Additional fields on a user's own contacts are always editable once the admin
                // check has run.
                if (additionalField.ContactId.ClassType == DomainId.DomainIdClassType.UserContact)
                {
                    return true;
                }

                // When the definition belongs to a specific folder, that folder's rights decide.
                // Otherwise the contact's source folder decides.
                if (additionalField.Definition != null && additionalField.Definition is ContactAdditionalFieldDefinition)
                {
                    ContactAdditionalFieldDefinition aFDefinition = (ContactAdditionalFieldDefinition)additionalField.Definition;

                    if (aFDefinition.FolderId != null)
                    {
                        UserFolderAccessRights aFDefinitionFolderAccessRights = CurrentConnection.SecurityManager
                            .RetrieveMyAccessRights(aFDefinition.FolderId);

                        return IsEditAdditionalFieldsAllowed(aFDefinitionFolderAccessRights, additionalField);
                    }
                }

                // We are editing a contact's additional field value.
                //
                UserFolderAccessRights sourceFolderAccessRights = null;

                Contact contact = CurrentConnection.Contacts.GetContact(additionalField.ContactId);

                // For a user-scoped contact the rights stay null, and
                // IsEditAdditionalFieldsAllowed then returns false.
                if (contact.UserFirmScope == UserFirmScopeIndicator.Firm)
                {
                    sourceFolderAccessRights = CurrentConnection.SecurityManager
                        .RetrieveMyAccessRights(contact.FirmContactInformation.SourceFolder.Id);
                }

                return IsEditAdditionalFieldsAllowed(sourceFolderAccessRights, additionalField);
            }

            private bool IsEditAdditionalFieldsAllowed(UserFolderAccessRights rights, ContactAdditionalField additionalField)
            {
                bool canEdit = false;

                if (rights != null)
                {
                    canEdit = rights.FolderRights.ContactData.IsEditAdditionalFieldsAllowed;
                }

                // The folder right is required first. A single value with IsEditable explicitly
                // false then denies the whole field, while a null IsEditable does not deny it.
                if (!canEdit)
                {
                    return false;
                }

                if (additionalField.Values != null)
                {
                    foreach (FieldValue fieldValue in additionalField.Values)
                    {
                        if (fieldValue.IsEditable != null && fieldValue.IsEditable == false)
                        {
                            canEdit = false;
                        }
                    }
                }

                return canEdit;
            }

            /// <summary>
            /// Shared by the add and edit paths for knows and strategic relationships. It succeeds
            /// only when the first contact is the current user, or the proxied user's contact while
            /// acting as proxy, and the related contact is firm-scoped.
            /// </summary>
            private bool CanModifyKnowsRelationship(Contact contact, Contact relatedContact)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Passed() == true)
                {
                    return true;
                }

                bool amIContact = false;

                if (CurrentConnection.CurrentUser.Contact != null)
                {
                    amIContact = CurrentConnection.CurrentUser.Contact.Id.Equals(contact.Id);
                }

                bool isProxyContact = false;

                if (CurrentConnection.CurrentProxyUser != null
                    && CurrentConnection.CurrentProxyUser.Contact != null)
                {
                    isProxyContact = CurrentConnection.IsActingAsProxy
                        && CurrentConnection.CurrentProxyUser.Contact.Id.Equals(contact.Id);
                }

                if (amIContact || isProxyContact)
                {
                    if (relatedContact.UserFirmScope == UserFirmScopeIndicator.Firm)
                    {
                        UserFolderAccessRights relatedContactSourceFolderRights = RetrieveSourceFolderRightsFromLocator(
                            relatedContact.FirmContactInformation.SourceFolder, relatedContact.Id);

                        // A missing rights entry for the related contact's folder is treated as
                        // allowed here, unlike most checks in this class, which treat missing
                        // rights as denied.
                        if (relatedContactSourceFolderRights == null
                            || relatedContactSourceFolderRights.FolderRights.IsReadAllowed)
                        {
                            return true;
                        }

                        return false;
                    }
                }

                // Every other combination, such as a contact that is not the current user or a
                // user-scoped related contact, is reported as an invalid call rather than a false
                // answer.
                throw new InvalidOperationException();
            }

            private bool DoesUserContactExistInMyContacts(Contact contact)
            {
                Contact userContact = CurrentConnection.Contacts.GetUserContact(contact.Id);

                if (userContact != null)
                {
                    return true;
                }

                return false;
            }

            private UserFolderAccessRights GetSourceFolderRightsFromFirmContactWithAccessRights(Contact contact)
            {
                // A firm contact with no source folder is treated as a misuse and throws instead
                // of returning false. Callers that accept user-scoped contacts must filter them
                // out before calling.
                if (contact.FirmContactInformation.SourceFolder != null
                    && contact.FirmContactInformation.SourceFolder.Id != null)
                {
                    UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                        .RetrieveMyAccessRights(contact.FirmContactInformation.SourceFolder.Id);

                    return accessRights;
                }

                throw new InvalidOperationException();
            }

            private UserFolderAccessRights RetrieveSourceFolderRightsFromLocator(Folder folder, DomainId id)
            {
                // A locator whose Folder is missing or has id 0 falls back to the owning contact's
                // source folder. A user-scoped contact gives null, and every caller treats null as
                // "no right".
                if (folder != null && (folder.Id != null && folder.Id != 0))
                {
                    return CurrentConnection.SecurityManager.RetrieveMyAccessRights(folder.Id);
                }

                // This lookup goes through the contacts manager, so it can reach the server when
                // the locator does not carry its folder.
                Contact contact = CurrentConnection.Contacts.GetContact(id);

                if (contact.UserFirmScope == UserFirmScopeIndicator.Firm)
                {
                    return CurrentConnection.SecurityManager.RetrieveMyAccessRights(
                        contact.FirmContactInformation.SourceFolder.Id);
                }

                return null;
            }

            private bool IsExternalSystemSetOnLocator(Locator locator)
            {
                ExternalSystemInformation esi = locator.ExternalSystemInformation;

                // Both a null id and an id of 0 count as "no external system".
                if (esi.Id != null && esi.Id.SingleId != 0)
                {
                    return true;
                }

                return false;
            }

            #endregion
        }

        /// <summary>
        /// This subordianate class designated to manage Activity-based security
        /// from within SecurityManager.
        /// </summary>
        public class ActivitySecurityManager : BaseManager
        {
            #region Constructors

            internal ActivitySecurityManager() : this(null)
            {
            }

            internal ActivitySecurityManager(Connection connection)
                : base(connection)
            {
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// Can the current user add a global activity?
            /// </summary>
            /// <returns>true if client can add activity.</returns>
            public bool CanAddGlobalActivity()
            {
                // Every user, admin or not, may add a global activity.
                return true;
            }

            /// <summary>
            /// Can the current user add an activity to this folder?
            /// </summary>
            /// <param name="folder">The folder.</param>
            /// <returns>true if client can add activity to folder.</returns>
            public bool CanAddActivity(Folder folder)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                UserFolderAccessRights accessRights = CurrentConnection.SecurityManager
                    .RetrieveMyAccessRights(folder.Id);

                return accessRights != null
                    && accessRights.FolderRights.ContactData.IsAddActivitiesAllowed;
            }

            /// <summary>
            /// Can the current user add an activity to this project?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <returns>true if client can add activity to project.</returns>
            public bool CanAddActivity(Project project)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                // Just need a flag.
                //
                MyProjectAccessRights myProjectAccessRights = CurrentConnection.SecurityManager
                    .RetrieveMyProjectAccessRights(project.Id);

                if (myProjectAccessRights != null)
                {
                    // A null IsEditAllowed counts as denied.
                    return myProjectAccessRights.ProjectAccessRights.ActivityAccess.IsEditAllowed == true;
                }

                return false;
            }

            /// <summary>
            /// Can the current user edit this activity?
            /// </summary>
            /// <param name="activity">The activity.</param>
            /// <returns>true if client can edit activity.</returns>
            public bool CanEdit(Activity activity)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                // Past the admin check, the activity's own CanEdit flag decides.
                return activity.CanEdit;
            }

            /// <summary>
            /// Can the current user delete this activity?
            /// </summary>
            /// <param name="activity">The activity.</param>
            /// <returns>true if client can delete activity.</returns>
            public bool CanDelete(Activity activity)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                return activity.CanDelete;
            }

            #endregion
        }

        /// <summary>
        /// This subordianate class designated to manage Project-based security
        /// from within SecurityManager.
        /// </summary>
        public class ProjectSecurityManager : BaseManager
        {
            #region Constructors

            internal ProjectSecurityManager() : this(null)
            {
            }

            #endregion

            private static readonly int ConfigureAccountPlanLayoutsId = 70;
            private bool? m_canConfigureAccountPlanLayouts = null;

            #region Constructors

            internal ProjectSecurityManager(Connection connection)
                : base(connection)
            {
            }

            #endregion

            #region Public Methods

            internal void ResetProjectManagerLevelSecurityProperties()
            {
                m_canConfigureAccountPlanLayouts = null;
            }

            /// <summary>
            /// Can the current user view this field?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <param name="fieldId">The field definition id.</param>
            /// <returns>true if client can view field.</returns>
            public bool CanViewField(Project project, DomainId fieldId)
            {
                return CanViewField(project.Id, project.ModuleId, fieldId);
            }

            /// <summary>
            /// Can the current user view this field?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <param name="projectField">The project field.</param>
            /// <returns>true if client can view field.</returns>
            public bool CanViewField(Project project, ProjectField projectField)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                // If the field object is one of the project's own fields, its CanView flag is
                // used. Otherwise it is looked up again by definition id.
                if (project.Fields.Values.Contains(projectField))
                {
                    return projectField.CanView;
                }
                else
                {
                    return CanViewField(project.Id, project.ModuleId, projectField.Definition.Id);
                }
            }

            /// <summary>
            /// Can the current user view this field?
            /// </summary>
            /// <param name="projectId">The project id.</param>
            /// <param name="moduleId">The module id.</param>
            /// <param name="fieldId">The field definition id.</param>
            /// <returns>true if client can view field.</returns>
            public bool CanViewField(DomainId projectId, DomainId moduleId, DomainId fieldId)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                ProjectFieldDefinition fieldDef =
                    (from projectFieldDefinition in CurrentConnection.Projects.FindProjectFieldDefinitions(
                        new ProjectFieldDefinitionSearchCriteria()
                        {
                            Id = fieldId,
                            TypeId = moduleId
                        }, moduleId)
                     select projectFieldDefinition)
                     .FirstOrDefault();

                // An unknown field definition for this module means no view right.
                if (fieldDef == null)
                {
                    return false;
                }

                MyProjectAccessRights myProjectAccessRights = CurrentConnection.SecurityManager
                    .RetrieveMyProjectAccessRights(projectId);

                if (myProjectAccessRights != null)
                {
                    int index = fieldDef.SecurityGroup;
                    // SecurityGroup is treated as 1-based: a field in security group 1 reads
                    // SecurityGroupAccess[0], group 3 reads [2]. A SecurityGroup of 0 or one
                    // beyond the list length throws an index exception here instead of returning
                    // false.
                    var item = myProjectAccessRights.ProjectAccessRights.SecurityGroupAccess[index - 1];

                    if (item.IsViewAllowed == true)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Can the current user edit this field?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <param name="projectFieldValue">The project field value.</param>
            /// <returns>true if client can edit field.</returns>
            public bool CanEditField(Project project, FieldValue projectFieldValue)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                bool foundField = false;

                // The search does not stop at the first match; it only records whether the value
                // belongs to some field of this project. A value from another project throws.
                foreach (var item in project.Fields.Values)
                {
                    if (item.Values.Contains(projectFieldValue))
                    {
                        foundField = true;
                    }
                }

                if (foundField)
                {
                    // A null IsEditable denies the edit here, unlike CanEditField(Project,
                    // DomainId), which then falls back to the security group rights.
                    if (projectFieldValue.IsEditable.HasValue)
                    {
                        return projectFieldValue.IsEditable.Value;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }

            /// <summary>
            /// Can the current user edit this field?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <param name="fieldId">The field id.</param>
            /// <returns>true if client can edit field.</returns>
            public bool CanEditField(Project project, DomainId fieldId)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                if (project.Fields.ContainsKey(fieldId))
                {
                    // A field with no values has nothing to edit, so the question becomes whether
                    // a first value may be added.
                    if (project.Fields[fieldId].Values.Count == 0)
                    {
                        return CanAddValue(project, project.Fields[fieldId]);
                    }

                    // The loop decides on the first value that settles the answer. A value flagged
                    // not editable returns false at once. The first value with no flag falls back
                    // to the project-wide security group right, and that result is returned
                    // without looking at later values.
                    foreach (var item in project.Fields[fieldId].Values)
                    {
                        if (item.IsEditable != null)
                        {
                            if (!item.IsEditable.Value)
                            {
                                return false;
                            }
                        } 
                        else
                        {
                            MyProjectAccessRights myProjectAccessRights = CurrentConnection.SecurityManager
                                .RetrieveMyProjectAccessRights(project.Id);

                            if (myProjectAccessRights != null)
                            {
                                ProjectFieldDefinition definition = project.Fields[fieldId].Definition;
                                int index = definition.SecurityGroup;

                                // Same 1-based mapping as in CanViewField: SecurityGroup 2 reads
                                // SecurityGroupAccess[1].
                                var accessRights = myProjectAccessRights.ProjectAccessRights.SecurityGroupAccess[index - 1];

                                if (accessRights.IsEditAllowed == true)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                }

                // This point is reached only when every value carried an explicit IsEditable of
                // true.
                return true;
            }

            /// <summary>
            /// Can the current user edit the account plan team?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <returns>true if client can edit member.</returns>
            public bool CanEditMember(Project project)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                MyProjectAccessRights myProjectAccessRights = CurrentConnection.SecurityManager
                    .RetrieveMyProjectAccessRights(project.Id);

                if (myProjectAccessRights != null)
                {
                    var ProjectTeam = myProjectAccessRights.ProjectAccessRights.MemberAccess;

                    return ProjectTeam.IsEditAllowed == true;
                }

                return false;
            }

            /// <summary>
            /// Can the current user view the account plan team?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <returns>true if client can view member.</returns>
            public bool CanViewMember(Project project)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                MyProjectAccessRights myProjectAccessRights = CurrentConnection.SecurityManager
                    .RetrieveMyProjectAccessRights(project.Id);

                if (myProjectAccessRights != null)
                {
                    var ProjectTeam = myProjectAccessRights.ProjectAccessRights.MemberAccess;

                    return ProjectTeam.IsViewAllowed == true;
                }

                return false;
            }

            /// <summary>
            /// Can the current user edit the task?
            /// </summary>
            /// <param name="task">The task.</param>
            /// <returns>true if client can edit task.</returns>
            public bool CanEdit(Domain.Tasks.Task task)
            {
                return CanEditOrDeleteTask(task);
            }

             /// <summary>
            /// Can the current user edit the milestone?
            /// </summary>
            /// <param name="milestone">The milestone.</param>
            /// <returns>true if client can edit milestone.</returns>
            public bool CanEdit(Milestone milestone)
            {
                // Milestones and tasks are judged by their account plan's web part rights. Exactly
                // one regarded project is required; zero or several throw NotSupportedException.
                if (milestone.RegardedProjects.Count == 1)
                {
                    return CanEditAccountPlanObjects(milestone.RegardedProjects[0].Id);
                }

                throw new NotSupportedException();
            }

            /// <summary>
            /// Can the current user delete this project?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <returns>true if client can delete project.</returns>
            public bool CanDelete(Project project)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                MyProjectAccessRights myProjectAccessRights = CurrentConnection.SecurityManager
                    .RetrieveMyProjectAccessRights(project.Id);

                if (myProjectAccessRights != null)
                {
                    // Deletion is governed by the edit flag of DeleteAccess.
                    var ProjectTeam = myProjectAccessRights.ProjectAccessRights.DeleteAccess;

                    return ProjectTeam.IsEditAllowed == true;
                }

                return false;
            }

            /// <summary>
            /// Can the current user delete the task?
            /// </summary>
            /// <param name="task">The task.</param>
            /// <returns>true if client can delete task.</returns>
            public bool CanDelete(Domain.Tasks.Task task)
            {
                return CanEditOrDeleteTask(task);
            }

             /// <summary>
            /// Can the current user delete the milestone?
            /// </summary>
            /// <param name="milestone">The milestone.</param>
            /// <returns>true if client can delete milestone.</returns>
            public bool CanDelete(Milestone milestone)
            {
                if (milestone.RegardedProjects.Count == 1)
                {
                    return CanEditAccountPlanObjects(milestone.RegardedProjects[0].Id);
                }

                throw new NotSupportedException();
            }

            /// <summary>
            /// Can the current user add a value for this field?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <param name="projectField">The project field.</param>
            /// <returns>true if client can add field value.</returns>
            public bool CanAddValue(Project project, ProjectField projectField)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                // A field that is not one of this project's fields throws instead of returning
                // false.
                if (project.Fields.Values.Contains(projectField))
                {
                    return projectField.CanAdd;
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
            /// <summary>
            /// Can the current user add a matter?
            /// </summary>
            /// <returns>true if client can add matter.</returns>
            public bool CanAddMatter()
            {
                return CanAddProject(InterActionConstants.ProjectModuleId.Matters);
            }

            /// <summary>
            /// Can the current user add an opportunity?
            /// </summary>
            /// <returns>true if client can add opportunity.</returns>
            public bool CanAddOpportunity()
            {
                return CanAddProject(InterActionConstants.ProjectModuleId.Opportunities);
            }

            /// <summary>
            /// Can the current user add an engagement?
            /// </summary>
            /// <returns>true if client can add engagement.</returns>
            public bool CanAddEngagement()
            {
                return CanAddProject(InterActionConstants.ProjectModuleId.Engagements);
            }

            /// <summary>
            /// Can the current user add an account plan?
            /// </summary>
            /// <returns>true if client can add account plan.</returns>
            public bool CanAddAccountPlan()
            {
                return CanAddProject(InterActionConstants.ProjectModuleId.StrategicAccountManagement);
            }

            /// <summary>
            /// Can the current user view a matter?
            /// </summary>
            /// <returns>true if client can view matter.</returns>
            public bool CanViewMatter()
            {
                return CanViewProject(InterActionConstants.ProjectModuleId.Matters);
            }

            /// <summary>
            /// Can the current user view an opportunity?
            /// </summary>
            /// <returns>true if client can view opportunity.</returns>
            public bool CanViewOpportunity()
            {
                return CanViewProject(InterActionConstants.ProjectModuleId.Opportunities);
            }

            /// <summary>
            /// Can the current user view an engagement?
            /// </summary>
            /// <returns>true if client can view engagement.</returns>
            public bool CanViewEngagement()
            {
                return CanViewProject(InterActionConstants.ProjectModuleId.Engagements);
            }

            /// <summary>
            /// Can the current user view an account plan?
            /// </summary>
            /// <returns>true if client can view account plan.</returns>
            public bool CanViewAccountPlan()
            {
                return CanViewProject(InterActionConstants.ProjectModuleId.StrategicAccountManagement);
            }

            /// <summary>
            /// Can the current user configure account plan layouts?
            /// </summary>
            /// <returns>true if user can configure layout.</returns>
            public bool CanConfigureAccountPlanLayouts()
            {
                // The answer is cached per manager instance after the first call, including a
                // false answer. ResetProjectManagerLevelSecurityProperties clears it so the next
                // call asks the server again.
                if (m_canConfigureAccountPlanLayouts.HasValue) return m_canConfigureAccountPlanLayouts.GetValueOrDefault();

                // An admin, or a proxy acting as the system administrator user, passes without the
                // group lookup. CurrentProxyUser is dereferenced only when IsActingAsProxy is
                // true.
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true
                    || (CurrentConnection.IsActingAsProxy && CurrentConnection.CurrentProxyUser.Id == InterActionConstants.UserId.SystemAdministrator))
                {
                    m_canConfigureAccountPlanLayouts = true;
                    return true;
                }

                // The project constant with id ConfigureAccountPlanLayoutsId in the account plan
                // module holds, as text, the id of the group whose members may configure layouts.
                // If no constant is found, FirstOrDefault gives null and the next line throws.
                ProjectConstant constant = (from projectConstant in CurrentConnection.Projects.FindProjectConstants(
                        new ProjectConstantSearchCriteria()
                        {
                            Id = ConfigureAccountPlanLayoutsId,
                            ProjectTypeId = InterActionConstants.ProjectModuleId.StrategicAccountManagement
                        })
                    select projectConstant)
                    .FirstOrDefault();

                // DomainId.Parse is given the stored text as it stands, so a value that is not a
                // valid id fails here.
                DomainId groupId = DomainId.Parse(constant.ConstantValue);

                IList<Group> groups = CurrentConnection.Groups.FindMyGroups();

                foreach (Group item in groups)
                {
                    if (item.Id.Equals(groupId))
                    {
                        m_canConfigureAccountPlanLayouts = true;
                        return true;
                    }
                }

                m_canConfigureAccountPlanLayouts = false;

                return false;
            }

             /// <summary>
            /// Can the current user add a task?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <returns>true if client can add task.</returns>
            public bool CanAddTask(Project project)
            {
                return CanEditAccountPlanObjects(project.Id);
            }

             /// <summary>
            /// Can the current user add a milestone?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <returns>true if client can add milestone.</returns>
            public bool CanAddMilestone(Project project)
            {
                return CanEditAccountPlanObjects(project.Id);
            }

            /// <summary>
            /// Can the current user add a member?
            /// </summary>
            /// <param name="project">The project.</param>
            /// <returns>true if client can add member.</returns>
            public bool CanAddMember(Project project)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                MyProjectAccessRights myProjectAccessRights = CurrentConnection.SecurityManager
                    .RetrieveMyProjectAccessRights(project.Id);

                if (myProjectAccessRights != null)
                {
                    var ProjectTeam = myProjectAccessRights.ProjectAccessRights.MemberAccess;

                    return ProjectTeam.IsEditAllowed == true;
                }

                return false;
            }

            #endregion

            #region Private Methods

            private bool CanEditOrDeleteTask(Domain.Tasks.Task task)
            {
                if (task.RegardedProjects.Count == 1)
                {
                    return CanEditAccountPlanObjects(task.RegardedProjects[0].Id);
                }

                throw new NotSupportedException();
            }

            private bool CanAddProject(DomainId moduleId)
            {
                ProjectType module = GetModule(moduleId);

                if (module == null)
                {
                    return false;
                }

                return module.CanAdd;
            }

            private bool CanViewProject(DomainId moduleId)
            {
                ProjectType module = GetModule(moduleId);

                if (module == null)
                {
                    return false;
                }

                return module.CanView;
            }

            /// <summary>
            /// Only licensed modules are searched. An unlicensed module gives null, which
            /// CanAddProject and CanViewProject report as false.
            /// </summary>
            private ProjectType GetModule(DomainId moduleId)
            {
                ProjectType module = null;

                IList<ProjectType> modules = CurrentConnection.Projects.GetLicensedModules();

                foreach (var item in modules)
                {
                    if (item.Id.Equals(moduleId))
                    {
                        module = item;
                        break;
                    }
                }

                return module;
            }

             /// <summary>
             /// Can the current user edit this account plan's child objects?
             /// </summary>
             /// <param name="project">The account plan.</param>
             /// <returns>true if client can edit account plan objects.</returns>
            public bool CanEditAccountPlanObjects(AccountPlan project)
            {
                return CanEditAccountPlanObjects(project.Id);
            }

            /// <summary>
            /// Can the current user edit this account plan's child objects?
            /// </summary>
            /// <param name="projectId">The account plan Id.</param>
            /// <returns>true if client can edit account plan objects.</returns>
            public bool CanEditAccountPlanObjects(DomainId projectId)
            {
                if (new CurrentUserIsIAAdminTest(CurrentConnection).Execute() == true)
                {
                    return true;
                }

                MyProjectAccessRights myProjectAccessRights = CurrentConnection.SecurityManager
                    .RetrieveMyProjectAccessRights(projectId);

                if (myProjectAccessRights != null)
                {
                    // Rights to account plan child objects such as tasks and milestones come from
                    // WebPartAccess.IsEditAllowed; null counts as denied.
                    var webPartAccess = myProjectAccessRights.ProjectAccessRights.WebPartAccess;

                        return webPartAccess.IsEditAllowed == true;
                }

                return false;
            }

            #endregion
        }
    }
}
