/*
 * Exposes CRM operations as typed client methods, each of which turns into exactly one REST call
 * made through the shared proxy base class. Every public method takes an IConnection plus request
 * data, wraps a single call on m_RESTService in a lambda, and hands both to InvokeRestService,
 * which produces the typed response that is returned. The proxy keeps no state of its own between
 * calls; its only setup is done by the constructors, which set the client version and run
 * Initialize with a ProxySettings carrying the service path. Some overloads adapt their arguments
 * first: they pick basic or advanced criteria by sending null for the other kind, wrap a single id
 * in a list, or read an entity's Id out for update calls.
 */
namespace ZalsaRen.InterAction.API.REST.Proxy
{
	using System;
	using System.Collections.Generic;

	using ZalsaRen.InterAction.API.Common;
	using ZalsaRen.InterAction.API.Transport.Requests;
	using ZalsaRen.InterAction.API.Transport.Responses;
	using ZalsaRen.InterAction.API.Transport.Objects;
	using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
	using ZalsaRen.InterAction.API.WebServer;

	using T = ZalsaRen.InterAction.API.Transport;

	/// <summary>
	/// m_RESTService and InvokeRestService come from ProxyBase over ICRMService, so how a call
	/// reaches the server is decided there; this class only shapes arguments and names the response
	/// type.
	/// </summary>
	public class CRMProxy : ProxyBase<ICRMService>
	{
		/// <summary>
		/// Relative endpoint path that both constructors place in
		/// ProxySettings.RelativeServiceUriPath, so changing it moves every call in this class to a
		/// different service path.
		/// </summary>
		private const string ServicePath = "CRMService.svc";

		/// <summary>
		/// Constructor. Use this version of the constructor when you want to connect to an out-of-process T.
		/// Then provide the T URI when your application creates a TransportExplicitConnection.
		/// </summary>
		public CRMProxy()
		{
			// Assigned before Initialize runs, so any use of ClientApiAssemblyVersion during
			// initialization sees this value rather than an unset one; the parameterless Version
			// constructor yields version 0.0.
			ClientApiAssemblyVersion = new Version();

			// Only the relative path is supplied here, so ApiRestBaseUri keeps whatever default
			// ProxySettings gives it.
			Initialize(new ProxySettings() { RelativeServiceUriPath = ServicePath });
		}

		/// <summary>
		/// Constructor. Use this version of the constructor when you want to connect to an out-of-process T.
		/// Then provide the T URI when your application creates a TransportExplicitConnection.
		/// </summary>
		public CRMProxy(string uri)
		{
			// Same version assignment as the parameterless constructor, kept ahead of Initialize
			// for the same ordering reason.
			ClientApiAssemblyVersion = new Version();

			// The caller's uri becomes ApiRestBaseUri, paired with the same relative path; the
			// string is passed on as given, with no null or format check in this class.
			Initialize(new ProxySettings() { ApiRestBaseUri = uri, RelativeServiceUriPath = ServicePath });
		}


		#region Contact Service Methods

		/// <summary>
		/// Term-based contact search with paging; the criteria, return options and page context
		/// reach the service unchanged. Because the call sits inside a lambda, the service method
		/// runs only when InvokeRestService invokes it, not when this method is entered, and the
		/// same holds for every method below.
		/// </summary>
		public FindContactsByTermsResponse FindContactsByTerms(IConnection connection, ContactSearchByTermsCriteriaData searchCriteria, ContactReturnOptionsData returnOptions, PageContextData pageContext)
		{
			return InvokeRestService<FindContactsByTermsResponse>(connection, () => m_RESTService.FindContactsByTerms(searchCriteria, returnOptions, pageContext));
		}

		/// <summary>
		/// Advanced-search overload: the service's FindContacts takes both criteria kinds, and this
		/// overload sends searchCriteria as null so only the advanced criteria apply.
		/// </summary>
		public FindContactsResponse FindContacts(IConnection connection, ContactAdvancedSearchCriteriaData advancedSearchCriteria, ContactReturnOptionsData returnOptions, PageContextData pageContext)
		{
			return InvokeRestService<FindContactsResponse>(connection, () => m_RESTService.FindContacts(searchCriteria: null, advancedSearchCriteria: advancedSearchCriteria, returnOptions: returnOptions, pageContext: pageContext));
		}

		/// <summary>
		/// Basic-search counterpart of the overload above: searchCriteria is sent and
		/// advancedSearchCriteria is null. Named arguments bind each value to its slot by name, so
		/// the two criteria cannot land in each other's parameter even though both are passed.
		/// </summary>
		public FindContactsResponse FindContacts(IConnection connection, ContactSearchCriteriaData searchCriteria, ContactReturnOptionsData returnOptions, PageContextData pageContext)
		{
			return InvokeRestService<FindContactsResponse>(connection, () => m_RESTService.FindContacts(searchCriteria, advancedSearchCriteria: null, returnOptions: returnOptions, pageContext: pageContext));
		}

		/// <summary>
		/// Folder search with paging; all three data objects are forwarded unchanged.
		/// </summary>
		public FindFoldersResponse FindFolders(IConnection connection, FolderSearchCriteriaData folderSearchCriteria, FolderReturnOptionsData returnOptions, PageContextData pageContext)
		{
			return InvokeRestService<FindFoldersResponse>(connection, () => m_RESTService.FindFolders(folderSearchCriteria, returnOptions, pageContext));
		}

		/// <summary>
		/// Needs no criteria: the service call takes no arguments, and the answer comes back in the
		/// same FindFoldersResponse shape that a folder search returns.
		/// </summary>
		public FindFoldersResponse GetPublicCompaniesFolder(IConnection connection)
		{
			return InvokeRestService<FindFoldersResponse>(connection, () => m_RESTService.GetPublicCompaniesFolder());
		}

		/// <summary>
		/// Mirrors GetPublicCompaniesFolder, calling the service's people-folder method instead and
		/// returning the same response type.
		/// </summary>
		public FindFoldersResponse GetPublicPeopleFolder(IConnection connection)
		{
			return InvokeRestService<FindFoldersResponse>(connection, () => m_RESTService.GetPublicPeopleFolder());
		}

		/// <summary>
		/// Custom-entity search with paging; criteria, options and page context are forwarded
		/// unchanged.
		/// </summary>
		public FindCustomEntitiesResponse FindCustomEntities(IConnection connection, CustomEntitySearchCriteriaData searchCriteria, CustomEntityReturnOptionsData returnOptions, PageContextData pageContext)
		{
			return InvokeRestService<FindCustomEntitiesResponse>(connection, () => m_RESTService.FindCustomEntities(searchCriteria, returnOptions, pageContext));
		}

		/// <summary>
		/// Unlike FindCustomEntities, no PageContextData is taken or sent, so the call carries only
		/// criteria and return options.
		/// </summary>
		public FindCustomEntityDefinitionsResponse FindCustomEntityDefinitions(IConnection connection, CustomEntityDefinitionSearchCriteriaData searchCriteria, CustomEntityDefinitionReturnOptionsData returnOptions)
		{
			return InvokeRestService<FindCustomEntityDefinitionsResponse>(connection, () => m_RESTService.FindCustomEntityDefinitions(searchCriteria, returnOptions));
		}

		/// <summary>
		/// Same two-argument shape as FindCustomEntityDefinitions, for field definitions.
		/// </summary>
		public FindCustomEntityFieldDefinitionsResponse FindCustomEntityFieldDefinitions(IConnection connection, CustomEntityFieldDefinitionSearchCriteriaData searchCriteria, CustomEntityFieldDefinitionReturnOptionsData returnOptions)
		{
			return InvokeRestService<FindCustomEntityFieldDefinitionsResponse>(connection, () => m_RESTService.FindCustomEntityFieldDefinitions(searchCriteria, returnOptions));
		}

		public AddFolderResponse AddFolder(IConnection connection, FolderData folder, FolderAccessRightsData accessRights, string folderTemplateId)
		{
			return InvokeRestService<AddFolderResponse>(connection, () => m_RESTService.AddFolder(folder, accessRights));
		}

		/// <summary>
		/// The whole entity object is sent as the request body; no Id is passed separately on add,
		/// unlike the update call below.
		/// </summary>
		public AddCustomEntityResponse AddCustomEntity(IConnection connection, CustomEntityData customEntityData)
		{
			return InvokeRestService<AddCustomEntityResponse>(connection, () => m_RESTService.AddCustomEntity(customEntityData));
		}

		/// <summary>
		/// Update calls pass the entity's Id as a separate first argument and the full object
		/// second. Id is read only when the lambda runs, so a null customEntityData throws
		/// NullReferenceException during that invocation inside InvokeRestService rather than on
		/// entry to this method.
		/// </summary>
		public UpdateCustomEntityResponse UpdateCustomEntity(IConnection connection, CustomEntityData customEntityData)
		{
			return InvokeRestService<UpdateCustomEntityResponse>(connection, () => m_RESTService.UpdateCustomEntity(customEntityData.Id, customEntityData));
		}

		/// <summary>
		/// Adds a task from the full TaskData object, with no separate id.
		/// </summary>
		public AddTaskResponse AddTask(IConnection connection, TaskData taskData)
		{
			return InvokeRestService<AddTaskResponse>(connection, () => m_RESTService.AddTask(taskData));
		}

		public UpdateTaskResponse UpdateTask(IConnection connection, TaskData taskData)
		{
			// Same Id-plus-object pattern as UpdateCustomEntity, with taskData.Id read when the
			// lambda runs.
			return InvokeRestService<UpdateTaskResponse>(connection, () => m_RESTService.UpdateTask(taskData.Id, taskData));
		}

		/// <summary>
		/// Deletes are keyed by a single string id that is forwarded as given.
		/// </summary>
		public DeleteTaskResponse DeleteTask(IConnection connection, string taskId)
		{
			return InvokeRestService<DeleteTaskResponse>(connection, () => m_RESTService.DeleteTask(taskId));
		}

		public DeleteMilestoneResponse DeleteMilestone(IConnection connection, string milestoneId)
		{
			return InvokeRestService<DeleteMilestoneResponse>(connection, () => m_RESTService.DeleteMilestone(milestoneId));
		}

		public UpdateMilestoneResponse UpdateMilestone(IConnection connection, MilestoneData milestoneData)
		{
			// Same Id-plus-object pattern, with milestoneData.Id read when the lambda runs.
			return InvokeRestService<UpdateMilestoneResponse>(connection, () => m_RESTService.UpdateMilestone(milestoneData.Id, milestoneData));
		}

		public AddMilestoneResponse AddMilestone(IConnection connection, MilestoneData milestoneData)
		{
			// Adds a milestone from the whole MilestoneData object.
			return InvokeRestService<AddMilestoneResponse>(connection, () => m_RESTService.AddMilestone(milestoneData));
		}

		public DeleteFolderResponse DeleteFolder(IConnection connection, string folderId, string deleteAction)
		{
			// deleteAction is forwarded as a raw string; this class does not check or interpret
			// it, so its allowed values are whatever the service accepts.
			return InvokeRestService<DeleteFolderResponse>(connection, () => m_RESTService.DeleteFolder(folderId, deleteAction));
		}

		public DeleteCustomEntityResponse DeleteCustomEntity(IConnection connection, string id, string entityIdentifier)
		{
			// Both strings go to the service in the same order they arrive: id first,
			// entityIdentifier second.
			return InvokeRestService<DeleteCustomEntityResponse>(connection, () => m_RESTService.DeleteCustomEntity(id, entityIdentifier));
		}

		public GetFolderAccessRightsResponse GetFolderAccessRights(IConnection connection, string folderId)
		{
			// Access rights for one folder, addressed by its id.
			return InvokeRestService<GetFolderAccessRightsResponse>(connection, () => m_RESTService.GetFolderAccessRights(folderId));
		}

		public GetMyFolderAccessRightsResponse GetMyFolderAccessRights(IConnection connection, List<string> folderIds)
		{
			// Takes a list of folder ids in one call; the list instance itself is captured by the
			// lambda, so changes the caller makes to it before the lambda runs would be seen by
			// the call.
			return InvokeRestService<GetMyFolderAccessRightsResponse>(connection, () => m_RESTService.GetMyFolderAccessRights(folderIds));
		}

		public FindFolderTypesResponse FindFolderTypes(IConnection connection, FolderTypeSearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindFolderTypesResponse>(connection, () => m_RESTService.FindFolderTypes(searchCriteria));
		}

		/// <summary>
		/// No arguments besides the connection; the folder ids come back in a
		/// FindFolderIdsResponse.
		/// </summary>
		public FindFolderIdsResponse FindFirmPersonnelFolderIds(IConnection connection)
		{
			return InvokeRestService<FindFolderIdsResponse>(connection, () => m_RESTService.FindFirmPersonnelFolderIds());
		}

		public FindFolderTemplatesResponse FindFolderTemplates(IConnection connection, FolderTemplateSearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindFolderTemplatesResponse>(connection, () => m_RESTService.FindFolderTemplates(searchCriteria));
		}

		public UpdateFolderResponse UpdateFolder(IConnection connection, FolderData folder)
		{
			// Update with the folder's own Id as the first argument and the whole folder second.
			return InvokeRestService<UpdateFolderResponse>(connection, () => m_RESTService.UpdateFolder(folder.Id, folder));
		}

		public AddContactResponse AddContact(IConnection connection, ContactData contact, ContactAddOptionsData addOptions)
		{
			// Single-contact add; the same ContactAddOptionsData type is used by the list overload
			// and by the promote and break-share calls below.
			return InvokeRestService<AddContactResponse>(connection, () => m_RESTService.AddContact(contact, addOptions));
		}

		public AddContactsResponse AddContacts(IConnection connection, List<ContactData> contacts, ContactAddOptionsData addOptions)
		{
			// Batch form of AddContact: the whole list and one shared options object go out in a
			// single service call.
			return InvokeRestService<AddContactsResponse>(connection, () => m_RESTService.AddContacts(contacts, addOptions));
		}

		public DeleteContactResponse DeleteContact(IConnection connection, string contactId)
		{
			return InvokeRestService<DeleteContactResponse>(connection, () => m_RESTService.DeleteContact(contactId));
		}

		public UpdateContactResponse UpdateContact(IConnection connection, ContactData contact)
		{
			// Same Id-plus-object pattern as the other updates, reading contact.Id when the lambda
			// runs.
			return InvokeRestService<UpdateContactResponse>(connection, () => m_RESTService.UpdateContact(contact.Id, contact));
		}

		public AddContactsToFolderResponse AddContactsToFolder(IConnection connection, string folderId, List<string> firmContactIds, bool? setUserAsSponsor)
		{
			// setUserAsSponsor is nullable and forwarded as is, so null reaches the service
			// unchanged rather than being turned into false.
			return InvokeRestService<AddContactsToFolderResponse>(connection, () => m_RESTService.AddContactsToFolder(folderId, firmContactIds, setUserAsSponsor));
		}

		public RemoveContactsFromFolderResponse RemoveContactsFromFolder(IConnection connection, string folderId, List<string> firmContactIds)
		{
			// List form of removal; the single-id overload below ends up calling this same service
			// method.
			return InvokeRestService<RemoveContactsFromFolderResponse>(connection, () => m_RESTService.RemoveContactsFromFolder(folderId, firmContactIds));
		}

		/// <summary>
		/// Convenience overload: builds a new one-element list around firmContactId and calls the
		/// same service method as the list overload. A null firmContactId is still added, giving a
		/// list that holds one null element.
		/// </summary>
		public RemoveContactsFromFolderResponse RemoveContactsFromFolder(IConnection connection, string folderId, string firmContactId)
		{
			// The list is built before the lambda so the lambda captures a fully populated list;
			// with id "c1" the service receives ["c1"].
			var firmContactIds = new List<string>();
			firmContactIds.Add(firmContactId);
			return InvokeRestService<RemoveContactsFromFolderResponse>(connection, () => m_RESTService.RemoveContactsFromFolder(folderId, firmContactIds));
		}

		public AddActivityResponse AddActivity(IConnection connection, ActivityData activity, List<string> contactIds)
		{
			// An activity is added together with the list of contact ids to link it to, both sent
			// in one call.
			return InvokeRestService<AddActivityResponse>(connection, () => m_RESTService.AddActivity(activity, contactIds));
		}

		public AddActivityTypeResponse AddActivityType(IConnection connection, ActivityTypeData activityType)
		{
			// Activity types and activity type groups are added through separate service methods
			// with their own data types.
			return InvokeRestService<AddActivityTypeResponse>(connection, () => m_RESTService.AddActivityType(activityType));
		}

		public AddActivityTypeGroupResponse AddActivityTypeGroup(IConnection connection, ActivityTypeGroupData activityTypeGroup)
		{
			return InvokeRestService<AddActivityTypeGroupResponse>(connection, () => m_RESTService.AddActivityTypeGroup(activityTypeGroup));
		}

		public UpdateActivityResponse UpdateActivity(IConnection connection, ActivityData activity)
		{
			// Same Id-plus-object pattern, reading activity.Id when the lambda runs.
			return InvokeRestService<UpdateActivityResponse>(connection, () => m_RESTService.UpdateActivity(activity.Id, activity));
		}

		public DeleteActivityResponse DeleteActivity(IConnection connection, string activityId)
		{
			return InvokeRestService<DeleteActivityResponse>(connection, () => m_RESTService.DeleteActivity(activityId));
		}

		public FindActivitiesResponse FindActivities(IConnection connection, ActivitySearchCriteriaData searchCriteriaData, ActivityReturnOptionsData returnOptionsData, PageContextData pageContext)
		{
			// Basic-criteria overload of FindActivities: advancedSearchCriteriaData is sent as
			// null. The advanced overload further down fills the other slot instead.
			return InvokeRestService<FindActivitiesResponse>(connection, () => m_RESTService.FindActivities(searchCriteriaData, advancedSearchCriteriaData: null, returnOptionsData: returnOptionsData, pageContext: pageContext));
		}

		[Obsolete("FindWatchedActivities is obsolete.  FindContactAlerts should be used instead")]
		public FindWatchedActivitiesResponse FindWatchedActivities(IConnection connection, WatchedActivitySearchCriteriaData watchedActivitySearchCriteria, ActivityReturnOptionsData watchedActivityReturnOptionsData, PageContextData pageContext)
		{
			// The body still forwards to the service's FindWatchedActivities; the Obsolete
			// attribute only makes the compiler warn callers.
			return InvokeRestService<FindWatchedActivitiesResponse>(connection, () => m_RESTService.FindWatchedActivities(watchedActivitySearchCriteria, watchedActivityReturnOptionsData, pageContext));
		}

		public FindActivityContactsResponse FindActivityContacts(IConnection connection, ActivityContactSearchCriteriaData searchCriteriaData, ActivityContactReturnOptionsData returnOptionsData, PageContextData pageContext)
		{
			// Paged search over activity contacts, forwarded unchanged.
			return InvokeRestService<FindActivityContactsResponse>(connection, () => m_RESTService.FindActivityContacts(searchCriteriaData, returnOptionsData, pageContext));
		}

		/// <summary>
		/// Calls the FindAppointmentContacts method in the Service Layer.
		/// </summary>
		/// <param name="returnOptions">If null, the search is based on default return options for this method.</param>
		public FindAppointmentContactsResponse FindAppointmentContacts(IConnection connection, AppointmentContactSearchCriteriaData searchCriteria, AppointmentContactReturnOptionsData returnOptions, PageContextData pageContext)
		{
			return InvokeRestService<FindAppointmentContactsResponse>(connection, () => m_RESTService.FindAppointmentContacts(searchCriteria, returnOptions, pageContext));
		}

		public FindActivitiesResponse GetActivity(IConnection connection, string activityId)
		{
			// Single lookups by id return the plural Find response type, so callers read the one
			// activity from the same result shape a search returns; the Get methods that follow
			// work the same way.
			return InvokeRestService<FindActivitiesResponse>(connection, () => m_RESTService.GetActivity(activityId));
		}

		public FindActivityTypesResponse GetActivityType(IConnection connection, string activityTypeId)
		{
			return InvokeRestService<FindActivityTypesResponse>(connection, () => m_RESTService.GetActivityType(activityTypeId));
		}

		public FindActivityTypeGroupsResponse GetActivityTypeGroup(IConnection connection, string activityTypeGroupId)
		{
			return InvokeRestService<FindActivityTypeGroupsResponse>(connection, () => m_RESTService.GetActivityTypeGroup(activityTypeGroupId));
		}

		public FindAddressesResponse GetAddress(IConnection connection, string addressId, string contactId)
		{
			// Argument order here is addressId then contactId, the reverse of GetPhone and
			// GetElectronicAddress, which take contactId first; both are plain strings, so
			// swapping them compiles without error.
			return InvokeRestService<FindAddressesResponse>(connection, () => m_RESTService.GetAddress(addressId, contactId));
		}

		public FindAppointmentsResponse GetAppointment(IConnection connection, string appointmentId)
		{
			return InvokeRestService<FindAppointmentsResponse>(connection, () => m_RESTService.GetAppointment(appointmentId));
		}

		public FindContactsResponse GetContact(IConnection connection, string contactId)
		{
			// Lookup of one contact by id, answered in the FindContactsResponse shape that contact
			// searches also use.
			return InvokeRestService<FindContactsResponse>(connection, () => m_RESTService.GetContact(contactId));
		}

		/// <summary>
		/// Advanced-criteria overload of FindActivities: the parameter is named searchCriteriaData
		/// but goes into the advancedSearchCriteriaData slot, while the basic slot is sent as null.
		/// </summary>
		public FindActivitiesResponse FindActivities(IConnection connection, ActivityAdvancedSearchCriteriaData searchCriteriaData, ActivityReturnOptionsData returnOptionsData, PageContextData pageContext)
		{
			return InvokeRestService<FindActivitiesResponse>(connection, () => m_RESTService.FindActivities(searchCriteriaData: null, advancedSearchCriteriaData: searchCriteriaData, returnOptionsData: returnOptionsData, pageContext: pageContext));
		}

		public AddContactsToActivityResponse AddContactsToActivity(IConnection connection, string activityId, List<string> contactIds)
		{
			// Links an existing activity to more contacts in one call; the paired removal below
			// takes the same id and list shape.
			return InvokeRestService<AddContactsToActivityResponse>(connection, () => m_RESTService.AddContactsToActivity(activityId, contactIds));
		}

		public RemoveContactsFromActivityResponse RemoveContactsFromActivity(IConnection connection, string activityId, List<string> contactIds)
		{
			// Counterpart of AddContactsToActivity with the same argument shape.
			return InvokeRestService<RemoveContactsFromActivityResponse>(connection, () => m_RESTService.RemoveContactsFromActivity(activityId, contactIds));
		}

		public FindActivityTypesResponse FindActivityTypes(IConnection connection, ActivityTypeSearchCriteriaData searchCriteriaData)
		{
			// Type and group searches take only criteria, with no return options or paging.
			return InvokeRestService<FindActivityTypesResponse>(connection, () => m_RESTService.FindActivityTypes(searchCriteriaData));
		}

		public FindActivityTypeGroupsResponse FindActivityTypeGroups(IConnection connection, ActivityTypeGroupSearchCriteriaData searchCriteriaData)
		{
			return InvokeRestService<FindActivityTypeGroupsResponse>(connection, () => m_RESTService.FindActivityTypeGroups(searchCriteriaData));
		}

		public UpdateActivityTypeResponse UpdateActivityType(IConnection connection, ActivityTypeData activityType)
		{
			// Same Id-plus-object pattern, reading activityType.Id when the lambda runs.
			return InvokeRestService<UpdateActivityTypeResponse>(connection, () => m_RESTService.UpdateActivityType(activityType.Id, activityType));
		}

		public UpdateActivityTypeGroupResponse UpdateActivityTypeGroup(IConnection connection, ActivityTypeGroupData activityTypeGroup)
		{
			// Same Id-plus-object pattern for type groups.
			return InvokeRestService<UpdateActivityTypeGroupResponse>(connection, () => m_RESTService.UpdateActivityTypeGroup(activityTypeGroup.Id, activityTypeGroup));
		}

		public DeleteActivityTypeResponse DeleteActivityType(IConnection connection, string activityTypeId)
		{
			return InvokeRestService<DeleteActivityTypeResponse>(connection, () => m_RESTService.DeleteActivityType(activityTypeId));
		}

		public DeleteActivityTypeGroupResponse DeleteActivityTypeGroup(IConnection connection, string activityTypeGroupId)
		{
			return InvokeRestService<DeleteActivityTypeGroupResponse>(connection, () => m_RESTService.DeleteActivityTypeGroup(activityTypeGroupId));
		}

		public FindAppointmentsResponse FindAppointments(IConnection connection, AppointmentSearchCriteriaData searchCriteria, AppointmentReturnOptionsData returnOptions, PageContextData pageContext)
		{
			// Basic appointment search: advancedSearchCriteriaData is null.
			return InvokeRestService<FindAppointmentsResponse>(connection, () => m_RESTService.FindAppointments(searchCriteria, advancedSearchCriteriaData: null, returnOptions: returnOptions, pageContext: pageContext));
		}

		public FindAppointmentsResponse FindAppointments(IConnection connection, AppointmentAdvancedSearchCriteriaData advancedSearchCriteriaData, AppointmentReturnOptionsData returnOptions, PageContextData pageContext)
		{
			// Advanced appointment search: searchCriteria is null, so only the advanced criteria
			// apply.
			return InvokeRestService<FindAppointmentsResponse>(connection, () => m_RESTService.FindAppointments(searchCriteria: null, advancedSearchCriteriaData: advancedSearchCriteriaData, returnOptions: returnOptions, pageContext: pageContext));
		}

		public FindLocationTypesResponse FindLocationTypes(IConnection connection, LocationTypeSearchCriteriaData criteria)
		{
			// Location type search by criteria only.
			return InvokeRestService<FindLocationTypesResponse>(connection, () => m_RESTService.FindLocationTypes(criteria));
		}

		public FindLocationTypesResponse GetLocationType(IConnection connection, string locationTypeId)
		{
			// Single location type lookup returned in the search response shape.
			return InvokeRestService<FindLocationTypesResponse>(connection, () => m_RESTService.GetLocationType(locationTypeId));
		}

		public FindRelationshipTypesResponse FindRelationshipTypes(IConnection connection, RelationshipTypeSearchCriteriaData criteria)
		{
			return InvokeRestService<FindRelationshipTypesResponse>(connection, () => m_RESTService.FindRelationshipTypes(criteria));
		}

		public FindRelationshipStrengthRangeSetsResponse FindRelationshipStrengthRangeSets(IConnection connection, RelationshipStrengthRangeSetSearchCriteriaData criteria)
		{
			// Strength range set search, criteria only, with no paging.
			return InvokeRestService<FindRelationshipStrengthRangeSetsResponse>(connection, () => m_RESTService.FindRelationshipStrengthRangeSets(criteria));
		}

		public FindPhoneTypesResponse FindPhoneTypes(IConnection connection, PhoneTypeSearchCriteriaData criteria)
		{
			return InvokeRestService<FindPhoneTypesResponse>(connection, () => m_RESTService.FindPhoneTypes(criteria));
		}

		public FindPhonesResponse GetPhone(IConnection connection, string contactId, string phoneId)
		{
			// contactId comes first here, then phoneId, matching GetElectronicAddress but not
			// GetAddress.
			return InvokeRestService<FindPhonesResponse>(connection, () => m_RESTService.GetPhone(contactId, phoneId));
		}

		/// <summary>
		/// Despite the plural method name, one id is forwarded to the service's singular
		/// GetPhoneType.
		/// </summary>
		public FindPhoneTypesResponse GetPhoneTypes(IConnection connection, string phoneTypeId)
		{
			return InvokeRestService<FindPhoneTypesResponse>(connection, () => m_RESTService.GetPhoneType(phoneTypeId));
		}

		public FindRelationshipsResponse GetRelationship(IConnection connection, string relationshipId)
		{
			// Lookup of one relationship by id, answered in the FindRelationshipsResponse shape.
			return InvokeRestService<FindRelationshipsResponse>(connection, () => m_RESTService.GetRelationship(relationshipId));
		}

		public FindRelationshipTypesResponse GetRelationshipType(IConnection connection, string relationshipTypeId)
		{
			return InvokeRestService<FindRelationshipTypesResponse>(connection, () => m_RESTService.GetRelationshipType(relationshipTypeId));
		}

		public FindRelationshipStrengthRangeSetsResponse GetRelationshipStrengthRangeSet(IConnection connection, string relationshipStrengthRangeSetId)
		{
			return InvokeRestService<FindRelationshipStrengthRangeSetsResponse>(connection, () => m_RESTService.GetRelationshipStrengthRangeSet(relationshipStrengthRangeSetId));
		}

		public FindElectronicAddressTypesResponse FindElectronicAddressTypes(IConnection connection, ElectronicAddressTypeSearchCriteriaData criteria)
		{
			return InvokeRestService<FindElectronicAddressTypesResponse>(connection, () => m_RESTService.FindElectronicAddressTypes(criteria));
		}

		public FindElectronicAddressesResponse GetElectronicAddress(IConnection connection, string contactId, string electronicAddressId)
		{
			// contactId first, then electronicAddressId, as in GetPhone.
			return InvokeRestService<FindElectronicAddressesResponse>(connection, () => m_RESTService.GetElectronicAddress(contactId, electronicAddressId));
		}

		public FindElectronicAddressTypesResponse GetElectronicAddressType(IConnection connection, string electronicAddressTypeId)
		{
			return InvokeRestService<FindElectronicAddressTypesResponse>(connection, () => m_RESTService.GetElectronicAddressType(electronicAddressTypeId));
		}

		public FindFolderClassesResponse GetFolderClass(IConnection connection, string folderClassId)
		{
			// Folder class lookup by id, in the FindFolderClassesResponse shape.
			return InvokeRestService<FindFolderClassesResponse>(connection, () => m_RESTService.GetFolderClass(folderClassId));
		}

		public FindFoldersResponse GetFolder(IConnection connection, string folderId)
		{
			// Lookup of one folder by id; the result uses the same FindFoldersResponse as a folder
			// search.
			return InvokeRestService<FindFoldersResponse>(connection, () => m_RESTService.GetFolder(folderId));
		}

		public FindFolderTemplatesResponse GetFolderTemplate(IConnection connection, string folderTemplateId)
		{
			return InvokeRestService<FindFolderTemplatesResponse>(connection, () => m_RESTService.GetFolderTemplate(folderTemplateId));
		}

		public FindFolderTypesResponse GetFolderType(IConnection connection, string folderTypeId)
		{
			return InvokeRestService<FindFolderTypesResponse>(connection, () => m_RESTService.GetFolderType(folderTypeId));
		}

		public FindFolderClassesResponse FindFolderClasses(IConnection connection, FolderClassSearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindFolderClassesResponse>(connection, () => m_RESTService.FindFolderClasses(searchCriteria));
		}

		/// <summary>
		/// Single-id overload: wraps folderId in a new one-element list and reaches the same
		/// service method as the list overload, so "f1" is sent as ["f1"].
		/// </summary>
		public AddToMyFrequentlyUsedFoldersResponse AddToMyFrequentlyUsedFolders(IConnection connection, string folderId)
		{
			var folderIds = new List<string>();
			folderIds.Add(folderId);
			return InvokeRestService<AddToMyFrequentlyUsedFoldersResponse>(connection, () => m_RESTService.AddToMyFrequentlyUsedFolders(folderIds));
		}

		public AddToMyFrequentlyUsedFoldersResponse AddToMyFrequentlyUsedFolders(IConnection connection, List<string> folderIds)
		{
			// List form; the list passes through as given, including an empty list.
			return InvokeRestService<AddToMyFrequentlyUsedFoldersResponse>(connection, () => m_RESTService.AddToMyFrequentlyUsedFolders(folderIds));
		}

		/// <summary>
		/// Single-id removal, built the same way as the single-id add above, from a one-element
		/// list.
		/// </summary>
		public RemoveFromMyFrequentlyUsedFoldersResponse RemoveFromMyFrequentlyUsedFolders(IConnection connection, string folderId)
		{
			var folderIds = new List<string>();
			folderIds.Add(folderId);
			return InvokeRestService<RemoveFromMyFrequentlyUsedFoldersResponse>(connection, () => m_RESTService.RemoveFromMyFrequentlyUsedFolders(folderIds));
		}

		public RemoveFromMyFrequentlyUsedFoldersResponse RemoveFromMyFrequentlyUsedFolders(IConnection connection, List<string> folderIds)
		{
			// List form of removal, forwarded unchanged.
			return InvokeRestService<RemoveFromMyFrequentlyUsedFoldersResponse>(connection, () => m_RESTService.RemoveFromMyFrequentlyUsedFolders(folderIds));
		}

		public AddContactToMyCollectionResponse AddContactToMyCollection(IConnection connection, string firmContactId)
		{
			// Adding to the caller's collection takes a firmContactId.
			return InvokeRestService<AddContactToMyCollectionResponse>(connection, () => m_RESTService.AddContactToMyCollection(firmContactId));
		}

		public RemoveContactFromMyCollectionResponse RemoveContactFromMyCollection(IConnection connection, string userContactId)
		{
			// Removal is keyed by a parameter named userContactId, not the firmContactId used when
			// adding; this class does not convert one into the other.
			return InvokeRestService<RemoveContactFromMyCollectionResponse>(connection, () => m_RESTService.RemoveContactFromMyCollection(userContactId));
		}

		public PromoteUserContactsToFirmResponse PromoteUserContactsToFirm(IConnection connection, List<string> userContactIds, ContactAddOptionsData addOptions)
		{
			// Several user contact ids go out in one call, with one shared options object.
			return InvokeRestService<PromoteUserContactsToFirmResponse>(connection, () => m_RESTService.PromoteUserContactsToFirm(userContactIds, addOptions));
		}

		public BreakShareUsersToFirmResponse BreakShareUsersToFirm(IConnection connection, List<string> userContactIds, ContactAddOptionsData addOptions)
		{
			// Same argument shape as PromoteUserContactsToFirm; it forwards to the service method
			// named BreakShareUserToFirm.
			return InvokeRestService<BreakShareUsersToFirmResponse>(connection, () => m_RESTService.BreakShareUserToFirm(userContactIds, addOptions));
		}

		public FindRelationshipsResponse FindRelationships(IConnection connection, RelationshipSearchCriteriaData searchCriteria, RelationshipReturnOptionsData returnOptions, PageContextData pageContext)
		{
			// Basic relationship search: advancedSearchCriteria is null.
			return InvokeRestService<FindRelationshipsResponse>(connection, () => m_RESTService.FindRelationships(searchCriteria, advancedSearchCriteria: null, returnOptions: returnOptions, pageContext: pageContext));
		}

		public FindRelationshipsResponse FindRelationships(IConnection connection, RelationshipAdvancedSearchCriteriaData advancedSearchCriteria, RelationshipReturnOptionsData returnOptions, PageContextData pageContext)
		{
			// Advanced relationship search: searchCriteria is null.
			return InvokeRestService<FindRelationshipsResponse>(connection, () => m_RESTService.FindRelationships(searchCriteria: null, advancedSearchCriteria: advancedSearchCriteria, returnOptions: returnOptions, pageContext: pageContext));
		}

		public AddRelationshipResponse AddRelationship(IConnection connection, RelationshipData relationship)
		{
			// Adds a relationship from the whole RelationshipData object.
			return InvokeRestService<AddRelationshipResponse>(connection, () => m_RESTService.AddRelationship(relationship));
		}

		public DeleteRelationshipResponse DeleteRelationship(IConnection connection, string relationshipId)
		{
			return InvokeRestService<DeleteRelationshipResponse>(connection, () => m_RESTService.DeleteRelationship(relationshipId));
		}

		public UpdateRelationshipResponse UpdateRelationship(IConnection connection, RelationshipData relationship)
		{
			// Same Id-plus-object pattern, reading relationship.Id when the lambda runs.
			return InvokeRestService<UpdateRelationshipResponse>(connection, () => m_RESTService.UpdateRelationship(relationship.Id, relationship));
		}

		public FindCountriesResponse FindCountries(IConnection connection, CountrySearchCriteriaData serverCountrySearchCriteria, CountryReturnOptionsData countryReturnOptions)
		{
			// Country search takes criteria and return options but no paging.
			return InvokeRestService<FindCountriesResponse>(connection, () => m_RESTService.FindCountries(serverCountrySearchCriteria, countryReturnOptions));
		}

		public FindCountriesResponse GetCountry(IConnection connection, string countryId)
		{
			return InvokeRestService<FindCountriesResponse>(connection, () => m_RESTService.GetCountry(countryId));
		}

		public FindStatesResponse FindStates(IConnection connection, StateSearchCriteriaData queryFields)
		{
			// State search is criteria only; the parameter named queryFields is the search
			// criteria object.
			return InvokeRestService<FindStatesResponse>(connection, () => m_RESTService.FindStates(queryFields));
		}

		public FindStatesResponse GetState(IConnection connection, string stateId)
		{
			return InvokeRestService<FindStatesResponse>(connection, () => m_RESTService.GetState(stateId));
		}

		public FindTasksResponse GetTask(IConnection connection, string taskId)
		{
			// Lookups for tasks and their priority, status and type each forward one id and return
			// the matching Find response.
			return InvokeRestService<FindTasksResponse>(connection, () => m_RESTService.GetTask(taskId));
		}

		public FindTaskPrioritiesResponse GetTaskPriority(IConnection connection, string taskPriorityId)
		{
			return InvokeRestService<FindTaskPrioritiesResponse>(connection, () => m_RESTService.GetTaskPriority(taskPriorityId));
		}

		public FindTaskStatusesResponse GetTaskStatus(IConnection connection, string taskStatusId)
		{
			return InvokeRestService<FindTaskStatusesResponse>(connection, () => m_RESTService.GetTaskStatus(taskStatusId));
		}

		public FindTaskTypesResponse GetTaskType(IConnection connection, string taskTypeId)
		{
			return InvokeRestService<FindTaskTypesResponse>(connection, () => m_RESTService.GetTaskType(taskTypeId));
		}

		public FindLanguagesResponse FindLanguages(IConnection connection, LanguageSearchCriteriaData serverLanguageSearchCriteria)
		{
			// Language search by criteria only.
			return InvokeRestService<FindLanguagesResponse>(connection, () => m_RESTService.FindLanguages(serverLanguageSearchCriteria));
		}

		public FindPersonSuffixesResponse FindPersonSuffixes(IConnection connection, PersonSuffixSearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindPersonSuffixesResponse>(connection, () => m_RESTService.FindPersonSuffixes(searchCriteria));
		}

		public FindPersonSuffixesResponse GetPersonSuffixes(IConnection connection, string personSuffixId)
		{
			// Despite the plural method name, one id is forwarded to the service's singular
			// GetPersonSuffix.
			return InvokeRestService<FindPersonSuffixesResponse>(connection, () => m_RESTService.GetPersonSuffix(personSuffixId));
		}

		public FindPersonTitlesResponse FindPersonTitles(IConnection connection, PersonTitleSearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindPersonTitlesResponse>(connection, () => m_RESTService.FindPersonTitles(searchCriteria));
		}

		public FindPersonTitlesResponse GetPersonTitles(IConnection connection, string personTitleId)
		{
			// Despite the plural method name, one id is forwarded to the service's singular
			// GetPersonTitle.
			return InvokeRestService<FindPersonTitlesResponse>(connection, () => m_RESTService.GetPersonTitle(personTitleId));
		}

		public FindTasksResponse FindTasks(IConnection connection, TaskSearchCriteriaData searchCriteria, TaskReturnOptionsData returnOptions, PageContextData pageContext)
		{
			// Basic task search: advancedSearchCriteria is null.
			return InvokeRestService<FindTasksResponse>(connection, () => m_RESTService.FindTasks(searchCriteria, advancedSearchCriteria: null, returnOptions: returnOptions, pageContext: pageContext));
		}

		public FindTasksResponse FindTasks(IConnection connection, TaskAdvancedSearchCriteriaData searchCriteria, TaskReturnOptionsData returnOptions, PageContextData pageContext)
		{
			// Advanced task search: the parameter named searchCriteria fills the
			// advancedSearchCriteria slot, and the basic slot is sent as null.
			return InvokeRestService<FindTasksResponse>(connection, () => m_RESTService.FindTasks(searchCriteria: null, advancedSearchCriteria: searchCriteria, returnOptions: returnOptions, pageContext: pageContext));
		}

		public FindTaskTypesResponse FindTaskTypes(IConnection connection, TaskTypeSearchCriteriaData searchCriteria)
		{
			// Task type, status and priority searches take only criteria.
			return InvokeRestService<FindTaskTypesResponse>(connection, () => m_RESTService.FindTaskTypes(searchCriteria));
		}

		public FindTaskStatusesResponse FindTaskStatuses(IConnection connection, TaskStatusSearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindTaskStatusesResponse>(connection, () => m_RESTService.FindTaskStatuses(searchCriteria));
		}

		public FindTaskPrioritiesResponse FindTaskPriorities(IConnection connection, TaskPrioritySearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindTaskPrioritiesResponse>(connection, () => m_RESTService.FindTaskPriorities(searchCriteria));
		}

		public FindMilestonesResponse FindMilestones(IConnection connection, MilestoneSearchCriteriaData searchCriteria, MilestoneReturnOptionsData returnOptions, PageContextData pageContext)
		{
			// Paged milestone search; unlike tasks and activities, it has no advanced-criteria
			// overload in this class.
			return InvokeRestService<FindMilestonesResponse>(connection, () => m_RESTService.FindMilestones(searchCriteria, returnOptions, pageContext));
		}

		public FindMilestonesResponse GetMilestone(IConnection connection, string mileStoneId)
		{
			// Lookup of one milestone by id, in the FindMilestonesResponse shape.
			return InvokeRestService<FindMilestonesResponse>(connection, () => m_RESTService.GetMilestone(mileStoneId));
		}

		public FindMilestoneTypesResponse FindMilestoneTypes(IConnection connection, MilestoneTypeSearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindMilestoneTypesResponse>(connection, () => m_RESTService.FindMilestoneTypes(searchCriteria));
		}

		public FindMilestoneObjectiveTypesResponse FindMilestoneObjectiveTypes(IConnection connection)
		{
			// No criteria at all: only the connection is taken.
			return InvokeRestService<FindMilestoneObjectiveTypesResponse>(connection, () => m_RESTService.FindMilestoneObjectiveTypes());
		}

		public FindMilestoneSubTypesResponse FindMilestoneSubTypes(IConnection connection, MilestoneSubTypeSearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindMilestoneSubTypesResponse>(connection, () => m_RESTService.FindMilestoneSubTypes(searchCriteria));
		}

		public FindMilestoneStatusesResponse FindMilestoneStatuses(IConnection connection, MilestoneStatusSearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindMilestoneStatusesResponse>(connection, () => m_RESTService.FindMilestoneStatuses(searchCriteria));
		}

		public FindMilestonePrioritiesResponse FindMilestonePriorities(IConnection connection, MilestonePrioritySearchCriteriaData searchCriteria)
		{
			return InvokeRestService<FindMilestonePrioritiesResponse>(connection, () => m_RESTService.FindMilestonePriorities(searchCriteria));
		}

		public FindAdditionalFieldDefinitionsResponse FindAdditionalFieldDefinitions(IConnection connection, AdditionalFieldDefinitionSearchCriteriaData searchCriteriaData, AdditionalFieldDefinitionReturnOptionsData returnOptionsData)
		{
			// Definitions are searched with criteria and return options but no paging.
			return InvokeRestService<FindAdditionalFieldDefinitionsResponse>(connection, () => m_RESTService.FindAdditionalFieldDefinitions(searchCriteriaData, returnOptionsData));
		}

		public FindAdditionalFieldDefinitionsResponse GetAdditionalFieldDefinition(IConnection connection, string additionalFieldDefinitionId)
		{
			return InvokeRestService<FindAdditionalFieldDefinitionsResponse>(connection, () => m_RESTService.GetAdditionalFieldDefinition(additionalFieldDefinitionId));
		}

		public FindPhonesResponse FindPhones(IConnection connection, PhoneSearchCriteriaData searchCriteria, PhoneReturnOptionsData returnOptions, PageContextData pageContext)
		{
			// Phone, electronic address and address searches share the criteria, options and
			// page-context shape and forward all three unchanged.
			return InvokeRestService<FindPhonesResponse>(connection, () => m_RESTService.FindPhones(searchCriteria, returnOptions, pageContext));
		}

		public FindElectronicAddressesResponse FindElectronicAddresses(IConnection connection, ElectronicAddressSearchCriteriaData searchCriteria, ElectronicAddressReturnOptionsData returnOptions, PageContextData pageContext)
		{
			return InvokeRestService<FindElectronicAddressesResponse>(connection, () => m_RESTService.FindElectronicAddresses(searchCriteria, returnOptions, pageContext));
		}

		public FindAddressesResponse FindAddresses(IConnection connection, AddressSearchCriteriaData searchCriteriaData, AddressReturnOptionsData returnOptionsData, PageContextData pageContext)
		{
			return InvokeRestService<FindAddressesResponse>(connection, () => m_RESTService.FindAddresses(searchCriteriaData, returnOptionsData, pageContext));
		}

		public GetNomenclatureResponse GetNomenclature(IConnection connection, string token)
		{
			// The token string is forwarded as given and not checked here.
			return InvokeRestService<GetNomenclatureResponse>(connection, () => m_RESTService.GetNomenclature(token));
		}

		public FindTaskGroupsResponse FindTaskGroups(IConnection connection, TaskGroupSearchCriteriaData searchCriteria)
		{
			// Task group search by criteria only.
			return InvokeRestService<FindTaskGroupsResponse>(connection, () => m_RESTService.FindTaskGroups(searchCriteria));
		}

		public ResetWatchListPreferencesResponse ResetWatchListPreferences(IConnection connection, string userId)
		{
			// Reset is keyed only by the userId string.
			return InvokeRestService<ResetWatchListPreferencesResponse>(connection, () => m_RESTService.ResetWatchListPreferences(userId));
		}

		public FindMyWatchListPreferencesResponse FindMyWatchListPreferences(IConnection connection, WatchListPreferencesSearchCriteriaData criteria, WatchListPreferencesReturnOptionsData returnOptions)
		{
			// Watch-list preference search takes criteria and return options, with no paging.
			return InvokeRestService<FindMyWatchListPreferencesResponse>(connection, () => m_RESTService.FindMyWatchListPreferences(criteria, returnOptions));
		}

		public UpdateWatchListPreferencesResponse UpdateWatchListPreferences(IConnection connection, string userId, WatchListPreferencesData watchListPreferances)
		{
			// userId and the preferences object travel as separate arguments, so the target user
			// is set by userId and not read from the data object.
			return InvokeRestService<UpdateWatchListPreferencesResponse>(connection, () => m_RESTService.UpdateWatchListPreferences(userId, watchListPreferances));
		}

		public SendAnonymousRelationshipInquiryResponse SendAnonymousRelationshipsInquiry(IConnection connection, RelationshipSearchCriteriaData searchCriteria, string emailSubject, string emailBody, bool sendCopyToSelf)
		{
			// Subject, body and the copy-to-self flag are forwarded unchanged alongside the search
			// criteria to the service's SendAnonymousRelationshipInquiry.
			return InvokeRestService<SendAnonymousRelationshipInquiryResponse>(connection, () => m_RESTService.SendAnonymousRelationshipInquiry(searchCriteria, emailSubject, emailBody, sendCopyToSelf));
		}

		public HarvestNotificationResponse HarvestNotification(IConnection connection, int notificationId)
		{
			// The service takes the id as text, so the int is converted with ToString; an id of 42
			// is sent as "42".
			return InvokeRestService<HarvestNotificationResponse>(connection, () => m_RESTService.HarvestNotification(notificationId.ToString()));
		}

		public FindAnonymousRelationshipsCountResponse FindAnonymousRelationshipsCount(IConnection connection, RelationshipSearchCriteriaData searchCriteria)
		{
			// Takes the same RelationshipSearchCriteriaData type as the inquiry call above.
			return InvokeRestService<FindAnonymousRelationshipsCountResponse>(connection, () => m_RESTService.FindAnonymousRelationshipsCount(searchCriteria));
		}

		public MoveContactsToFolderResponse MoveContactsToFolder(IConnection connection, string folderId, List<string> contactIds, bool addLinkToOriginalFolder)
		{
			// The addLinkToOriginalFolder flag is forwarded as given together with the target
			// folder id and the contact list.
			return InvokeRestService<MoveContactsToFolderResponse>(connection, () => m_RESTService.MoveContactsToFolder(folderId, contactIds, addLinkToOriginalFolder));
		}

		public FindUnitsOfMeasureResponse FindUnitsOfMeasure(IConnection connection, UnitOfMeasureSearchCriteriaData unitOfMeasureSearchCriteria)
		{
			return InvokeRestService<FindUnitsOfMeasureResponse>(connection, () => m_RESTService.FindUnitsOfMeasure(unitOfMeasureSearchCriteria));
		}

		public FindUnitsOfMeasureResponse GetUnitOfMeasure(IConnection connection, string unitOfMeasureId)
		{
			// Lookup of one unit of measure, in the search response shape.
			return InvokeRestService<FindUnitsOfMeasureResponse>(connection, () => m_RESTService.GetUnitOfMeasure(unitOfMeasureId));
		}

		public FindContactCategoriesResponse GetContactCategory(IConnection connection, string contactCategoryId)
		{
			return InvokeRestService<FindContactCategoriesResponse>(connection, () => m_RESTService.GetContactCategory(contactCategoryId));
		}

		public FindContactCategoriesResponse FindContactCategories(IConnection connection)
		{
			// Categories are listed without any criteria.
			return InvokeRestService<FindContactCategoriesResponse>(connection, () => m_RESTService.FindContactCategories());
		}

		public AddContactCategoryResponse AddContactCategory(IConnection connection, ContactCategoryData contactCategory)
		{
			// Adds a category from the whole data object.
			return InvokeRestService<AddContactCategoryResponse>(connection, () => m_RESTService.AddContactCategory(contactCategory));
		}

		public UpdateContactCategoryResponse UpdateContactCategory(IConnection connection, string contactCategoryId, ContactCategoryData contactCategory)
		{
			// Unlike the other updates in this class, the category id is a separate parameter and
			// is not read from contactCategory, so the id sent is whatever the caller passes, even
			// if it differs from the object's.
			return InvokeRestService<UpdateContactCategoryResponse>(connection, () => m_RESTService.UpdateContactCategory(contactCategoryId, contactCategory));
		}

		public DeleteContactCategoryResponse DeleteContactCategory(IConnection connection, string contactCategoryId)
		{
			// Deletes a category by id.
			return InvokeRestService<DeleteContactCategoryResponse>(connection, () => m_RESTService.DeleteContactCategory(contactCategoryId));
		}

		public FindContactCollectionsResponse GetMyContactCollection(IConnection connection)
		{
			// No arguments besides the connection; the caller's own collection comes back in a
			// FindContactCollectionsResponse.
			return InvokeRestService<FindContactCollectionsResponse>(connection, () => m_RESTService.GetMyContactCollection());
		}

		public FindContactAlertsResponse FindContactAlerts(IConnection connection, ContactAlertSearchCriteriaData contactAlertSearchCriteria, ContactAlertReturnOptionsData contactAlertReturnOptions, PageContextData pageContext)
		{
			// Paged alert search; all three data objects are forwarded unchanged.
			return InvokeRestService<FindContactAlertsResponse>(connection, () => m_RESTService.FindContactAlerts(contactAlertSearchCriteria, contactAlertReturnOptions, pageContext));
		}
		
		public FindCoworkerConnectionsResponse FindCoworkerConnections(IConnection connection, CoworkerConnectionSearchCriteriaData searchCriteria, CoworkerConnectionReturnOptionsData returnOptions, PageContextData pageContext)
		{
			// Coworker and employee connection searches both take criteria, return options and a
			// page context.
			return InvokeRestService<FindCoworkerConnectionsResponse>(connection, () => m_RESTService.FindCoworkerConnections(searchCriteria, returnOptions, pageContext));
		}

		public FindEmployeeConnectionsResponse FindEmployeeConnections(IConnection connection, EmployeeConnectionsSearchCriteriaData searchCriteria, EmployeeConnectionsReturnOptionsData returnOptions, PageContextData pageContext)
		{
			return InvokeRestService<FindEmployeeConnectionsResponse>(connection, () => m_RESTService.FindEmployeeConnections(searchCriteria, returnOptions, pageContext));
		}

		public FindLocalesResponse FindLocales(IConnection connection, LocaleSearchCriteriaData searchCriteria)
		{
			// Locale search by criteria only.
			return InvokeRestService<FindLocalesResponse>(connection, () => m_RESTService.FindLocales(searchCriteria));
		}

		public UpdateServerGroupSettingsResponse UpdateUserContactListServerGroupSettings(IConnection connection, 
			UserContactCollectionSearchCriteriaData searchCriteriaData, ServerGroupSettingsData serverGroupSettingsData)
		{
			// The three user contact list settings calls each pair the same
			// UserContactCollectionSearchCriteriaData with a different settings object and forward
			// both unchanged.
			return InvokeRestService<UpdateServerGroupSettingsResponse>(connection, () => m_RESTService.UpdateUserContactListServerGroupSettings(searchCriteriaData, serverGroupSettingsData));
		}

		public UpdateSynchronizationSettingsResponse UpdateUserContactListSynchronizationSettings(IConnection connection,
			UserContactCollectionSearchCriteriaData searchCriteriaData, SynchronizationSettingsData syncSettingsData)
		{
			// Same shape as the server group call, carrying synchronization settings instead.
			return InvokeRestService<UpdateSynchronizationSettingsResponse>(connection, () => m_RESTService.UpdateUserContactListSynchronizationSettings(searchCriteriaData, syncSettingsData));
		}

		public UpdateContactAvailabilitySettingsResponse UpdateDefaultContactAvailabilitySettings(IConnection connection,
			UserContactCollectionSearchCriteriaData searchCriteriaData, DefaultContactAvailabilitySettingsData defContactAvailSettingsData)
		{
			// Same shape again, carrying default contact availability settings.
			return InvokeRestService<UpdateContactAvailabilitySettingsResponse>(connection, () => m_RESTService.UpdateDefaultContactAvailabilitySettings(searchCriteriaData, defContactAvailSettingsData));
		}

		public AssociateUserToFirmPersonnelContactResponse AssociateUserToFirmPersonnelContact(IConnection connection, AssociatedContactForUserData associationData)
		{
			// Sends the association data object as a single argument.
			return InvokeRestService<AssociateUserToFirmPersonnelContactResponse>(connection, () => m_RESTService.AssociateUserToFirmPersonnelContact(associationData));
		}

		public AddUserResponse AddUser(IConnection connection, UserAccountData userAccountData)
		{
			// Adds a user account from one UserAccountData object.
			return InvokeRestService<AddUserResponse>(connection, () => m_RESTService.AddUser(userAccountData));
		}

		public UpdateUserGroupAssociationResponse UpdateUserGroupAssociation(IConnection connection, UserGroupAssociationData associationData)
		{
			// The group and proxy association updates each send one data object, with no separate
			// id.
			return InvokeRestService<UpdateUserGroupAssociationResponse>(connection, () => m_RESTService.UpdateUserGroupAssociation(associationData));
		}

		public UpdateUserProxyAssociationResponse UpdateUserProxyAssociation(IConnection connection, UserProxyAssociationData associationData)
		{
			return InvokeRestService<UpdateUserProxyAssociationResponse>(connection, () => m_RESTService.UpdateUserProxyAssociation(associationData));
		}

		public UpdateUserStatusResponse UpdateUserStatus(IConnection connection, UserAccountStatusData accountStatus)
		{
			// The status change is carried entirely in the UserAccountStatusData object; no user
			// id is passed separately.
			return InvokeRestService<UpdateUserStatusResponse>(connection, () => m_RESTService.UpdateUserStatus(accountStatus));
		}

		#endregion Contact Service Methods
	}
}
