using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.Warnings;
using ZalsaRen.InterAction.API.DotNet.Properties;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Net.Sockets;
using System.ServiceModel;
using DomainId = Interface.Foundation.Common.DomainId;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// This class provides access to management of Folders.
    /// </summary>
    public class FolderManager : BaseManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FolderManager"/> class. Defaulted constructor.
        /// Resets the Connection to a Null value.
        /// </summary>
        internal FolderManager()
            : base(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderManager"/> class.
        /// </summary>
        /// <param name="connection">The connection, stores the URL and other connection information.</param>
        internal FolderManager(Connection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Updates a Folder.
        /// </summary>
        /// <param name="folder">The Folder to update.</param>
        public void UpdateFolder(Folder folder)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.UpdateFolder(Folder)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(folder);

                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                    // Only folders reporting pending changes are sent, so an unchanged folder
                    // costs no request and produces no warnings check.
                    if (folder.IsUpdateNeeded())
                    {
                        // The builder is taken from the current connection's factory on every
                        // call, so the transport object always reflects that connection's builder
                        // set.
                        FolderData transportObject = this.CreateFolderBuilder().BuildTransportObject(folder);
                        UpdateFolderResponse response = proxy.UpdateFolder(this.CurrentConnection, transportObject);
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        this.CheckForSystemWarnings(response);
                    }
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                }
            });
        }

        /// <summary>
        /// Updates a list of Folders.
        /// </summary>
        /// <param name="folders">The list of Folders to update.</param>
        public void UpdateFolders(IList<Folder> folders)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.UpdateFolders(IList<Folder>)", () =>
            {
                foreach (Folder folder in folders)
                {
                    UpdateFolder(folder);
                }
            });
        }

        /// <summary>
        /// Finds the ids of each user's personnel folder for a firm.
        /// </summary>
        /// <returns>List of DomainId objects.</returns>
        public List<DomainId> FindFirmPersonnelFolderIds()
        {
            // This method builds and executes the search, and then transforms the
            // returned objects into a list of DomainIds.
            List<DomainId> firmPersonnelFolderIds = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.FindFirmPersonnelFolderIds()", () =>
            {
                try
                {
                    // Create the connection via REST 
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    FindFolderIdsResponse findFolderIdsResponse = proxy.FindFirmPersonnelFolderIds(this.CurrentConnection);
                    if (findFolderIdsResponse.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, findFolderIdsResponse);
                        throw new DotNetAPIException(findFolderIdsResponse.ErrorCode, findFolderIdsResponse.ErrorText);
                    }

                    this.CheckForSystemWarnings(findFolderIdsResponse);

                    // Pre-sized to the number of returned ids; an empty FolderIds list gives an
                    // empty, non-null result.
                    firmPersonnelFolderIds = new List<DomainId>(findFolderIdsResponse.FolderIds.Count);

                    DomainId tempFolderId;
                    foreach (string returnedFolderIdString in findFolderIdsResponse.FolderIds)
                    {
                        tempFolderId = DomainId.Parse(returnedFolderIdString);
                        // Each returned string is parsed, then only its DualId is kept in a fresh
                        // DomainId, so callers get ids built from that single value rather than
                        // the parsed object itself.
                        firmPersonnelFolderIds.Add(new DomainId(tempFolderId.DualId));
                    }
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
            });

            return firmPersonnelFolderIds;
        }

        /// <summary>
        /// Find Folder count based on the folder search criteria.
        /// </summary>
        /// <param name="criteria"> Folder search criteria. - Result rows based on search criteria.</param>
        /// <returns>Folder count.</returns>
        public int FindFoldersCount(FolderSearchCriteria criteria)
        {
            int returnVal = 0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.FindFoldersCount(FolderSearchCriteria)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(criteria);

                FolderSearchCriteriaData transportQueryFields = criteria.BuildTransportQueryFields();

                // When the criteria's FirmContactId is a user contact id, the server is never
                // called and the count stays 0, matching the empty list that
                // GetFolderDomainObjects returns for the same criteria.
                bool proceedWithFind = VerifyFolderIdForFindFolders(transportQueryFields);

                try
                {
                    if (proceedWithFind == true)
                    {
                        FolderReturnOptionsData returnOptions = new FolderReturnOptionsData();
                        // Asks the server for the total count alone and no result rows, which is
                        // why no page context is passed (null) and no folders are built.
                        returnOptions.IncludeTotalCount = true;
                        returnOptions.IncludeQueryResults = false;

                        // Create the connection via REST 
                        CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                        FindFoldersResponse response = proxy.FindFolders(this.CurrentConnection, transportQueryFields, returnOptions, null);
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        this.CheckForSystemWarnings(response);

                        // The server is asked for the count only, so TotalCount is read without a
                        // HasValue check; if the response carries no count, reading Value throws
                        // InvalidOperationException rather than returning 0.
                        returnVal = response.TotalCount.Value;
                    }
                    else
                    {
                        returnVal = 0;
                    }
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
            });

            return returnVal;
        }

        /// <summary>
        /// Adds a Folder. Optionally specify the accessRights. If not specified these are defaulted in the API.
        /// </summary>
        /// <param name="folder">The Folder to add.</param>
        /// <param name="accessRights">The list of FolderAccessRights.</param>
        /// <returns>Id of the added Folder.</returns>
        public DomainId AddFolder(Folder folder, IList<FolderAccessRights> accessRights)
        {
            DomainId folderId = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.AddFolder(Folder, IList<FolderAccessRights>)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(folder);

                // A ghost folder is rejected before any proxy is built, so no request reaches the
                // server for it.
                if (folder.IsGhost)
                {
                    throw new InvalidOperationException(Resources.InvalidOperationAddId);
                }

                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                    IFolderBuilder folderBuilder = this.CreateFolderBuilder();
                    // The access rights go through their own builder; the summary says omitted
                    // rights are defaulted, so the server decides what a missing list means.
                    AddFolderResponse response = proxy.AddFolder(this.CurrentConnection, folderBuilder.BuildTransportObject(folder), this.CreateFolderAccessorBuilder().BuildTransportObject(accessRights), null);
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);

                    // The new id comes only from the server response; the passed folder object is
                    // not given this id here.
                    folderId = DomainId.Parse(response.FolderId);
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
            });

            return folderId;
        }

        /// <summary>
        /// Adds a list of Folders. Optionally specify the accessRights. If not specified these are defaulted in the API.  
        /// </summary>
        /// <param name="folders">The list of Folders to add.</param>
        /// <param name="accessRights">The list of FolderAccessRights.</param>
        /// <returns>IList of DomainIds for the added Folders.</returns>
        public IList<DomainId> AddFolders(IList<Folder> folders, IList<FolderAccessRights> accessRights)
        {
            IList<DomainId> returnFolderIds = new List<DomainId>();

            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.AddFolders(IList<Folder>, IList<FolderAccessRights>)", () =>
            {
                DomainId addedFolderId = null;
                foreach (Folder folder in folders)
                {
                    // Each folder is added by its own request, in list order, all sharing the same
                    // access rights. If one fails, the folders before it are already added on the
                    // server, and the exception escapes before the id list is returned.
                    addedFolderId = this.AddFolder(folder, accessRights);
                    returnFolderIds.Add(addedFolderId);
                }
            });

            return returnFolderIds;
        }

        /// <summary>
        /// Gets the Folder with the specified id.
        /// </summary>
        /// <param name="folderId">The id of the folder to get.</param>
        /// <returns>Retrieved Folder.</returns>
        public Folder GetFolder(DomainId folderId)
        {
            Folder folder = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.GetFolder(DomainId)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(folderId);

                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    FindFoldersResponse response = proxy.GetFolder(this.CurrentConnection, folderId.ToString());
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);

                    IFolderBuilder folderBuilder = this.CreateFolderBuilder();
                    IList<Folder> folders = BuildFolderDomainObjects(response.Folders, folderBuilder);

                    // GetFolder takes the first built folder without a count check, so an empty
                    // Folders list raises ArgumentOutOfRangeException; GetPublicCompaniesFolder
                    // and GetPublicPeopleFolder return null in that case instead.
                    folder = folders[0];
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
            });

            return folder;
        }

        /// <summary>
        /// Finds Folders based on the search criteria. Wraps the FindFolders(FolderSearchCriteria, FolderReturnOptions, PageContext) call with the ReturnOptions arguement defaulted.
        /// </summary>
        /// <param name="criteria">Folder search criteria, not null.  Minimum required search criteria fields has to be populated as mentioned in the documentation.</param>
        /// <param name="pageContext">Specifies how to break up the returned data into pages.</param>
        /// <returns>Returns a list of Folders that are defined within the FolderSearchCriteria merge with the PageContext paged.</returns>
        public IList<Folder> FindFolders(FolderSearchCriteria criteria, PageContext pageContext)
        {
            IList<Folder> folders = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.FindFolders(FolderSearchCriteria, PageContext)", () =>
            {
                folders = this.FindFolders(criteria, new FolderReturnOptions(), pageContext);
            });

            return folders;
        }

        /// <summary>
        /// Finds Folders based on the given search criteria.
        /// </summary>
        /// <param name="criteria"> Folder search criteria - Result rows based on search criteria.</param>
        /// <param name="returnOptions">FolderReturnOptions - Fields to be returned.</param>
        /// <param name="pageContext">Page context including total result count which will be populated when the method returns - Returns page of rows starting with the position one after the position specified in Page context.    </param>
        /// <returns>Returns a list of Folders that are defined within the FolderSearchCriteria.</returns>
        public IList<Folder> FindFolders(FolderSearchCriteria criteria, FolderReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Folder> folders = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.FindFolders(FolderSearchCriteria, FolderReturnOptions, PageContext)", () =>
            {
                IFolderBuilder folderBuilder = this.CreateFolderBuilder();
                folders = this.GetFolderDomainObjects(criteria, returnOptions, folderBuilder, pageContext);
            });

            return folders;
        }

        /// <summary>
        /// Deletes a Folder.
        /// </summary>
        /// <param name="folderId">The DomainId for the folder to delete.</param>
        public void DeleteFolder(DomainId folderId)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.DeleteFolder(DomainId)", () =>
            {
                // With no action given, DeleteSharedFolderIfPossible is used, the option that the
                // overload's parameter note lists for both personal and shared folders.
                this.DeleteFolder(folderId, DeleteActionIndicator.DeleteSharedFolderIfPossible);
            });
        }

        /// <summary>
        /// Deletes a Folder.
        /// </summary>
        /// <param name="folderId">The DomainId for the folder to delete.</param>
        /// <param name="deleteAction">DeleteActionIndicator - either DeleteSharedFolderIfPossible for personal or shared folders or DeletePersonalFolder for personal folders.</param>
        public void DeleteFolder(DomainId folderId, DeleteActionIndicator deleteAction)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.DeleteFolder(DomainId, DeleteActionIndicator)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(folderId);

                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    // The action goes over the wire as its enum member name, so renaming a
                    // DeleteActionIndicator member changes what the server receives.
                    DeleteFolderResponse response = proxy.DeleteFolder(this.CurrentConnection, folderId.ToString(), deleteAction.ToString());
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                }
            });
        }

        /// <summary>
        /// Deletes a Folder.
        /// </summary>
        /// <param name="folder">The Folder to delete.</param>
        public void DeleteFolder(Folder folder)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.DeleteFolder(Folder)", () =>
            {
                // Only the folder's Id is used; the rest of the Folder object plays no part in the
                // delete.
                this.DeleteFolder(folder.Id);
            });
        }

        /// <summary>
        /// Deletes a list of Folders.
        /// </summary>
        /// <param name="folders">A list of Folders to delete.</param>
        public void DeleteFolders(IList<Folder> folders)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.DeleteFolders(IList<Folder>)", () =>
            {
                // One request per folder, in list order; a failure stops the loop with the earlier
                // folders already deleted.
                foreach (Folder folder in folders)
                {
                    this.DeleteFolder(folder);
                }
            });
        }

        /// <summary>
        /// Gets the Access Rights for the folder.
        /// </summary>
        /// <param name="folderId">The DomainId of the folder to get Access Rights for.</param>
        /// <returns>A list of Access Rights for the folder.</returns>
        public IList<FolderAccessRights> GetFolderAccessRights(DomainId folderId)
        {
            IList<FolderAccessRights> folderAccessRights = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.GetFolderAccessRights(DomainId)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(folderId);

                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    GetFolderAccessRightsResponse response = proxy.GetFolderAccessRights(this.CurrentConnection, folderId.ToString());
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);

                    // Server rights go through the access-rights builder and then
                    // PrepareDomainObjects before reaching the caller, the same preparation
                    // applied to found folders.
                    folderAccessRights = this.PrepareDomainObjects(this.CreateFolderAccessorBuilder().BuildDomainObject(response.AccessRights));
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
            });

            return folderAccessRights;
        }

        /// <summary>
        /// Retrieves folder types based on the supplied criteria.
        /// </summary>
        /// <param name="criteria">FolderTypeSearchCriteria criteria to search on.</param>
        /// <returns>A list of retrieved FolderType domains.</returns>
        public IList<FolderType> FindFolderTypes(FolderTypeSearchCriteria criteria)
        {
            IList<FolderType> retFolderTypes = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.FindFolderTypes(FolderTypeSearchCriteria)", () =>
            {
            ManagerArgumentValidator.ValidateArguments(criteria);

            // The cache is given FindFolderTypesServer as its loader, so a cache miss goes to the
            // server and a hit makes no request at all.
            IList<FolderType> lstFolderType = this.CacheFactory.GetFolderTypeCache().FindDomainObjects(
                criteria,
                this.CurrentConnection,
                this.CurrentConnection.Folders.FindFolderTypesServer);

            // Results pass through PrepareDomainObjects whether they came from the cache or from
            // the server.
            retFolderTypes = this.PrepareDomainObjects(lstFolderType);
            });

            return retFolderTypes;
        }

        /// <summary>
        /// Adds a contact to a Folder or Meeting.
        /// </summary>
        /// <param name="folder">The Folder to add the Contact to.</param>
        /// <param name="contact">The Contact to add to the Folder.</param>
        public void AddContactToFolder(Folder folder, Contact contact)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.AddContactToFolder(Folder, Contact)", () =>
            {
                DataChangeManagementWarning dcmWarning;
                // The warning is discarded; callers who need the data change management result
                // must use the overload with the out parameter.
                this.AddContactToFolder(folder, contact, out dcmWarning);
            });
        }

        /// <summary>
        /// Adds a contact to a Folder or Meeting.
        /// </summary>
        /// <param name="folder">The Folder to add the Contact to.</param>
        /// <param name="contact">The Contact to add to the Folder.</param>
        /// <param name="dcmWarning">The returned warning.</param>
        public void AddContactToFolder(Folder folder, Contact contact, out DataChangeManagementWarning dcmWarning)
        {
            DataChangeManagementWarning retDcm = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.AddContactToFolder(Folder, Contact, out DataChangeManagementWarning)", () =>
            {
            ManagerArgumentValidator.ValidateArguments(folder, contact);

            Contact normalizedContact = contact;

            // A contact in user scope cannot be put in a folder directly. It is looked up again
            // with firm-first blending so that, where a firm record exists, that record's id is
            // sent instead.
            if (normalizedContact.UserFirmScope == UserFirmScopeIndicator.UserFirm)
            {
                ContactSearchCriteria criteria = new ContactSearchCriteria();
                criteria.Id = normalizedContact.Id;
                criteria.ContactSearchType = ContactSearchType.StandardType;

                ContactReturnOptions returnOptions = new ContactReturnOptions();
                returnOptions.UserFirmPreference = UserFirmPreferenceIndicator.BlendFirmFirst;

                // The first row of the lookup is taken without a count check, so a contact the
                // search cannot find raises ArgumentOutOfRangeException from the indexer.
                Contact firmContact = this.CurrentConnection.Contacts.FindContacts(
                    criteria,
                    returnOptions,
                    new PageContext(PagingMode.StandardPaging))[0];

                normalizedContact = firmContact;

                // If blending still yields a user-scoped contact, there is no firm version, and
                // the call is rejected as an invalid "contact" argument before any add request is
                // sent.
                if (normalizedContact.UserFirmScope == UserFirmScopeIndicator.UserFirm)
                {
                    string message = ErrorCode.GetMeaning(ErrorCode.DotNetInvalidParameterUserContactAddContactToFolder);
                    throw new DotNetAPIInvalidParameterException(ErrorCode.DotNetInvalidParameterUserContactAddContactToFolder, message, "contact");
                }
            }

            // Add the Contact to the Folder.
            try
            {
                List<string> list = new List<string>();
                // The folder add request always takes a list of ids; here that list holds the
                // single normalized id.
                list.Add(normalizedContact.Id.ToString());

                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                AddContactsToFolderResponse response = proxy.AddContactsToFolder(this.CurrentConnection, folder.Id.ToString(), list, null);
                if (response.ErrorCode != ErrorCode.Success)
                {
                    this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                this.CheckForSystemWarnings(response);

                // A warning is built only when exactly one result comes back; with none or
                // several, the out value stays null.
                if (response.DataChangeManagementResults != null && response.DataChangeManagementResults.Count == 1)
                {
                    // The warning is tied to the normalized contact, which may be the firm record
                    // rather than the object the caller passed in.
                    retDcm = new DataChangeManagementWarning(normalizedContact, response.DataChangeManagementResults[0].Result);
                }
            }
            catch (FaultException exp)
            {
                this.HandleException(exp);
            }
            catch (SocketException exp)
            {
                this.HandleException(exp);
            }
            catch (CommunicationException exp)
            {
                this.HandleException(exp);
            }
            });

            // The out value is assigned after the measured block finishes, so it holds whatever
            // the block left in retDcm: null unless a single result was returned.
            dcmWarning = retDcm;
        }

        /// <summary>
        /// Adds contacts to a Folder or Meeting.
        /// </summary>
        /// <param name="folder">The Folder to add the Contacts to.</param>
        /// <param name="contacts">The Contacts to add to the Folder.</param>
        public void AddContactsToFolder(Folder folder, IList<Contact> contacts)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.AddContactsToFolder(Folder, IList<Contact>)", () =>
            {
                IList<DataChangeManagementWarning> dcmWarnings;
                this.AddContactsToFolder(folder, contacts, out dcmWarnings);
            });
        }

        /// <summary>
        /// Adds contacts to a Folder or Meeting.
        /// </summary>
        /// <param name="folder">The Folder to add the Contacts to.</param>
        /// <param name="contacts">The Contacts to add to the Folder.</param>
        /// <param name="dcmWarnings">The returned warnings.</param>
        public void AddContactsToFolder(Folder folder, IList<Contact> contacts, out IList<DataChangeManagementWarning> dcmWarnings)
        {
            // The list is created before the measured block runs, so the out value is always a
            // list, empty when the server reports no results.
            IList<DataChangeManagementWarning> dcmWarningList = new List<DataChangeManagementWarning>();
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.AddContactsToFolder(Folder, IList<Contact>, out IList<DataChangeManagementWarning>)", () =>
            {
            ManagerArgumentValidator.ValidateArguments(folder, contacts);

            List<string> list = new List<string>();
            List<Contact> sentContacts = new List<Contact>();

            foreach (Contact contact in contacts)
            {
                // The same firm-first substitution as the single-contact add is applied to each
                // user-scoped contact; the first contact with no firm version aborts the whole
                // call before any request is sent.
                if (contact.UserFirmScope == UserFirmScopeIndicator.UserFirm)
                {
                    ContactSearchCriteria criteria = new ContactSearchCriteria();
                    // Unlike the single-contact add, this lookup also restricts the search to
                    // user-firm scope.
                    criteria.UserFirmScope = UserFirmScopeIndicator.UserFirm;
                    criteria.Id = contact.Id;
                    criteria.ContactSearchType = ContactSearchType.StandardType;

                    ContactReturnOptions returnOptions = new ContactReturnOptions();
                    returnOptions.UserFirmPreference = UserFirmPreferenceIndicator.BlendFirmFirst;

                    Contact firmContact = this.CurrentConnection.Contacts.FindContacts(
                        criteria,
                        returnOptions,
                        new PageContext(PagingMode.StandardPaging))[0];

                    // The firm id is added before the scope check, but the throw below discards
                    // the list, so nothing partial is ever sent.
                    list.Add(firmContact.Id.ToString());
                    sentContacts.Add(firmContact);

                    if (firmContact.UserFirmScope == UserFirmScopeIndicator.UserFirm)
                    {
                        string message = ErrorCode.GetMeaning(ErrorCode.DotNetInvalidParameterUserContactAddContactToFolder);
                        throw new DotNetAPIInvalidParameterException(ErrorCode.DotNetInvalidParameterUserContactAddContactToFolder, message, "contact");
                    }
                }
                else
                {
                    list.Add(contact.Id.ToString());
                    sentContacts.Add(contact);
                }
            }

            // Add the Contact to the Folder
                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    // All contacts go to the server in one request, in input order.
                    AddContactsToFolderResponse response = proxy.AddContactsToFolder(this.CurrentConnection, folder.Id.ToString(), list, null);
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);

                    if (response.DataChangeManagementResults != null)
                    {
                        foreach (DataChangeManagementResultData dcmResult in response.DataChangeManagementResults)
                        {
                            // Each result is matched back to a sent contact (the firm record where
                            // one replaced a user contact) by parsing its ContactId; Single throws
                            // if no sent contact has that id, or if more than one does.
                            Contact tempContact =
                                sentContacts.Single(contact => contact.Id.Equals(DomainId.Parse(dcmResult.ContactId)));
                            DataChangeManagementWarning tempDcm = new DataChangeManagementWarning(tempContact, dcmResult.Result);
                            dcmWarningList.Add(tempDcm);
                        }
                    }
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                }
            });

            dcmWarnings = dcmWarningList;
        }

        /// <summary>
        /// Moves contacts to a existing Folder or Meeting.
        /// </summary>
        /// <param name="folder">The Folder to move the Contacts to.</param>
        /// <param name="contact">The Contact to move to the Folder.</param>
        /// <param name="addLinkToOriginalFolder">Specify true to move the contact.  Specify false to leave a copy of the contact in source folder.</param>
        public void MoveContactToFolder(Folder folder, Contact contact, bool addLinkToOriginalFolder)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.MoveContactToFolder(Folder, Contact, bool)", () =>
            {
                // The single-contact move is a one-element call to the list version, so it follows
                // the same substitution and validation rules.
                IList<Contact> contacts = new List<Contact>(1);
                contacts.Add(contact);
                MoveContactsToFolder(folder, contacts, addLinkToOriginalFolder);
            });
        }

        /// <summary>
        /// Moves contacts to a existing Folder or Meeting.
        /// </summary>
        /// <param name="folder">The Folder to move the Contacts to.</param>
        /// <param name="contacts">The Contacts to move to the Folder.</param>
        /// <param name="addLinkToOriginalFolder">Specify true to move the contact.  Specify false to leave a copy of the contact in source folder.</param>
        public void MoveContactsToFolder(Folder folder, IList<Contact> contacts, bool addLinkToOriginalFolder)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.MoveContactsToFolder(Folder, IList<Contact>, bool)", () =>
            {
                // Contacts are resolved exactly as in AddContactsToFolder; only the final request
                // differs.
                ManagerArgumentValidator.ValidateArguments(folder, contacts);

                List<string> list = new List<string>();

                foreach (Contact contact in contacts)
                {
                    if (contact.UserFirmScope == UserFirmScopeIndicator.UserFirm)
                    {
                        ContactSearchCriteria criteria = new ContactSearchCriteria();
                        criteria.UserFirmScope = UserFirmScopeIndicator.UserFirm;
                        criteria.Id = contact.Id;
                        criteria.ContactSearchType = ContactSearchType.StandardType;

                        ContactReturnOptions returnOptions = new ContactReturnOptions();
                        returnOptions.UserFirmPreference = UserFirmPreferenceIndicator.BlendFirmFirst;

                        Contact firmContact = this.CurrentConnection.Contacts.FindContacts(
                            criteria,
                            returnOptions,
                            new PageContext(PagingMode.StandardPaging))[0];

                        list.Add(firmContact.Id.ToString());

                        if (firmContact.UserFirmScope == UserFirmScopeIndicator.UserFirm)
                        {
                            string message = ErrorCode.GetMeaning(ErrorCode.DotNetInvalidParameterUserContactAddContactToFolder);
                            throw new DotNetAPIInvalidParameterException(ErrorCode.DotNetInvalidParameterUserContactAddContactToFolder, message, "contact");
                        }
                    }
                    else
                    {
                        list.Add(contact.Id.ToString());
                    }
                }

                // Move the Contact to the Folder.
                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    // addLinkToOriginalFolder is passed through unchanged, so its meaning for the
                    // source folder is whatever the server applies.
                    MoveContactsToFolderResponse response = proxy.MoveContactsToFolder(this.CurrentConnection, folder.Id.ToString(), list, addLinkToOriginalFolder);
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                }
            });
        }

        /// <summary>
        /// Removes contacts that are linked to a Folder. Only Contacts that are linked are removed. The method skips Contacts that are not linked.
        /// </summary>
        /// <param name="folder">The Folder to remove the Contacts from.</param>
        /// <param name="contacts">The Contacts to remove from the Folder.</param>
        public void RemoveLinkedContactsFromFolder(Folder folder, IList<Contact> contacts)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.RemoveLinkedContactsFromFolder(Folder, IList<Contact>)", () =>
            {
                IList<DataChangeManagementWarning> dcmWarnings;
                this.RemoveLinkedContactsFromFolder(folder, contacts, out dcmWarnings);
            });
        }

        /// <summary>
        /// Removes contacts that are linked to a Folder. Only Contacts that are linked are removed. The method skips Contacts that are not linked.
        /// </summary>
        /// <param name="folder">The Folder to remove the Contacts from.</param>
        /// <param name="contacts">The Contacts to remove from the Folder.</param>
        /// <param name="dcmWarnings">The returned warnings.</param>
        public void RemoveLinkedContactsFromFolder(Folder folder, IList<Contact> contacts, out IList<DataChangeManagementWarning> dcmWarnings)
        {
            IList<DataChangeManagementWarning> retDcm = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.RemoveLinkedContactsFromFolder(Folder, IList<Contact>, out IList<DataChangeManagementWarning>)", () =>
            {
            // The list is created inside the measured block, so it is in place before any contact
            // is processed; the out value is null only if the block ends before reaching this
            // line.
            retDcm = new List<DataChangeManagementWarning>();

            DataChangeManagementWarning tempDcm;
            foreach (Contact tempContact in contacts)
            {
                // One request per contact, in order; a failure stops the loop, leaves the earlier
                // removals done, and returns none of the warnings gathered so far.
                RemoveLinkedContactFromFolder(folder, tempContact, out tempDcm);
                // Contacts with no warning are left out, so the returned list can be shorter than
                // the input and cannot be matched to it by position.
                if (tempDcm != null)
                {
                    retDcm.Add(tempDcm);
                }
            }
            });

            dcmWarnings = retDcm;
        }

        /// <summary>
        /// Removes a contact that is linked to a Folder. Only a Contact that is linked is removed. The method returns with no result if the Contact is not linked.
        /// </summary>
        /// <param name="folder">The Folder to remove the Contact from.</param>
        /// <param name="contact">The Contact to remove from the Folder.</param>
        public void RemoveLinkedContactFromFolder(Folder folder, Contact contact)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.RemoveLinkedContactFromFolder(Folder, Contact)", () =>
            {
                DataChangeManagementWarning dcmWarning;
                this.RemoveLinkedContactFromFolder(folder, contact, out dcmWarning);
            });
        }

        /// <summary>
        /// Removes a Contact that is linked to a Folder. Only a Contact that is linked is removed. The method returns with no result if the Contact is not linked.
        /// </summary>
        /// <param name="folder">The Folder to remove the Contact from.</param>
        /// <param name="contact">The Contact to remove from the Folder.</param>
        /// <param name="dcmWarning">The returned warning.</param>
        public void RemoveLinkedContactFromFolder(Folder folder, Contact contact, out DataChangeManagementWarning dcmWarning)
        {
            DataChangeManagementWarning retDcm = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.RemoveLinkedContactFromFolder(Folder, Contact, out DataChangeManagementWarning)", () =>
            {
            ManagerArgumentValidator.ValidateArguments(folder, contact);

            // Remove the Contact from the Folder.
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                // Unlike add and move, removal sends the contact's own id with no firm-first
                // substitution.
                RemoveContactsFromFolderResponse response = proxy.RemoveContactsFromFolder(this.CurrentConnection, folder.Id.ToString(), contact.Id.ToString());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                this.CheckForSystemWarnings(response);

                // As with the single add, a warning is built only for exactly one result.
                if (response.DataChangeManagementResults != null && response.DataChangeManagementResults.Count == 1)
                {
                    retDcm = new DataChangeManagementWarning(contact, response.DataChangeManagementResults[0].Result);
                }
            }
            catch (FaultException exp)
            {
                this.HandleException(exp);
            }
            catch (SocketException exp)
            {
                this.HandleException(exp);
            }
            catch (CommunicationException exp)
            {
                this.HandleException(exp);
            }
            });

            dcmWarning = retDcm;
        }

        /// <summary>
        /// Retrieves folder classes based on the supplied criteria.
        /// </summary>
        /// <param name="criteria">FolderClassSearchCriteria criteria to search on.</param>
        /// <returns>A list of found FolderClass domains.</returns>
        public IList<FolderClass> FindFolderClasses(FolderClassSearchCriteria criteria)
        {
            IList<FolderClass> retFolderClasses = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.FindFolderClasses(FolderClassSearchCriteria)", () =>
            {
            ManagerArgumentValidator.ValidateArguments(criteria);

            // Folder classes use the same cache-first pattern as folder types, with
            // FindFolderClassesServer as the loader.
            IList<FolderClass> lstFolderClass = this.CacheFactory.GetFolderClassCache().FindDomainObjects(
                criteria,
                this.CurrentConnection,
                CurrentConnection.Folders.FindFolderClassesServer);

            retFolderClasses = PrepareDomainObjects(lstFolderClass);
            });

            return retFolderClasses;
        }

        /// <summary>
        /// Sets the folder as a frequently used folder for the logged in user.
        /// </summary>
        /// <param name="folder">Folder to set.</param>
        public void AddToMyFrequentlyUsedFolders(Folder folder)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.AddToMyFrequentlyUsedFolders(Folder)", () =>
            {
                // Only the folder's Id is validated, so a null folder raises
                // NullReferenceException here rather than a validation error.
                ManagerArgumentValidator.ValidateArguments(folder.Id);

                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    AddToMyFrequentlyUsedFoldersResponse response = proxy.AddToMyFrequentlyUsedFolders(this.CurrentConnection, folder.Id.ToString());
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);

                    // The local flag is set only after the server reports success and warnings are
                    // checked, so a failed call leaves the caller's object unchanged.
                    folder.IsFrequentlyUsed = true;
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
            });
        }

        /// <summary>
        /// Removes the folder as a frequently used folder for the logged in user.
        /// </summary>
        /// <param name="folder">Folder to remove.</param>
        public void RemoveFromMyFrequentlyUsedFolders(Folder folder)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.RemoveFromMyFrequentlyUsedFolders(Folder)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(folder.Id);

                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    RemoveFromMyFrequentlyUsedFoldersResponse response = proxy.RemoveFromMyFrequentlyUsedFolders(this.CurrentConnection, folder.Id.ToString());
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);

                    // The flag is cleared only after a successful server call, mirroring
                    // AddToMyFrequentlyUsedFolders.
                    folder.IsFrequentlyUsed = false;
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
            });
        }

        /// <summary>
        /// Gets the PublicCompanies folder.
        /// </summary>
        /// <returns>Public companies folder.</returns>
        public Folder GetPublicCompaniesFolder()
        {
            Folder folder = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.GetPublicCompaniesFolder()", () =>
            {
                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    FindFoldersResponse response = proxy.GetPublicCompaniesFolder(this.CurrentConnection);
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);

                    IFolderBuilder folderBuilder = this.CreateFolderBuilder();
                    IList<Folder> folders = this.PrepareDomainObjects(
                        BuildFolderDomainObjects(response.Folders, folderBuilder));

                    // An empty or null result becomes a null folder rather than an exception;
                    // callers must check for null.
                    if ((folders == null) || (folders.Count == 0))
                    {
                        folder = null;
                    }
                    else
                    {
                        folder = folders[0];
                    }
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
            });

            return folder;
        }

        /// <summary>
        /// Gets the PublicPeople folder.
        /// </summary>
        /// <returns>Public people folder.</returns>
        public Folder GetPublicPeopleFolder()
        {
            Folder folder = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.GetPublicPeopleFolder()", () =>
            {
                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    FindFoldersResponse response = proxy.GetPublicPeopleFolder(this.CurrentConnection);
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);

                    IFolderBuilder folderBuilder = this.CreateFolderBuilder();
                    IList<Folder> folders = this.PrepareDomainObjects(
                        BuildFolderDomainObjects(response.Folders, folderBuilder));

                    if ((folders == null) || (folders.Count == 0))
                    {
                        folder = null;
                    }
                    else
                    {
                        folder = folders[0];
                    }
                }
                catch (FaultException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (SocketException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
                catch (CommunicationException exp)
                {
                    this.HandleException(exp);
                    throw;
                }
            });

            return folder;
        }

        /// <summary>
        /// Retrieves a list of contact type folders based on the supplied criteria.
        /// </summary>
        /// <param name="criteria">FolderSearchCriteria search criteria.</param>
        /// <param name="pageContext">PageContext for paging of returned results.</param>
        /// <returns>A list of Folders of the type Contact Types.</returns>
        public IList<Folder> FindContactTypes(FolderSearchCriteria criteria, PageContext pageContext)
        {
            IList<Folder> folders = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.FindContactTypes(FolderSearchCriteria, PageContext)", () =>
            {
                // The short overload turns on data change management configuration, which the
                // plain FindFolders default options do not request.
                FolderReturnOptions folderReturnOptions = new FolderReturnOptions { IncludeDataChangeManagementConfiguration = true };

                folders = this.FindContactTypes(criteria, folderReturnOptions, pageContext);   
            });

            return folders;
        }

        /// <summary>
        /// Retrieves a list of contact type folders based on the supplied criteria.
        /// </summary>
        /// <param name="criteria">FolderSearchCriteria search criteria.</param>
        /// <param name="options">FolderReturnOptions object specifying requested return fields.</param>
        /// <param name="pageContext">PageContext for paging of returned results.</param>
        /// <returns>A list of Folders of the type Contact Types.</returns>
        public IList<Folder> FindContactTypes(FolderSearchCriteria criteria, FolderReturnOptions options, PageContext pageContext)
        {
            IList<Folder> retFolders = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "FolderManager.FindContactTypes(FolderSearchCriteria, FolderReturnOptions, PageContext)", () =>
            {
                // With no Id, the search is narrowed to the contact type folder class by writing
                // FolderClassId into the caller's criteria object, which keeps that value after
                // the call.
                if (criteria.Id == null)
                {
                    criteria.FolderClassId = InterActionConstants.FolderClassId.ContactType;
                    retFolders = FindFolders(criteria, options, pageContext);
                    return;
                }

                // With an Id, the search runs without forcing the class and the class is checked
                // afterwards, so an id that names some other kind of folder can be detected.
                IList<Folder> tempFolders = FindFolders(criteria, options, pageContext);
                if (tempFolders != null && tempFolders.Count > 0)
                {
                    Folder tempFolder = tempFolders[0];
                    // Only the first folder is checked; a search by Id is expected to return at
                    // most that one folder.
                    if (tempFolder.FolderClass.Id.Equals(InterActionConstants.FolderClassId.ContactType))
                    {
                        retFolders = tempFolders;
                        return;
                    }

                    // A folder using the domain Id was retrieved but was not a contact type folder so we won't
                    // return it as a contact type folder.
                    pageContext.TotalResultCount = 0;
                    // A non-contact-type folder is hidden by returning an empty list, with
                    // TotalResultCount already forced to 0 so the page context matches.
                    retFolders = new List<Folder>();
                    return;
                }

                // An empty or null search result is returned as is, with the page context left as
                // FindFolders set it.
                retFolders = tempFolders;
            });

            return retFolders;
        }

        #region Private Helper Methods

        private Folder GetFirstFolderDomainObject(FolderSearchCriteria criteria, FolderReturnOptions returnOptions)
        {
            IList<Folder> lstFolder = FindFolders(criteria, returnOptions, new PageContext(PagingMode.StandardPaging));

            if (lstFolder.Count > 0)
            {
                return lstFolder[0];
            }

            return null;
        }

        private IList<Folder> GetFolderDomainObjects(FolderSearchCriteria criteria, FolderReturnOptions returnOptions, IFolderBuilder folderBuilder, PageContext pageContext)
        {
            // All three arguments are validated before the criteria and options are turned into
            // transport fields, so a null argument fails here and not inside the builders.
            ManagerArgumentValidator.ValidateArguments(criteria, returnOptions, pageContext);

            FolderSearchCriteriaData transportQueryFields = criteria.BuildTransportQueryFields();
            FolderReturnOptionsData transportReturnFields = returnOptions.BuildTransportReturnFields();

            // Checked before the try block, so a DomainId parse failure in the check is not
            // handled by the catch blocks below.
            bool proceedWithFind = VerifyFolderIdForFindFolders(transportQueryFields);

            try
            {
                if (proceedWithFind == true)
                {
                    // Create the connection via REST
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                    FindFoldersResponse response = proxy.FindFolders(this.CurrentConnection, transportQueryFields, transportReturnFields, pageContext.BuildTransportPageContext());
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    this.CheckForSystemWarnings(response);

                    // The page context is updated from each response: the page size is the number
                    // of folders actually returned, and a missing total count becomes 0.
                    pageContext.ApparentPageSize = response.Folders.Count;
                    pageContext.TotalResultCount = response.TotalCount.HasValue ? response.TotalCount.Value : 0;
                    pageContext.HasNextPage = response.HasNextPage;

                    IList<Folder> folders = this.PrepareDomainObjects(
                        BuildFolderDomainObjects(response.Folders, folderBuilder));

                    return folders;
                }
                else
                {
                    // A skipped find returns an empty list and leaves the page context exactly as
                    // the caller passed it.
                    IList<Folder> folders = new List<Folder>();
                    return folders;
                }
            }
            catch (FaultException exp)
            {
                this.HandleException(exp);
                throw;
            }
            catch (SocketException exp)
            {
                this.HandleException(exp);
                throw;
            }
            catch (CommunicationException exp)
            {
                this.HandleException(exp);
                throw;
            }
        }

        /// <summary>
        /// Checks if the criteria FirmContactId is the user's ContactId (which is not allowed) and returns false if yes.
        /// </summary>
        /// <param name="transportQueryFields">Criteria to check.</param>
        /// <returns>true if proceed with find and false if find should be skipped.</returns>
        private bool VerifyFolderIdForFindFolders(FolderSearchCriteriaData transportQueryFields)
        {
            // If the caller provides the user's contactId (which means a find by folder id with a domain id that 
            // is using the UserContact class type) the engine always returns an no match condition.  We skip 
            // the call to the engine and just return 0 records. 
            if (transportQueryFields.FirmContactId != null)
            {
                // FirmContactId travels as a string in the transport fields, so it is parsed back
                // to read its class type.
                DomainId firmContactId = DomainId.Parse(transportQueryFields.FirmContactId);
                // Only the UserContact class type causes a skip; every other id, and a null
                // FirmContactId, lets the find go ahead.
                if (firmContactId.ClassType == DomainId.DomainIdClassType.UserContact)
                {
                    return false;
                }
            }

            return true;
        }

        private static IList<Folder> BuildFolderDomainObjects(IList<FolderData> folderDataList, IFolderBuilder folderBuilder)
        {
            IList<Folder> folderDomainObjects = new List<Folder>();
            // Folders are built in server order, so the first entry here is the first returned by
            // the server.
            foreach (FolderData folderData in folderDataList)
            {
                folderDomainObjects.Add(folderBuilder.BuildDomainObject(folderData));
            }

            return folderDomainObjects;
        }

        #endregion

        #region Cache Api Methods

        /// <summary>
        /// Used internally for FolderRights cache operation.
        /// </summary>
        /// <param name="criteria">Folder search criteria.</param>
        /// <returns>A list of folder rights.</returns>
        internal IList<UserFolderAccessRightsInternal> FindFolderRightsForFolderRightsCache(
            FolderRightsSearchCriteria criteria)
        {
            // Used by the folder rights cache to load the current user's rights from the server.
            ManagerArgumentValidator.ValidateArguments(criteria);

            try
            {
                List<string> folderIdList = new List<string>();

                // With no Id in the criteria, an empty id list is sent, and what that returns is
                // decided by the server.
                if (criteria.Id != null)
                {
                    folderIdList.Add(criteria.Id.ToString());
                }

                // Create the connection via REST
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                GetMyFolderAccessRightsResponse response = proxy.GetMyFolderAccessRights(this.CurrentConnection, folderIdList);
                if (response.ErrorCode != ErrorCode.Success)
                {
                    this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                this.CheckForSystemWarnings(response);

                IList<UserFolderAccessRightsInternal> lstFolderRights = new List<UserFolderAccessRightsInternal>();
                // Every entry goes through the cache rights builder; an empty response gives an
                // empty, non-null list.
                foreach (UserFolderAccessRightsData eachFolderRightsData in response.CurrentUserAccessRights)
                {
                    UserFolderAccessRightsInternal eachFolderRights =
                    this.CurrentConnection.BuilderFactory.GetCacheFolderRightsBuilder().BuildDomainObject(
                        eachFolderRightsData);

                    lstFolderRights.Add(eachFolderRights);
                }

                return lstFolderRights;
            }
            catch (FaultException exp)
            {
                this.HandleException(exp);
                throw;
            }
            catch (SocketException exp)
            {
                this.HandleException(exp);
                throw;
            }
            catch (CommunicationException exp)
            {
                this.HandleException(exp);
                throw;
            }
        }

        /// <summary>
        /// Retrieves folder types based on the supplied criteria without using the Folder Types cache.
        /// </summary>
        /// <param name="criteria">FolderTypeSearchCriteria criteria to search on.</param>
        /// <returns>A list of retrieved FolderType domains.</returns>
        internal IList<FolderType> FindFolderTypesServer(FolderTypeSearchCriteria criteria)
        {
            // The server loader behind the folder type cache; results are built but not prepared
            // here, because FindFolderTypes prepares them after the cache returns.
            try
            {
                IList<FolderType> lstFolderType = new List<FolderType>();

                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindFolderTypesResponse response = proxy.FindFolderTypes(this.CurrentConnection, criteria.BuildTransportQueryFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                this.CheckForSystemWarnings(response);

                foreach (FolderTypeData transportFolderType in response.FolderTypes)
                {
                    // A builder is fetched from the connection's factory for each folder type
                    // rather than once per call.
                    lstFolderType.Add(CreateFolderTypeBuilder().BuildDomainObject(transportFolderType));
                }

                return lstFolderType;
            }
            catch (FaultException exp)
            {
                this.HandleException(exp);
                throw;
            }
            catch (SocketException exp)
            {
                this.HandleException(exp);
                throw;
            }
            catch (CommunicationException exp)
            {
                this.HandleException(exp);
                throw;
            }
        }

        /// <summary>
        /// Retrieves folder classes based on the supplied criteria.
        /// </summary>
        /// <param name="criteria">FolderClassSearchCriteria criteria to search on.</param>
        /// <returns>A list of found FolderClass domains.</returns>
        internal IList<FolderClass> FindFolderClassesServer(FolderClassSearchCriteria criteria)
        {
            // The server loader behind the folder class cache; unlike FindFolderTypesServer, it
            // prepares its results before returning them, and FindFolderClasses prepares them
            // again.
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindFolderClassesResponse response = proxy.FindFolderClasses(this.CurrentConnection, criteria.BuildTransportQueryFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    this.LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                this.CheckForSystemWarnings(response);

                IList<FolderClass> lstFolderClass = new List<FolderClass>();

                IFolderClassBuilder folderClassBuilder = this.CreateFolderClassBuilder();
                foreach (FolderClassData transportFolderClass in response.FolderClasses)
                {
                    lstFolderClass.Add(folderClassBuilder.BuildDomainObject(transportFolderClass));
                }

                return this.PrepareDomainObjects(lstFolderClass);
            }
            catch (FaultException exp)
            {
                this.HandleException(exp);
                throw;
            }
            catch (SocketException exp)
            {
                this.HandleException(exp);
                throw;
            }
            catch (CommunicationException exp)
            {
                this.HandleException(exp);
                throw;
            }
        }
        #endregion


        /// <summary>
        /// Builders always come from the current connection's factory, so every operation uses the
        /// builder set of the connection in use.
        /// </summary>
        private IFolderBuilder CreateFolderBuilder()
        {
            return this.CurrentConnection.BuilderFactory.GetFolderBuilder();
        }

        private IFolderAccessRightsBuilder CreateFolderAccessorBuilder()
        {
            return this.CurrentConnection.BuilderFactory.GetFolderAccessRightsBuilder();
        }

        private IFolderTypeBuilder CreateFolderTypeBuilder()
        {
            return this.CurrentConnection.BuilderFactory.GetFolderTypeBuilder();
        }

        private IFolderClassBuilder CreateFolderClassBuilder()
        {
            return this.CurrentConnection.BuilderFactory.GetFolderClassBuilder();
        }
    }
}
