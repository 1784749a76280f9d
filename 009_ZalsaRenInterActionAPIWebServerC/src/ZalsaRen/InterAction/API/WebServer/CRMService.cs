/*
 * Exposes the CRM operations as a WCF service, and every public method follows the same path. It
 * copies its arguments into the nested Parameters (or Request) object of an implementation class
 * and passes that object, with an operation name string, to ExecuteRequestAndToken from
 * BaseService; the typed response comes back unchanged or with its error code adjusted. Most
 * single-record Get methods run a search keyed by one id and then require exactly one match,
 * rewriting the error code for zero or several matches before handing the response to
 * AddErrorDetails. The class declares no fields, so each call builds and owns its own parameter
 * object and nothing is shared between calls. Some Get methods reuse the public Find method, while
 * others call a dedicated Get implementation with the Find parameter and response types.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// WCF uses the Name and Namespace given here in the service contract it publishes, so changing
    /// either changes the identity clients bind to. Operations reach the core only through the
    /// generic calls inherited from BaseService.
    /// </summary>
    [ServiceBehavior(Name = "CRMService", Namespace = "http://www.crm.example/v1.0/API/WebServer")]
    public class CRMService : BaseService, ICRMService
    {
        /// <summary>
        /// The four arguments are copied unchanged into FindContactsImpl.Parameters, with
        /// pageContext landing in PagingOptions. No argument is checked for null here, so a null
        /// criteria or paging object reaches FindContactsImpl as is. GetContact builds the same
        /// Parameters type but sets only SearchCriteria.Id.
        /// </summary>
        public FindContactsResponse FindContacts(ContactSearchCriteriaData contactSearchCriteria, ContactAdvancedSearchCriteriaData contactAdvancedSearchCriteria, ContactReturnOptionsData contactReturnOptions, PageContextData pageContext)
        {
            FindContactsImpl.Parameters param = new FindContactsImpl.Parameters();
            param.SearchCriteria = contactSearchCriteria;
            param.AdvancedSearchCriteria = contactAdvancedSearchCriteria;
            param.ReturnOptions = contactReturnOptions;
            param.PagingOptions = pageContext;

            // The type arguments choose the implementation class, its parameter type and the
            // response type, and the string is the operation name for this call. Here the string
            // matches the public method name, as it does in most methods of this class.
            FindContactsResponse response = ExecuteRequestAndToken<FindContactsImpl, FindContactsImpl.Parameters, FindContactsResponse>("FindContacts", param);
            return response;
        }

        /// <summary>
        /// Works like FindContacts with term-based criteria, but it has no advanced criteria slot.
        /// Return options and paging pass through unchanged, and a null in any of the three reaches
        /// FindContactsByTermsImpl as is.
        /// </summary>
        public FindContactsByTermsResponse FindContactsByTerms(ContactSearchByTermsCriteriaData contactSearchCriteria,
                                                               ContactReturnOptionsData contactReturnOptions,
                                                               PageContextData pageContext)
        {
            FindContactsByTermsImpl.Parameters param = new FindContactsByTermsImpl.Parameters();
            param.SearchCriteria = contactSearchCriteria;
            param.ReturnOptions = contactReturnOptions;
            param.PagingOptions = pageContext;

            FindContactsByTermsResponse response = ExecuteRequestAndToken<FindContactsByTermsImpl, FindContactsByTermsImpl.Parameters, FindContactsByTermsResponse>("FindContactsByTerms", param);
            return response;
        }

        /// <summary>
        /// Wraps one custom entity in the parameter object. The response is returned as it comes
        /// back, with no check on its error code.
        /// </summary>
        public AddCustomEntityResponse AddCustomEntity(CustomEntityData customEntity)
        {
            AddCustomEntityImpl.Parameters param = new AddCustomEntityImpl.Parameters();
            param.CustomEntity = customEntity;

            AddCustomEntityResponse response = ExecuteRequestAndToken<AddCustomEntityImpl, AddCustomEntityImpl.Parameters, AddCustomEntityResponse>("AddCustomEntity", param);
            return response;
        }

        /// <summary>
        /// The id travels in param.Id beside the entity data and is not written into customEntity.
        /// This differs from UpdateActivity, which copies its id into the data object before
        /// sending it.
        /// </summary>
        public UpdateCustomEntityResponse UpdateCustomEntity(String customEntityId, CustomEntityData customEntity)
        {
            UpdateCustomEntityImpl.Parameters param = new UpdateCustomEntityImpl.Parameters();
            param.CustomEntity = customEntity;
            param.Id = customEntityId;

            UpdateCustomEntityResponse response = ExecuteRequestAndToken<UpdateCustomEntityImpl, UpdateCustomEntityImpl.Parameters, UpdateCustomEntityResponse>("UpdateCustomEntity", param);
            return response;
        }

        /// <summary>
        /// Sends the task data alone; any id inside taskData is sent as the caller set it.
        /// </summary>
        public AddTaskResponse AddTask(TaskData taskData)
        {
            AddTaskImpl.Parameters param = new AddTaskImpl.Parameters();
            param.Task = taskData;

            AddTaskResponse response = ExecuteRequestAndToken<AddTaskImpl, AddTaskImpl.Parameters, AddTaskResponse>("AddTask", param);
            return response;

        }

        /// <summary>
        /// The target id is carried separately in param.Id, and taskData is not modified. A
        /// mismatch between taskId and any id inside taskData reaches UpdateTaskImpl unresolved.
        /// </summary>
        public UpdateTaskResponse UpdateTask(String taskId, TaskData taskData)
        {
            UpdateTaskImpl.Parameters param = new UpdateTaskImpl.Parameters();
            param.Task = taskData;
            param.Id = taskId;

            UpdateTaskResponse response = ExecuteRequestAndToken<UpdateTaskImpl, UpdateTaskImpl.Parameters, UpdateTaskResponse>("UpdateTask", param);
            return response;
        }

        /// <summary>
        /// Only the id is sent, in a field named TaskId rather than Id as in the update methods.
        /// </summary>
        public DeleteTaskResponse DeleteTask(String taskId)
        {
            DeleteTaskImpl.Parameters param = new DeleteTaskImpl.Parameters();
            param.TaskId = taskId;

            DeleteTaskResponse response = ExecuteRequestAndToken<DeleteTaskImpl, DeleteTaskImpl.Parameters, DeleteTaskResponse>("DeleteTask", param);
            return response;
        }

        /// <summary>
        /// Milestone data is wrapped as given; the Milestones namespace supplies the milestone
        /// transport types used here and in the Find methods below.
        /// </summary>
        public AddMilestoneResponse AddMilestone(MilestoneData milestoneData)
        {
            AddMilestoneImpl.Parameters param = new AddMilestoneImpl.Parameters();
            param.Milestone = milestoneData;

            AddMilestoneResponse response = ExecuteRequestAndToken<AddMilestoneImpl, AddMilestoneImpl.Parameters, AddMilestoneResponse>("AddMilestone", param);
            return response;
        }

        /// <summary>
        /// Like UpdateTask, the id goes into param.Id and milestoneData is left untouched.
        /// </summary>
        public UpdateMilestoneResponse UpdateMilestone(String milestoneId, MilestoneData milestoneData)
        {
            UpdateMilestoneImpl.Parameters param = new UpdateMilestoneImpl.Parameters();
            param.Milestone = milestoneData;
            param.Id = milestoneId;

            UpdateMilestoneResponse response = ExecuteRequestAndToken<UpdateMilestoneImpl, UpdateMilestoneImpl.Parameters, UpdateMilestoneResponse>("UpdateMilestone", param);
            return response;
        }

        /// <summary>
        /// Sends only the milestone id, in the MilestoneId field.
        /// </summary>
        public DeleteMilestoneResponse DeleteMilestone(String milestoneId)
        {
            DeleteMilestoneImpl.Parameters param = new DeleteMilestoneImpl.Parameters();
            param.MilestoneId = milestoneId;

            DeleteMilestoneResponse response = ExecuteRequestAndToken<DeleteMilestoneImpl, DeleteMilestoneImpl.Parameters, DeleteMilestoneResponse>("DeleteMilestone", param);
            return response;
        }

        /// <summary>
        /// Passes the relationship data through unchanged; no id argument is involved.
        /// </summary>
        public AddRelationshipResponse AddRelationship(RelationshipData relationship)
        {
            AddRelationshipImpl.Parameters param = new AddRelationshipImpl.Parameters();
            param.Relationship = relationship;

            AddRelationshipResponse response = ExecuteRequestAndToken<AddRelationshipImpl, AddRelationshipImpl.Parameters, AddRelationshipResponse>("AddRelationship", param);
            return response;
        }

        /// <summary>
        /// deleteAction is a free string passed through unchecked, so which values are accepted,
        /// and what happens on null or empty, is decided by DeleteFolderImpl.
        /// </summary>
        public DeleteFolderResponse DeleteFolder(String folderId, String deleteAction)
        {
            DeleteFolderImpl.Parameters param = new DeleteFolderImpl.Parameters();
            param.FolderId = folderId;
            param.DeleteAction = deleteAction;

            DeleteFolderResponse response = ExecuteRequestAndToken<DeleteFolderImpl, DeleteFolderImpl.Parameters, DeleteFolderResponse>("DeleteFolder", param);
            return response;
        }

        /// <summary>
        /// Sends only the relationship id, in the RelationshipId field.
        /// </summary>
        public DeleteRelationshipResponse DeleteRelationship(String relationshipId)
        {
            DeleteRelationshipImpl.Parameters param = new DeleteRelationshipImpl.Parameters();
            param.RelationshipId = relationshipId;

            DeleteRelationshipResponse response = ExecuteRequestAndToken<DeleteRelationshipImpl, DeleteRelationshipImpl.Parameters, DeleteRelationshipResponse>("DeleteRelationship", param);
            return response;
        }

        /// <summary>
        /// As with the other updates, the id goes into param.Id and relationship is not modified.
        /// </summary>
        public UpdateRelationshipResponse UpdateRelationship(String relationshipId, RelationshipData relationship)
        {
            UpdateRelationshipImpl.Parameters param = new UpdateRelationshipImpl.Parameters();
            param.Relationship = relationship;
            param.Id = relationshipId;

            UpdateRelationshipResponse response = ExecuteRequestAndToken<UpdateRelationshipImpl, UpdateRelationshipImpl.Parameters, UpdateRelationshipResponse>("UpdateRelationship", param);
            return response;
        }

        /// <summary>
        /// Takes a single folder id. GetMyFolderAccessRights, further down, takes a list of ids and
        /// uses a separate implementation.
        /// </summary>
        public GetFolderAccessRightsResponse GetFolderAccessRights(String folderId)
        {
            GetFolderAccessRightsImpl.Parameters param = new GetFolderAccessRightsImpl.Parameters();
            param.FolderId = folderId;

            GetFolderAccessRightsResponse response = ExecuteRequestAndToken<GetFolderAccessRightsImpl, GetFolderAccessRightsImpl.Parameters, GetFolderAccessRightsResponse>("GetFolderAccessRights", param);
            return response;
        }

        /// <summary>
        /// Builds search criteria holding only the Id, then runs the dedicated GetFolderTypeImpl
        /// with the Find parameter and response types, so the result has the same shape as a
        /// FindFolderTypes result. Example: an id matching one type returns that response
        /// unchanged; an id matching none leaves it with InputIdNotFoundInDatabase.
        /// </summary>
        public Transport.Responses.FindFolderTypesResponse GetFolderType(string folderTypeId)
        {
            var param = new FindFolderTypesImpl.Parameters { SearchCriteria = new FolderTypeSearchCriteriaData { Id = folderTypeId } };

            var response = ExecuteRequestAndToken<GetFolderTypeImpl, FindFolderTypesImpl.Parameters, FindFolderTypesResponse>("GetFolderType", param);

            // The checks run left to right, so Count is never read when the list is null. A null
            // list, an existing error, or exactly one record all return the response untouched,
            // and only a successful call with zero or several records goes on to be rewritten.
            if (response.FolderTypes == null || response.ErrorCode != ErrorCode.NoError || response.FolderTypes.Count == 1) return response;
            // Reached only with a non-null list, NoError and a count other than one. For example,
            // two matches give MultipleRecordsMatchedNothingReturned and zero matches give
            // InputIdNotFoundInDatabase.
            if (response.FolderTypes.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.FolderTypes.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            // The argument name and the id value are passed so the error details can name which
            // input failed. This runs only on the zero- or many-match paths.
            return AddErrorDetails(response, "folderTypeId", folderTypeId);
        }

        /// <summary>
        /// The caller's criteria are passed through whole. GetFolderType does not call this method;
        /// it uses its own implementation class.
        /// </summary>
        public FindFolderTypesResponse FindFolderTypes(FolderTypeSearchCriteriaData criteria)
        {
            FindFolderTypesImpl.Parameters param = new FindFolderTypesImpl.Parameters();
            param.SearchCriteria = criteria;

            FindFolderTypesResponse response = ExecuteRequestAndToken<FindFolderTypesImpl, FindFolderTypesImpl.Parameters, FindFolderTypesResponse>("FindFolderTypes", param);
            return response;
        }

        public FindFolderIdsResponse FindFirmPersonnelFolderIds()
        {
            // The parameter object is created empty because the operation takes no input from the
            // caller.
            FindFirmPersonnelFolderIdsImpl.Parameters param = new FindFirmPersonnelFolderIdsImpl.Parameters();

            FindFolderIdsResponse response = ExecuteRequestAndToken<FindFirmPersonnelFolderIdsImpl, FindFirmPersonnelFolderIdsImpl.Parameters, FindFolderIdsResponse>("FindFirmPersonnelFolderIds", param);
            return response;
        }

        /// <summary>
        /// Same pattern as GetFolderType: a criteria object with only Id set, run through
        /// GetFolderTemplateImpl and returned as FindFolderTemplatesResponse.
        /// </summary>
        public FindFolderTemplatesResponse GetFolderTemplate(String folderTemplateId)
        {
            FolderTemplateSearchCriteriaData searchCriters = new FolderTemplateSearchCriteriaData();
            searchCriters.Id = folderTemplateId;

            FindFolderTemplatesImpl.Parameters param = new FindFolderTemplatesImpl.Parameters { SearchCriteria = searchCriters };

            FindFolderTemplatesResponse response = ExecuteRequestAndToken<GetFolderTemplateImpl, FindFolderTemplatesImpl.Parameters, FindFolderTemplatesResponse>("GetFolderTemplate", param);

            // The null and error checks come before any Count read. One template returns the
            // response as is; zero or several fall through to the error-code rewrite below.
            if (response.FolderTemplates == null || response.ErrorCode != ErrorCode.NoError || response.FolderTemplates.Count == 1) return response;
            if (response.FolderTemplates.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.FolderTemplates.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "folderTemplateId", folderTemplateId);

        }

        /// <summary>
        /// The caller's criteria pass through unchanged; there is no single-match check here.
        /// </summary>
        public FindFolderTemplatesResponse FindFolderTemplates(FolderTemplateSearchCriteriaData criteria)
        {
            FindFolderTemplatesImpl.Parameters param = new FindFolderTemplatesImpl.Parameters();
            param.SearchCriteria = criteria;

            FindFolderTemplatesResponse response = ExecuteRequestAndToken<FindFolderTemplatesImpl, FindFolderTemplatesImpl.Parameters, FindFolderTemplatesResponse>("FindFolderTemplates", param);
            return response;
        }

        /// <summary>
        /// The activity and the list of contact ids travel together in one request, so the contacts
        /// are named at creation time rather than through a later AddContactsToActivity call.
        /// </summary>
        public AddActivityResponse AddActivity(ActivityData activity, List<String> contactIds)
        {
            AddActivityImpl.Parameters param = new AddActivityImpl.Parameters();
            param.Activity = activity;
            param.ContactIds = contactIds;

            AddActivityResponse response = ExecuteRequestAndToken<AddActivityImpl, AddActivityImpl.Parameters, AddActivityResponse>("AddActivity", param);
            return response;
        }

        /// <summary>
        /// Wraps the activity type as given.
        /// </summary>
        public AddActivityTypeResponse AddActivityType(ActivityTypeData activityType)
        {
            AddActivityTypeImpl.Parameters param = new AddActivityTypeImpl.Parameters();
            param.ActivityType = activityType;

            AddActivityTypeResponse response = ExecuteRequestAndToken<AddActivityTypeImpl, AddActivityTypeImpl.Parameters, AddActivityTypeResponse>("AddActivityType", param);
            return response;
        }

        /// <summary>
        /// Wraps the activity type group as given.
        /// </summary>
        public AddActivityTypeGroupResponse AddActivityTypeGroup(ActivityTypeGroupData activityTypeGroup)
        {
            AddActivityTypeGroupImpl.Parameters param = new AddActivityTypeGroupImpl.Parameters();
            param.ActivityTypeGroup = activityTypeGroup;

            AddActivityTypeGroupResponse response = ExecuteRequestAndToken<AddActivityTypeGroupImpl, AddActivityTypeGroupImpl.Parameters, AddActivityTypeGroupResponse>("AddActivityTypeGroup", param);
            return response;
        }

        /// <summary>
        /// The activity id and the contact id list are sent together; an empty or null list reaches
        /// the implementation unchanged.
        /// </summary>
        public AddContactsToActivityResponse AddContactsToActivity(String activityId, List<String> contactIds)
        {
            AddContactsToActivityImpl.Parameters param = new AddContactsToActivityImpl.Parameters();
            param.ActivityId = activityId;
            param.ContactIds = contactIds;

            AddContactsToActivityResponse response = ExecuteRequestAndToken<AddContactsToActivityImpl, AddContactsToActivityImpl.Parameters, AddContactsToActivityResponse>("AddContactsToActivity", param);
            return response;
        }

        /// <summary>
        /// Mirrors AddContactsToActivity, with the same two inputs sent to
        /// RemoveContactsFromActivityImpl.
        /// </summary>
        public RemoveContactsFromActivityResponse RemoveContactsFromActivity(String activityId, List<String> contactIds)
        {
            RemoveContactsFromActivityImpl.Parameters param = new RemoveContactsFromActivityImpl.Parameters();
            param.ActivityId = activityId;
            param.ContactIds = contactIds;

            RemoveContactsFromActivityResponse response = ExecuteRequestAndToken<RemoveContactsFromActivityImpl, RemoveContactsFromActivityImpl.Parameters, RemoveContactsFromActivityResponse>("RemoveContactsFromActivity", param);
            return response;
        }

        /// <summary>
        /// When activity is not null, activityId is written into its Id so the body and the id
        /// argument cannot disagree. This changes the caller's object. A null activity skips the
        /// assignment.
        /// </summary>
        public UpdateActivityResponse UpdateActivity(String activityId, ActivityData activity)
        {
            if (activity != null)
                activity.Id = activityId;
            // The id is sent twice, in Activity.Id and in Parameters.Id, so even a null activity
            // still carries the target id.
            var param = new UpdateActivityImpl.Parameters { Activity = activity, Id = activityId };

            UpdateActivityResponse response = ExecuteRequestAndToken<UpdateActivityImpl, UpdateActivityImpl.Parameters, UpdateActivityResponse>("UpdateActivity", param);
            return response;
        }

        public DeleteActivityResponse DeleteActivity(String activityId)
        {
            // Only the activity id is sent, in the ActivityId field.
            var param = new DeleteActivityImpl.Parameters { ActivityId = activityId };

            DeleteActivityResponse response = ExecuteRequestAndToken<DeleteActivityImpl, DeleteActivityImpl.Parameters, DeleteActivityResponse>("DeleteActivity", param);
            return response;
        }

        /// <summary>
        /// The contact and its add options are sent together; addOptions may be null and is passed
        /// through.
        /// </summary>
        public AddContactResponse AddContact(ContactData contact, ContactAddOptionsData addOptions)
        {
            AddContactImpl.Parameters param = new AddContactImpl.Parameters();
            param.Contact = contact;
            param.AddOptions = addOptions;

            AddContactResponse response = ExecuteRequestAndToken<AddContactImpl, AddContactImpl.Parameters, AddContactResponse>("AddContact", param);
            return response;
        }

        public AddContactsResponse AddContacts(List<ContactData> contacts, ContactAddOptionsData addOptions)
        {
            // All contacts in the list share the one addOptions object.
            var param = new AddContactsImpl.Parameters { Contacts = contacts, AddOptions = addOptions };

            AddContactsResponse response = ExecuteRequestAndToken<AddContactsImpl, AddContactsImpl.Parameters, AddContactsResponse>("AddContacts", param);
            return response;
        }

        public DeleteContactResponse DeleteContact(string contactId)
        {
            // Sends only the contact id.
            DeleteContactImpl.Parameters param = new DeleteContactImpl.Parameters();
            param.ContactId = contactId;

            DeleteContactResponse response = ExecuteRequestAndToken<DeleteContactImpl, DeleteContactImpl.Parameters, DeleteContactResponse>("DeleteContact", param);
            return response;
        }

        /// <summary>
        /// The id goes into param.Id, and the contact data is not modified.
        /// </summary>
        public UpdateContactResponse UpdateContact(String contactId, ContactData contact)
        {
            UpdateContactImpl.Parameters param = new UpdateContactImpl.Parameters();
            param.Contact = contact;
            param.Id = contactId;

            UpdateContactResponse response = ExecuteRequestAndToken<UpdateContactImpl, UpdateContactImpl.Parameters, UpdateContactResponse>("UpdateContact", param);
            return response;
        }

        public HarvestNotificationResponse HarvestNotification(String notificationId)
        {
            // Passes the notification id alone to HarvestNotificationImpl.
            HarvestNotificationImpl.Parameters param = new HarvestNotificationImpl.Parameters();
            param.NotificationId = notificationId;

            HarvestNotificationResponse response = ExecuteRequestAndToken<HarvestNotificationImpl, HarvestNotificationImpl.Parameters, HarvestNotificationResponse>("HarvestNotification", param);
            return response;
        }

        /// <summary>
        /// setUserAsSponsor is nullable, and null is passed through unchanged, so
        /// HarvestNotificationImpl-style defaulting does not apply here; the treatment of null is
        /// up to AddContactsToFolderImpl.
        /// </summary>
        public AddContactsToFolderResponse AddContactsToFolder(String folderId, List<String> firmContactIds, bool? setUserAsSponsor)
        {
            AddContactsToFolderImpl.Parameters param = new AddContactsToFolderImpl.Parameters();
            param.FirmContactIds = firmContactIds;
            param.FolderId = folderId;
            param.SetUserAsSponsor = setUserAsSponsor;

            AddContactsToFolderResponse response = ExecuteRequestAndToken<AddContactsToFolderImpl, AddContactsToFolderImpl.Parameters, AddContactsToFolderResponse>("AddContactsToFolder", param);
            return response;
        }

        public RemoveContactsFromFolderResponse RemoveContactsFromFolder(String folderId, List<String> firmContactIds)
        {
            // Same inputs as AddContactsToFolder, minus the sponsor flag.
            RemoveContactsFromFolderImpl.Parameters param = new RemoveContactsFromFolderImpl.Parameters();
            param.FirmContactIds = firmContactIds;
            param.FolderId = folderId;

            RemoveContactsFromFolderResponse response = ExecuteRequestAndToken<RemoveContactsFromFolderImpl, RemoveContactsFromFolderImpl.Parameters, RemoveContactsFromFolderResponse>("RemoveContactsFromFolder", param);
            return response;
        }

        /// <summary>
        /// Returned directly. GetLocationType calls this method, so a change here also changes
        /// single-id lookups.
        /// </summary>
        public FindLocationTypesResponse FindLocationTypes(LocationTypeSearchCriteriaData criteria)
        {
            FindLocationTypesImpl.Parameters param = new FindLocationTypesImpl.Parameters();
            param.SearchCriteria = criteria;

            return ExecuteRequestAndToken<FindLocationTypesImpl, FindLocationTypesImpl.Parameters, FindLocationTypesResponse>("FindLocationTypes", param);
        }

        public FindLocationTypesResponse GetLocationType(String locationTypeId)
        {
            // Reuses the public FindLocationTypes method, so the operation name sent is
            // "FindLocationTypes", not a Get name as in GetFolderType.
            FindLocationTypesResponse response = FindLocationTypes(new LocationTypeSearchCriteriaData { Id = locationTypeId });

            // One match returns the response unchanged. Zero or several matches on an error-free
            // call get the error codes set just below.
            if (response.LocationTypes == null || response.ErrorCode != ErrorCode.NoError || response.LocationTypes.Count == 1) return response;
            if (response.LocationTypes.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.LocationTypes.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "locationTypeId", locationTypeId);
        }

        /// <summary>
        /// The caller's criteria pass through unchanged. GetRelationshipType calls this method with
        /// an id-only criteria object.
        /// </summary>
        public FindRelationshipTypesResponse FindRelationshipTypes(RelationshipTypeSearchCriteriaData criteria)
        {
            FindRelationshipTypesImpl.Parameters param = new FindRelationshipTypesImpl.Parameters();
            param.SearchCriteria = criteria;

            FindRelationshipTypesResponse response = ExecuteRequestAndToken<FindRelationshipTypesImpl, FindRelationshipTypesImpl.Parameters, FindRelationshipTypesResponse>("FindRelationshipTypes", param);
            return response;
        }

        public FindRelationshipStrengthRangeSetsResponse FindRelationshipStrengthRangeSets(RelationshipStrengthRangeSetSearchCriteriaData criteria)
        {
            // GetRelationshipStrengthRangeSet depends on this method for its lookup, so both share
            // the same implementation and operation name.
            FindRelationshipStrengthRangeSetsImpl.Parameters param = new FindRelationshipStrengthRangeSetsImpl.Parameters();
            param.SearchCriteria = criteria;
            FindRelationshipStrengthRangeSetsResponse response = ExecuteRequestAndToken<FindRelationshipStrengthRangeSetsImpl, FindRelationshipStrengthRangeSetsImpl.Parameters, FindRelationshipStrengthRangeSetsResponse>("FindRelationshipStrengthRangeSets", param);
            return response;
        }

        /// <summary>
        /// GetPhoneType calls this method, so its operation name "FindPhoneTypes" is also what
        /// single-id lookups send.
        /// </summary>
        public FindPhoneTypesResponse FindPhoneTypes(PhoneTypeSearchCriteriaData criteria)
        {
            FindPhoneTypesImpl.Parameters param = new FindPhoneTypesImpl.Parameters();
            param.SearchCriteria = criteria;

            return ExecuteRequestAndToken<FindPhoneTypesImpl, FindPhoneTypesImpl.Parameters, FindPhoneTypesResponse>("FindPhoneTypes", param);
        }

        public FindPhoneTypesResponse GetPhoneType(string phoneTypeId)
        {
            // The lookup goes through FindPhoneTypes with an id-only criteria object rather than
            // through a dedicated Get implementation.
            FindPhoneTypesResponse response = FindPhoneTypes(new PhoneTypeSearchCriteriaData { Id = phoneTypeId });

            // A null PhoneTypes list or a non-NoError code ends the method early, before Count is
            // read.
            if (response.PhoneTypes == null || response.ErrorCode != ErrorCode.NoError || response.PhoneTypes.Count == 1) return response;
            if (response.PhoneTypes.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.PhoneTypes.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "phoneTypeId", phoneTypeId);
        }

        public FindElectronicAddressTypesResponse FindElectronicAddressTypes(ElectronicAddressTypeSearchCriteriaData criteria)
        {
            // Not reused by GetElectronicAddressType, which runs its own implementation class.
            FindElectronicAddressTypesImpl.Parameters param = new FindElectronicAddressTypesImpl.Parameters();
            param.SearchCriteria = criteria;

            return ExecuteRequestAndToken<FindElectronicAddressTypesImpl, FindElectronicAddressTypesImpl.Parameters, FindElectronicAddressTypesResponse>("FindElectronicAddressTypes", param);
        }

        public FindElectronicAddressTypesResponse GetElectronicAddressType(string electronicAddressTypeId)
        {
            // The Find parameter type is reused with criteria holding only the Id.
            var param = new FindElectronicAddressTypesImpl.Parameters { SearchCriteria = new ElectronicAddressTypeSearchCriteriaData { Id = electronicAddressTypeId } };

            // GetElectronicAddressTypeImpl runs under the Get operation name, while the response
            // has the Find shape.
            var response = ExecuteRequestAndToken<GetElectronicAddressTypeImpl, FindElectronicAddressTypesImpl.Parameters, FindElectronicAddressTypesResponse> ("GetElectronicAddressType",   param);

            // Exactly one match, a null list or an existing error returns the response untouched.
            if (response.ElectronicAddressTypes == null || response.ErrorCode != ErrorCode.NoError || response.ElectronicAddressTypes.Count == 1) return response;
            if (response.ElectronicAddressTypes.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.ElectronicAddressTypes.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "electronicAddressTypeId",electronicAddressTypeId);
        }

        public FindFolderClassesResponse GetFolderClass(String folderClassId)
        {
            // The criteria object is created, given only the Id, and then attached; no other
            // search field is set.
            FindFolderClassesImpl.Parameters param = new FindFolderClassesImpl.Parameters();
            FolderClassSearchCriteriaData queryFields = new FolderClassSearchCriteriaData();
            queryFields.Id = folderClassId;
            param.SearchCriteria = queryFields;

            FindFolderClassesResponse response = ExecuteRequestAndToken<GetFolderClassImpl, FindFolderClassesImpl.Parameters, FindFolderClassesResponse>("GetFolderClass", param);

            // Here the early return is the first branch of one if-else chain, but the outcomes
            // match the other Get methods. For example, three classes found with NoError end as
            // MultipleRecordsMatchedNothingReturned.
            if (response.FolderClasses == null || response.ErrorCode != ErrorCode.NoError || response.FolderClasses.Count == 1)
                return response;
            else if (response.FolderClasses.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.FolderClasses.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;

            // Reached only after the error code has been rewritten for zero or several matches.
            return AddErrorDetails(response, "folderClassId", folderClassId);
        }

        public FindFolderClassesResponse FindFolderClasses(FolderClassSearchCriteriaData criteria)
        {
            // The caller's criteria pass through unchanged, with no count check.
            FindFolderClassesImpl.Parameters param = new FindFolderClassesImpl.Parameters();
            param.SearchCriteria = criteria;

            FindFolderClassesResponse response = ExecuteRequestAndToken<FindFolderClassesImpl, FindFolderClassesImpl.Parameters, FindFolderClassesResponse>("FindFolderClasses", param);
            return response;
        }

        /// <summary>
        /// The implementation class is AddToMyFoldersImpl, and the operation name passed is
        /// "AddToMyFolders" rather than this method's own name. Any change to the name should be
        /// checked against whatever consumes that string.
        /// </summary>
        public AddToMyFrequentlyUsedFoldersResponse AddToMyFrequentlyUsedFolders(List<String> folderIds)
        {
            AddToMyFoldersImpl.Parameters param = new AddToMyFoldersImpl.Parameters();
            param.FolderIds = folderIds;

            AddToMyFrequentlyUsedFoldersResponse response = ExecuteRequestAndToken<AddToMyFoldersImpl, AddToMyFoldersImpl.Parameters, AddToMyFrequentlyUsedFoldersResponse>("AddToMyFolders", param);
            return response;
        }

        public RemoveFromMyFrequentlyUsedFoldersResponse RemoveFromMyFrequentlyUsedFolders(List<String> folderIds)
        {
            // Unlike the add counterpart, both the implementation and the operation name here
            // match the public method name.
            RemoveFromMyFrequentlyUsedFoldersImpl.Parameters param = new RemoveFromMyFrequentlyUsedFoldersImpl.Parameters();
            param.FolderIds = folderIds;

            RemoveFromMyFrequentlyUsedFoldersResponse response = ExecuteRequestAndToken<RemoveFromMyFrequentlyUsedFoldersImpl, RemoveFromMyFrequentlyUsedFoldersImpl.Parameters, RemoveFromMyFrequentlyUsedFoldersResponse>("RemoveFromMyFrequentlyUsedFolders", param);
            return response;
        }

        public AddContactToMyCollectionResponse AddContactToMyCollection(string firmContactId)
        {
            // Takes a firm contact id, in the FirmContactId field.
            AddContactToMyCollectionImpl.Parameters param = new AddContactToMyCollectionImpl.Parameters();
            param.FirmContactId = firmContactId;

            AddContactToMyCollectionResponse response = ExecuteRequestAndToken<AddContactToMyCollectionImpl, AddContactToMyCollectionImpl.Parameters, AddContactToMyCollectionResponse>("AddContactToMyCollection", param);
            return response;
        }

        public RemoveContactFromMyCollectionResponse RemoveContactFromMyCollection(String contactId)
        {
            // The removal takes the id in a field named ContactId, not FirmContactId as in
            // AddContactToMyCollection.
            RemoveContactFromMyCollectionImpl.Parameters param = new RemoveContactFromMyCollectionImpl.Parameters();
            param.ContactId = contactId;

            RemoveContactFromMyCollectionResponse response = ExecuteRequestAndToken<RemoveContactFromMyCollectionImpl, RemoveContactFromMyCollectionImpl.Parameters, RemoveContactFromMyCollectionResponse>("RemoveContactFromMyCollection", param);
            return response;
        }

        public PromoteUserContactsToFirmResponse PromoteUserContactsToFirm(List<string> userContactIds, ContactAddOptionsData addOptions)
        {
            // The list of user contact ids and one shared addOptions object are sent together.
            var param = new PromoteUserContactsToFirmImpl.Parameters
                            {
                                UserContactIds = userContactIds,
                                AddOptions = addOptions
                            };

            PromoteUserContactsToFirmResponse response = ExecuteRequestAndToken<PromoteUserContactsToFirmImpl, PromoteUserContactsToFirmImpl.Parameters, PromoteUserContactsToFirmResponse>("PromoteUserContactsToFirm", param);
            return response;
        }

        public BreakShareUsersToFirmResponse BreakShareUserToFirm(List<String> userContactIds, ContactAddOptionsData addOptions)
        {
            // The public method name is singular, but the implementation class and the operation
            // name are plural ("BreakShareUsersToFirm"). The inputs mirror
            // PromoteUserContactsToFirm.
            var param = new BreakShareUsersToFirmImpl.Parameters
                            {
                                UserContactIds = userContactIds,
                                AddOptions = addOptions
                            }; ;

            BreakShareUsersToFirmResponse response = ExecuteRequestAndToken<BreakShareUsersToFirmImpl, BreakShareUsersToFirmImpl.Parameters, BreakShareUsersToFirmResponse>("BreakShareUsersToFirm", param);
            return response;
        }

        public FindRelationshipsResponse FindRelationships(RelationshipSearchCriteriaData searchCriteria, RelationshipAdvancedSearchCriteriaData advancedSearchCriteria, RelationshipReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // All four arguments pass through unchanged. GetRelationship calls this method with
            // only an Id in the criteria and null for the other three.
            FindRelationshipsImpl.Parameters param = new FindRelationshipsImpl.Parameters();
            param.SearchCriteria = searchCriteria;
            param.AdvancedSearchCriteria = advancedSearchCriteria;
            param.ReturnOptions = returnOptions;
            param.PagingOptions = pageContext;

            FindRelationshipsResponse response = ExecuteRequestAndToken<FindRelationshipsImpl, FindRelationshipsImpl.Parameters, FindRelationshipsResponse>("FindRelationships", param);
            return response;
        }

        public FindCountriesResponse FindCountries(CountrySearchCriteriaData serverCountrySearchCriteria, CountryReturnOptionsData countryReturnOptions)
        {
            // The caller's criteria and return options pass through unchanged.
            FindCountriesImpl.Parameters param = new FindCountriesImpl.Parameters();
            param.SearchCriteria = serverCountrySearchCriteria;
            param.ReturnOptions = countryReturnOptions;

            return ExecuteRequestAndToken<FindCountriesImpl, FindCountriesImpl.Parameters, FindCountriesResponse>("FindCountries", param);
        }

        public FindCountriesResponse GetCountry(String countryId)
        {
            // Only the Id is set on the criteria. The return options are supplied as an empty
            // object rather than null, unlike GetTask or GetMilestone, which pass null.
            CountrySearchCriteriaData queryFields = new CountrySearchCriteriaData();
            queryFields.Id = countryId;
            FindCountriesImpl.Parameters param = new FindCountriesImpl.Parameters { SearchCriteria = queryFields, ReturnOptions = new CountryReturnOptionsData() };

            // Runs the dedicated GetCountryImpl with the Find parameter and response types.
            FindCountriesResponse response = ExecuteRequestAndToken<GetCountryImpl, FindCountriesImpl.Parameters, FindCountriesResponse>("GetCountry", param);

            // A single matching country returns the response as is; zero or several fall through
            // to the rewrite.
            if (response.Countries == null || response.ErrorCode != ErrorCode.NoError || response.Countries.Count == 1) return response;
            if (response.Countries.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Countries.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "countryId", countryId);
        }

        public FindLanguagesResponse FindLanguages(LanguageSearchCriteriaData serverLanguageSearchCriteria)
        {
            // Passes the caller's criteria through; this class has no single-id counterpart for
            // languages.
            FindLanguagesImpl.Parameters param = new FindLanguagesImpl.Parameters();
            param.SearchCriteria = serverLanguageSearchCriteria;

            return ExecuteRequestAndToken<FindLanguagesImpl, FindLanguagesImpl.Parameters, FindLanguagesResponse>("FindLanguages", param);
        }

        public FindStatesResponse FindStates(StateSearchCriteriaData queryFields)
        {
            // The nested type used here is named Request, not Parameters, but it is filled and
            // passed the same way.
            FindStatesImpl.Request param = new FindStatesImpl.Request();
            param.SearchCriteria = queryFields;

            return ExecuteRequestAndToken<FindStatesImpl, FindStatesImpl.Request, FindStatesResponse>("FindStates", param);
        }

        public FindStatesResponse GetState(string stateId)
        {
            // Goes through FindStates, so the operation name sent is "FindStates".
            FindStatesResponse response = FindStates(new StateSearchCriteriaData { Id = stateId });

            // The null and error checks come first, so an empty or failed search is handled before
            // Count is read.
            if (response.States == null || response.ErrorCode != ErrorCode.NoError || response.States.Count == 1) return response;
            if (response.States.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.States.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "stateId", stateId);
        }

        public FindPersonSuffixesResponse FindPersonSuffixes(PersonSuffixSearchCriteriaData searchCriteria)
        {
            // GetPersonSuffix builds on this method, so both share the operation name
            // "FindPersonSuffixes".
            FindPersonSuffixesImpl.Parameters param = new FindPersonSuffixesImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindPersonSuffixesImpl, FindPersonSuffixesImpl.Parameters, FindPersonSuffixesResponse>("FindPersonSuffixes", param);
        }

        public FindPersonSuffixesResponse GetPersonSuffix(string personSuffixId)
        {
            // The result list on this response type is named Suffixes.
            FindPersonSuffixesResponse response = FindPersonSuffixes(new PersonSuffixSearchCriteriaData { Id = personSuffixId });

            // One suffix returns the response unchanged; zero or several get an error code.
            if (response.Suffixes == null || response.ErrorCode != ErrorCode.NoError || response.Suffixes.Count == 1) return response;
            if (response.Suffixes.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Suffixes.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "personSuffixId", personSuffixId);
        }

        public FindPersonTitlesResponse FindPersonTitles(PersonTitleSearchCriteriaData searchCriteria)
        {
            // GetPersonTitle reuses this method with an id-only criteria object.
            FindPersonTitlesImpl.Parameters param = new FindPersonTitlesImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindPersonTitlesImpl, FindPersonTitlesImpl.Parameters, FindPersonTitlesResponse>("FindPersonTitles", param);
        }

        public FindPersonTitlesResponse GetPersonTitle(String personTitleId)
        {
            // The result list on this response type is named Titles.
            FindPersonTitlesResponse response = FindPersonTitles(new PersonTitleSearchCriteriaData { Id = personTitleId });

            // Same guard as the other Get methods, applied to the Titles list.
            if (response.Titles == null || response.ErrorCode != ErrorCode.NoError || response.Titles.Count == 1) return response;
            if (response.Titles.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Titles.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "personTitleId", personTitleId);
        }

        public FindTasksResponse FindTasks(TaskSearchCriteriaData searchCriteria, TaskAdvancedSearchCriteriaData advancedSearchCriteria, TaskReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // All four arguments pass straight into the Parameters object. GetTask calls this
            // method with null for everything except the criteria.
            FindTasksImpl.Parameters param = new FindTasksImpl.Parameters();
            param.SearchCriteria = searchCriteria;
            param.AdvancedSearchCriteria = advancedSearchCriteria;
            param.ReturnOptions = returnOptions;
            param.PagingOptions = pageContext;

            return ExecuteRequestAndToken<FindTasksImpl, FindTasksImpl.Parameters, FindTasksResponse>("FindTasks", param);
        }

        public FindTasksResponse GetTask(String taskId)
        {
            // Advanced criteria, return options and paging are all null, so whatever FindTasksImpl
            // does with null options applies to single-task lookups.
            FindTasksResponse response = FindTasks(new TaskSearchCriteriaData { Id = taskId }, null, null, null);

            // Exactly one task returns the response untouched.
            if (response.Tasks == null || response.ErrorCode != ErrorCode.NoError || response.Tasks.Count == 1) return response;
            if (response.Tasks.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Tasks.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "taskId", taskId);
        }

        public FindTaskPrioritiesResponse GetTaskPriority(String taskPriorityId)
        {
            // The id is placed in RequestId, not Id as in most criteria in this class. The lookup
            // reuses FindTaskPriorities.
            FindTaskPrioritiesResponse response = FindTaskPriorities(new TaskPrioritySearchCriteriaData { RequestId = taskPriorityId });

            // Only the zero-match case is rewritten here. For example, with two matches and
            // NoError, the guard does not return and the count is not zero, so the error code
            // stays NoError, yet AddErrorDetails is still called.
            if (response.TaskPriorities == null || response.ErrorCode != ErrorCode.NoError || response.TaskPriorities.Count == 1) return response;
            if (response.TaskPriorities.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "taskPriorityId", taskPriorityId);
        }

        public FindTaskStatusesResponse GetTaskStatus(String taskStatusId)
        {
            // Same shape as GetTaskPriority: RequestId carries the id, and FindTaskStatuses does
            // the search.
            FindTaskStatusesResponse response = FindTaskStatuses(new TaskStatusSearchCriteriaData { RequestId = taskStatusId });

            // As in GetTaskPriority, more than one status leaves the error code unchanged before
            // AddErrorDetails runs.
            if (response.TaskStatuses == null || response.ErrorCode != ErrorCode.NoError || response.TaskStatuses.Count == 1) return response;
            if (response.TaskStatuses.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "taskStatusId", taskStatusId);
        }

        public FindAddressesResponse GetAddress(String addressId, String contactId)
        {
            // The criteria carry both the address id and the owning contact id, in a field named
            // SearchCriteriaData.
            FindAddressesImpl.Parameters param = new FindAddressesImpl.Parameters();
            AddressSearchCriteriaData queryFields = new AddressSearchCriteriaData { Id = addressId, ContactId = contactId };
            param.SearchCriteriaData = queryFields;

            // Runs the dedicated GetAddressImpl with the same Parameters type that FindAddresses
            // uses.
            FindAddressesResponse response = ExecuteRequestAndToken<GetAddressImpl, FindAddressesImpl.Parameters, FindAddressesResponse>("GetAddress", param);

            // Written as one if-else chain, but with the same three-way outcome as the other Get
            // methods.
            if (response.Addresses == null || response.ErrorCode != ErrorCode.NoError || response.Addresses.Count == 1)
                return response;
            else if (response.Addresses.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Addresses.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;

            // Only addressId is named in the error details, even though contactId also narrowed
            // the search.
            return AddErrorDetails(response, "addressId", addressId);
        }

        public FindTaskTypesResponse GetTaskType(string taskTypeId)
        {
            // Uses RequestId and reuses FindTaskTypes. Like the task priority and status lookups,
            // it sets an error code only for zero matches.
            var response = FindTaskTypes(new TaskTypeSearchCriteriaData { RequestId = taskTypeId });

            // With several task types found and NoError, the code stays NoError and the response
            // still reaches AddErrorDetails.
            if (response.TaskTypes == null || response.ErrorCode != ErrorCode.NoError || response.TaskTypes.Count == 1) return response;
            if (response.TaskTypes.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "taskTypeId", taskTypeId);
        }

        public FindTaskGroupsResponse FindTaskGroups(TaskGroupSearchCriteriaData searchCriteria)
        {
            // Passes the criteria through; this class has no single-id task group lookup.
            FindTaskGroupsImpl.Parameters param = new FindTaskGroupsImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindTaskGroupsImpl, FindTaskGroupsImpl.Parameters, FindTaskGroupsResponse>("FindTaskGroups", param);
        }

        public FindTaskTypesResponse FindTaskTypes(TaskTypeSearchCriteriaData searchCriteria)
        {
            // Also serves GetTaskType, which supplies criteria with only RequestId set.
            FindTaskTypesImpl.Parameters param = new FindTaskTypesImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindTaskTypesImpl, FindTaskTypesImpl.Parameters, FindTaskTypesResponse>("FindTaskTypes", param);
        }

        public FindTaskPrioritiesResponse FindTaskPriorities(TaskPrioritySearchCriteriaData searchCriteria)
        {
            // Also serves GetTaskPriority.
            FindTaskPrioritiesImpl.Parameters param = new FindTaskPrioritiesImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindTaskPrioritiesImpl, FindTaskPrioritiesImpl.Parameters, FindTaskPrioritiesResponse>("FindTaskPriorities", param);
        }

        public FindTaskStatusesResponse FindTaskStatuses(TaskStatusSearchCriteriaData searchCriteria)
        {
            // Also serves GetTaskStatus.
            FindTaskStatusesImpl.Parameters param = new FindTaskStatusesImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindTaskStatusesImpl, FindTaskStatusesImpl.Parameters, FindTaskStatusesResponse>("FindTaskStatuses", param);
        }

        public FindMilestonesResponse FindMilestones(MilestoneSearchCriteriaData searchCriteria, MilestoneReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // Criteria, return options and paging pass through unchanged; GetMilestone supplies
            // null for the last two.
            FindMilestonesImpl.Parameters param = new FindMilestonesImpl.Parameters();
            param.SearchCriteria = searchCriteria;
            param.ReturnOptions = returnOptions;
            param.PagingOptions = pageContext;

            return ExecuteRequestAndToken<FindMilestonesImpl, FindMilestonesImpl.Parameters, FindMilestonesResponse>("FindMilestones", param);
        }

        public FindMilestonesResponse GetMilestone(string milestoneId)
        {
            // Only the Id is set in the criteria, and return options and paging are null.
            FindMilestonesResponse response = FindMilestones(new MilestoneSearchCriteriaData { Id = milestoneId }, null, null);

            // A single milestone returns the response as is; otherwise the error code is rewritten
            // below.
            if (response.Milestones == null || response.ErrorCode != ErrorCode.NoError || response.Milestones.Count == 1) return response;
            if (response.Milestones.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Milestones.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "milestoneId", milestoneId);
        }

        public FindMilestoneTypesResponse FindMilestoneTypes(MilestoneTypeSearchCriteriaData searchCriteria)
        {
            // The caller's criteria pass through unchanged.
            FindMilestoneTypesImpl.Parameters param = new FindMilestoneTypesImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindMilestoneTypesImpl, FindMilestoneTypesImpl.Parameters, FindMilestoneTypesResponse>("FindMilestoneTypes", param);
        }

        public FindMilestoneObjectiveTypesResponse FindMilestoneObjectiveTypes()
        {
            // The parameter object stays empty because the method takes no filter.
            FindMilestoneObjectiveTypesImpl.Parameters param = new FindMilestoneObjectiveTypesImpl.Parameters();

            return ExecuteRequestAndToken<FindMilestoneObjectiveTypesImpl, FindMilestoneObjectiveTypesImpl.Parameters, FindMilestoneObjectiveTypesResponse>("FindMilestoneObjectiveTypes", param);
        }

        public FindMilestoneSubTypesResponse FindMilestoneSubTypes(MilestoneSubTypeSearchCriteriaData searchCriteria)
        {
            // The caller's criteria pass through unchanged.
            FindMilestoneSubTypesImpl.Parameters param = new FindMilestoneSubTypesImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindMilestoneSubTypesImpl, FindMilestoneSubTypesImpl.Parameters, FindMilestoneSubTypesResponse>("FindMilestoneSubTypes", param);
        }

        public FindMilestonePrioritiesResponse FindMilestonePriorities(MilestonePrioritySearchCriteriaData searchCriteria)
        {
            // The caller's criteria pass through unchanged.
            FindMilestonePrioritiesImpl.Parameters param = new FindMilestonePrioritiesImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindMilestonePrioritiesImpl, FindMilestonePrioritiesImpl.Parameters, FindMilestonePrioritiesResponse>("FindMilestonePriorities", param);
        }

        public FindMilestoneStatusesResponse FindMilestoneStatuses(MilestoneStatusSearchCriteriaData searchCriteria)
        {
            // The caller's criteria pass through unchanged.
            FindMilestoneStatusesImpl.Parameters param = new FindMilestoneStatusesImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            return ExecuteRequestAndToken<FindMilestoneStatusesImpl, FindMilestoneStatusesImpl.Parameters, FindMilestoneStatusesResponse>("FindMilestoneStatuses", param);
        }

        public FindAdditionalFieldDefinitionsResponse FindAdditionalFieldDefinitions(AdditionalFieldDefinitionSearchCriteriaData searchCriteria, AdditionalFieldDefinitionReturnOptionsData returnOptions)
        {
            // Criteria and return options pass through unchanged; GetAdditionalFieldDefinition
            // does not call this method.
            FindAdditionalFieldDefinitionsImpl.Parameters param = new FindAdditionalFieldDefinitionsImpl.Parameters();
            param.SearchCriteria = searchCriteria;
            param.ReturnOptions = returnOptions;

            return ExecuteRequestAndToken<FindAdditionalFieldDefinitionsImpl, FindAdditionalFieldDefinitionsImpl.Parameters, FindAdditionalFieldDefinitionsResponse>("FindAdditionalFieldDefinitions", param);
        }

        public FindAdditionalFieldDefinitionsResponse GetAdditionalFieldDefinition(String additionalFieldDefinitionId)
        {
            // Sets only the Id and leaves ReturnOptions unset, then runs the dedicated
            // GetAdditionalFieldDefinitionImpl.
            FindAdditionalFieldDefinitionsImpl.Parameters param = new FindAdditionalFieldDefinitionsImpl.Parameters();
            param.SearchCriteria = new AdditionalFieldDefinitionSearchCriteriaData { Id = additionalFieldDefinitionId };
            FindAdditionalFieldDefinitionsResponse response = ExecuteRequestAndToken<GetAdditionalFieldDefinitionImpl, FindAdditionalFieldDefinitionsImpl.Parameters, FindAdditionalFieldDefinitionsResponse>("GetAdditionalFieldDefinition", param);


            // One definition returns the response unchanged; zero or several fall through.
            if (response.AdditionalFieldDefinitions == null || response.ErrorCode != ErrorCode.NoError || response.AdditionalFieldDefinitions.Count == 1) return response;
            if (response.AdditionalFieldDefinitions.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.AdditionalFieldDefinitions.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "additionalFieldDefinitionId", additionalFieldDefinitionId);
        }

        public FindContactAlertsResponse FindContactAlerts(ContactAlertSearchCriteriaData contactAlertSearchCriteria, ContactAlertReturnOptionsData contactAlertReturnOptions, PageContextData pageContext)
        {
            // The Parameters fields here are named Criteria and PageContext, not SearchCriteria
            // and PagingOptions as elsewhere, so a rename must follow this type's own names.
            var param = new FindContactAlertsImpl.Parameters { Criteria = contactAlertSearchCriteria, ReturnOptions = contactAlertReturnOptions, PageContext = pageContext };

            return ExecuteRequestAndToken<FindContactAlertsImpl, FindContactAlertsImpl.Parameters, FindContactAlertsResponse>("FindContactAlerts", param);
        }

        public FindActivitiesResponse GetActivity(String activityId)
        {
            // Return options are set with IncludeNotes true, so a single-activity fetch asks for
            // notes, while FindActivities includes them only if the caller asks.
            FindActivitiesImpl.Parameters param = new FindActivitiesImpl.Parameters();
            param.SearchCriteria = new ActivitySearchCriteriaData { Id = activityId };
            param.ReturnOptions = new ActivityReturnOptionsData { IncludeNotes = true };

            // Runs the dedicated GetActivityImpl with the FindActivities parameter and response
            // types.
            FindActivitiesResponse response = ExecuteRequestAndToken<GetActivityImpl, FindActivitiesImpl.Parameters, FindActivitiesResponse>("GetActivity", param);


            // Exactly one activity returns the response untouched.
            if (response.Activities == null || response.ErrorCode != ErrorCode.NoError || response.Activities.Count == 1) return response;
            if (response.Activities.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Activities.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "activityId", activityId);
        }

        public FindActivitiesResponse FindActivities(ActivitySearchCriteriaData searchCriteria, ActivityAdvancedSearchCriteriaData advancedSearchCriteria, ActivityReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // The fields are assigned in a different order from the other Find methods, but each
            // is independent, so the order has no effect.
            FindActivitiesImpl.Parameters param = new FindActivitiesImpl.Parameters();
            param.AdvancedSearchCriteria = advancedSearchCriteria;
            param.SearchCriteria = searchCriteria;
            param.ReturnOptions = returnOptions;
            param.PagingOptions = pageContext;

            FindActivitiesResponse response = ExecuteRequestAndToken<FindActivitiesImpl, FindActivitiesImpl.Parameters, FindActivitiesResponse>("FindActivities", param);
            return response;
        }

        public FindWatchedActivitiesResponse FindWatchedActivities(WatchedActivitySearchCriteriaData searchCriteria, ActivityReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // Return options go into a field named ReturnOptionsData on this Parameters type.
            var param = new FindWatchedActivitiesImpl.Parameters
            {
                SearchCriteria = searchCriteria,
                ReturnOptionsData = returnOptions,
                PagingOptions = pageContext
            };

            FindWatchedActivitiesResponse response = ExecuteRequestAndToken<FindWatchedActivitiesImpl, FindWatchedActivitiesImpl.Parameters, FindWatchedActivitiesResponse>("FindWatchedActivities", param);
            return response;
        }

        public FindActivityContactsResponse FindActivityContacts(ActivityContactSearchCriteriaData searchCriteria, ActivityContactReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // Criteria, return options and paging pass through unchanged.
            FindActivityContactsImpl.Parameters param = new FindActivityContactsImpl.Parameters();
            param.SearchCriteria = searchCriteria;
            param.ReturnOptions = returnOptions;
            param.PagingOptions = pageContext;

            FindActivityContactsResponse response = ExecuteRequestAndToken<FindActivityContactsImpl, FindActivityContactsImpl.Parameters, FindActivityContactsResponse>("FindActivityContacts", param);
            return response;
        }

        public FindAppointmentContactsResponse FindAppointmentContacts(AppointmentContactSearchCriteriaData searchCriteria, AppointmentContactReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // Criteria, return options and paging pass through unchanged.
            FindAppointmentContactsImpl.Parameters param = new FindAppointmentContactsImpl.Parameters();
            param.SearchCriteria = searchCriteria;
            param.ReturnOptions = returnOptions;
            param.PagingOptions = pageContext;

            FindAppointmentContactsResponse response = ExecuteRequestAndToken<FindAppointmentContactsImpl, FindAppointmentContactsImpl.Parameters, FindAppointmentContactsResponse>("FindAppointmentContacts", param);
            return response;
        }

        public FindActivityTypesResponse GetActivityType(String activityTypeId)
        {
            // The Parameters object is created first and its criteria are set afterwards with only
            // the Id.
            FindActivityTypesImpl.Parameters param = new FindActivityTypesImpl.Parameters();

            param.SearchCriteria = new ActivityTypeSearchCriteriaData { Id = activityTypeId };

            // Runs GetActivityTypeImpl, not FindActivityTypesImpl, under the Get operation name.
            FindActivityTypesResponse response = ExecuteRequestAndToken<GetActivityTypeImpl, FindActivityTypesImpl.Parameters, FindActivityTypesResponse>("GetActivityType", param);

            // A single match returns the response as is; zero or several fall through to the
            // rewrite.
            if (response.ActivityTypes == null || response.ErrorCode != ErrorCode.NoError || response.ActivityTypes.Count == 1) return response;
            if (response.ActivityTypes.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.ActivityTypes.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "activityTypeId", activityTypeId);
        }

        public FindActivityTypesResponse FindActivityTypes(ActivityTypeSearchCriteriaData criteria)
        {
            // The caller's criteria pass through unchanged.
            FindActivityTypesImpl.Parameters param = new FindActivityTypesImpl.Parameters { SearchCriteria = criteria };

            return ExecuteRequestAndToken<FindActivityTypesImpl, FindActivityTypesImpl.Parameters, FindActivityTypesResponse>("FindActivityTypes", param);
        }

        public FindActivityTypeGroupsResponse GetActivityTypeGroup(String activityTypeGroupId)
        {
            FindActivityTypeGroupsImpl.Parameters param = new FindActivityTypeGroupsImpl.Parameters();
            // Only the Id is set on the group criteria.
            param.SearchCriteria = new ActivityTypeGroupSearchCriteriaData { Id = activityTypeGroupId };

            FindActivityTypeGroupsResponse response = ExecuteRequestAndToken<GetActivityTypeGroupImpl, FindActivityTypeGroupsImpl.Parameters, FindActivityTypeGroupsResponse>("GetActivityTypeGroup", param);

            // Same single-match guard, applied to ActivityTypeGroups.
            if (response.ActivityTypeGroups == null || response.ErrorCode != ErrorCode.NoError || response.ActivityTypeGroups.Count == 1) return response;
            if (response.ActivityTypeGroups.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.ActivityTypeGroups.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "activityTypeGroupId", activityTypeGroupId);
        }

        public FindActivityTypeGroupsResponse FindActivityTypeGroups(ActivityTypeGroupSearchCriteriaData criteria)
        {
            // The caller's criteria pass through unchanged.
            FindActivityTypeGroupsImpl.Parameters param = new FindActivityTypeGroupsImpl.Parameters { SearchCriteria = criteria };

            return ExecuteRequestAndToken<FindActivityTypeGroupsImpl, FindActivityTypeGroupsImpl.Parameters, FindActivityTypeGroupsResponse>("FindActivityTypeGroups", param);
        }

        public FindPhonesResponse FindPhones(PhoneSearchCriteriaData criteria, PhoneReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // Paging goes into a field named PagingOptionsData on this type. GetPhone calls this
            // method with empty, non-null option objects.
            FindPhonesImpl.Parameters param = new FindPhonesImpl.Parameters
            {
                SearchCriteria = criteria,
                ReturnOptions = returnOptions,
                PagingOptionsData = pageContext

            }; ;
            return ExecuteRequestAndToken<FindPhonesImpl, FindPhonesImpl.Parameters, FindPhonesResponse>("FindPhones", param);
        }

        public FindPhonesResponse GetPhone(string contactId, String phoneId)
        {
            // Both the contact id and the phone id narrow the search, and empty return options and
            // page context are passed instead of null.
            FindPhonesResponse response = FindPhones(new PhoneSearchCriteriaData { Id = phoneId, ContactId = contactId }, new PhoneReturnOptionsData(), new PageContextData());

            // A single matching phone returns the response as is.
            if (response.Phones == null || response.ErrorCode != ErrorCode.NoError || response.Phones.Count == 1) return response;
            if (response.Phones.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Phones.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            // Only phoneId is named in the error details, although contactId also shaped the
            // search.
            return AddErrorDetails(response, "phoneId", phoneId);
        }

        public FindElectronicAddressesResponse FindElectronicAddresses(ElectronicAddressSearchCriteriaData criteria, ElectronicAddressReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // As in FindPhones, paging is stored in PagingOptionsData.
            FindElectronicAddressesImpl.Parameters param = new FindElectronicAddressesImpl.Parameters
            {
                SearchCriteria = criteria,
                ReturnOptions = returnOptions,
                PagingOptionsData = pageContext
            };

            return ExecuteRequestAndToken<FindElectronicAddressesImpl, FindElectronicAddressesImpl.Parameters, FindElectronicAddressesResponse>("FindElectronicAddresses", param);
        }

        public FindElectronicAddressesResponse GetElectronicAddress(string contactId, String electronicAddressId)
        {
            // The criteria hold both ids. ReturnOptions is an empty object, and paging is left
            // unset.
            FindElectronicAddressesImpl.Parameters param = new FindElectronicAddressesImpl.Parameters();
            param.SearchCriteria = new ElectronicAddressSearchCriteriaData { Id = electronicAddressId, ContactId = contactId };
            param.ReturnOptions = new ElectronicAddressReturnOptionsData();

            // Runs the dedicated GetElectronicAddressImpl with the Find parameter and response
            // types.
            FindElectronicAddressesResponse response = ExecuteRequestAndToken<GetElectronicAddressImpl, FindElectronicAddressesImpl.Parameters, FindElectronicAddressesResponse>("GetElectronicAddress", param);

            // One match returns the response unchanged; zero or several fall through.
            if (response.ElectronicAddresses == null || response.ErrorCode != ErrorCode.NoError || response.ElectronicAddresses.Count == 1) return response;
            if (response.ElectronicAddresses.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.ElectronicAddresses.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "electronicAddressId", electronicAddressId);
        }

        public FindAddressesResponse FindAddresses(AddressSearchCriteriaData criteria, AddressReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // On this Parameters type all three fields carry a Data suffix. GetAddress fills the
            // same SearchCriteriaData field.
            FindAddressesImpl.Parameters param = new FindAddressesImpl.Parameters
            {
                SearchCriteriaData = criteria,
                ReturnOptionsData = returnOptions,
                PagingOptionsData = pageContext
            };
            return ExecuteRequestAndToken<FindAddressesImpl, FindAddressesImpl.Parameters, FindAddressesResponse>("FindAddresses", param);
        }

        public FindContactsResponse GetContact(String contactId)
        {
            // Reuses the FindContacts Parameters type with only SearchCriteria.Id set; advanced
            // criteria, return options and paging stay unset.
            FindContactsImpl.Parameters param = new FindContactsImpl.Parameters();
            param.SearchCriteria = new ContactSearchCriteriaData { Id = contactId };

            // Runs the dedicated GetContactImpl, not FindContactsImpl.
            FindContactsResponse response = ExecuteRequestAndToken<GetContactImpl, FindContactsImpl.Parameters, FindContactsResponse>("GetContact", param);

            // A single contact returns the response untouched; zero or several get an error code
            // below.
            if (response.Contacts == null || response.ErrorCode != ErrorCode.NoError || response.Contacts.Count == 1) return response;
            if (response.Contacts.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Contacts.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "contactId", contactId);
        }

        public FindAppointmentsResponse GetAppointment(String appointmentId)
        {
            // As in GetActivity, IncludeNotes is true, so the single-item fetch asks for notes.
            FindAppointmentsImpl.Parameters param = new FindAppointmentsImpl.Parameters();
            param.SearchCriteria = new AppointmentSearchCriteriaData { Id = appointmentId };
            param.ReturnOptions = new AppointmentReturnOptionsData { IncludeNotes = true };

            // Runs GetAppointmentImpl with the FindAppointments parameter and response types.
            FindAppointmentsResponse response = ExecuteRequestAndToken<GetAppointmentImpl, FindAppointmentsImpl.Parameters, FindAppointmentsResponse>("GetAppointment", param);


            // Exactly one appointment returns the response as is.
            if (response.Appointments == null || response.ErrorCode != ErrorCode.NoError || response.Appointments.Count == 1) return response;
            if (response.Appointments.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Appointments.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "appointmentId", appointmentId);

        }

        public FindAppointmentsResponse FindAppointments(AppointmentSearchCriteriaData searchCriteria, AppointmentAdvancedSearchCriteriaData advancedSearchCriteria, AppointmentReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // All four arguments pass straight into the Parameters object.
            FindAppointmentsImpl.Parameters param = new FindAppointmentsImpl.Parameters
            {
                SearchCriteria = searchCriteria,
                AdvancedSearchCriteria = advancedSearchCriteria,
                ReturnOptions = returnOptions,
                PagingOptions = pageContext
            }; ;

            return ExecuteRequestAndToken<FindAppointmentsImpl, FindAppointmentsImpl.Parameters, FindAppointmentsResponse>("FindAppointments", param);
        }

        public UpdateActivityTypeResponse UpdateActivityType(String activityTypeId, ActivityTypeData activityType)
        {
            // As in UpdateActivity, a non-null body gets the id argument written into its Id,
            // which changes the caller's object.
            if (activityType != null)
                activityType.Id = activityTypeId;
            // The id is sent both inside ActivityType and in Parameters.Id, so a null body still
            // carries it.
            var param = new UpdateActivityTypeImpl.Parameters { ActivityType = activityType, Id = activityTypeId };

            UpdateActivityTypeResponse response = ExecuteRequestAndToken<UpdateActivityTypeImpl, UpdateActivityTypeImpl.Parameters, UpdateActivityTypeResponse>("UpdateActivityType", param);
            return response;
        }

        public UpdateActivityTypeGroupResponse UpdateActivityTypeGroup(String activityTypeGroupId, ActivityTypeGroupData activityTypeGroup)
        {
            // Writes the id into the group data when it is present.
            if (activityTypeGroup != null)
                activityTypeGroup.Id = activityTypeGroupId;

            // This Parameters type carries no separate Id, so the id reaches the implementation
            // only through the data object; a null group means no id is sent.
            var param = new UpdateActivityTypeGroupImpl.Parameters { ActivityTypeGroup = activityTypeGroup };

            UpdateActivityTypeGroupResponse response = ExecuteRequestAndToken<UpdateActivityTypeGroupImpl, UpdateActivityTypeGroupImpl.Parameters, UpdateActivityTypeGroupResponse>("UpdateActivityTypeGroup", param);
            return response;
        }

        public DeleteActivityTypeGroupResponse DeleteActivityTypeGroup(String activityTypeGroupId)
        {
            // Only the group id is sent, in ActivityTypeGroupId.
            var param = new DeleteActivityTypeGroupImpl.Parameters { ActivityTypeGroupId = activityTypeGroupId };

            DeleteActivityTypeGroupResponse response = ExecuteRequestAndToken<DeleteActivityTypeGroupImpl, DeleteActivityTypeGroupImpl.Parameters, DeleteActivityTypeGroupResponse>("DeleteActivityTypeGroup", param);
            return response;
        }

        public DeleteActivityTypeResponse DeleteActivityType(String activityTypeId)
        {
            // Only the type id is sent, in ActivityTypeId.
            var param = new DeleteActivityTypeImpl.Parameters { ActivityTypeId = activityTypeId };

            DeleteActivityTypeResponse response = ExecuteRequestAndToken<DeleteActivityTypeImpl, DeleteActivityTypeImpl.Parameters, DeleteActivityTypeResponse>("DeleteActivityType", param);
            return response;
        }

        public UpdateFolderResponse UpdateFolder(String folderId, FolderData folder)
        {
            // The id goes into param.Id, and folder is not modified.
            UpdateFolderImpl.Parameters param = new UpdateFolderImpl.Parameters();
            param.Folder = folder;
            param.Id = folderId;

            UpdateFolderResponse response = ExecuteRequestAndToken<UpdateFolderImpl, UpdateFolderImpl.Parameters, UpdateFolderResponse>("UpdateFolder", param);
            return response;
        }

        public DeleteCustomEntityResponse DeleteCustomEntity(String id, string entityIdentifier)
        {
            // An entity identifier travels beside the id, in EntityIdentifier; both pass through
            // unchecked.
            DeleteCustomEntityImpl.Parameters param = new DeleteCustomEntityImpl.Parameters();
            param.Id = id;
            param.EntityIdentifier = entityIdentifier;

            DeleteCustomEntityResponse response = ExecuteRequestAndToken<DeleteCustomEntityImpl, DeleteCustomEntityImpl.Parameters, DeleteCustomEntityResponse>("DeleteCustomEntity", param);
            return response;
        }

        public AddFolderResponse AddFolder(FolderData folder, FolderAccessRightsData accessRights)
        {
            // The folder and its access rights are sent together in one request.
            AddFolderImpl.Parameters param = new AddFolderImpl.Parameters();
            param.Folder = folder;
            param.AccessRights = accessRights;

            AddFolderResponse response = ExecuteRequestAndToken<AddFolderImpl, AddFolderImpl.Parameters, AddFolderResponse>("AddFolder", param);
            return response;
        }

        public FindFoldersResponse FindFolders(FolderSearchCriteriaData queryFields, FolderReturnOptionsData returnFields, PageContextData pageContext)
        {
            // Criteria, return options and paging pass through unchanged. GetFolder builds the
            // same type with only an Id.
            FindFoldersImpl.Parameters param = new FindFoldersImpl.Parameters();
            param.SearchCriteria = queryFields;
            param.ReturnOptions = returnFields;
            param.PagingOptions = pageContext;

            FindFoldersResponse response = ExecuteRequestAndToken<FindFoldersImpl, FindFoldersImpl.Parameters, FindFoldersResponse>("FindFolders", param);
            return response;
        }

        public FindFoldersResponse GetPublicCompaniesFolder()
        {
            // The parameter object is left empty; the folder to return is chosen by
            // GetPublicCompaniesFolderImpl. There is no single-match check, so the list response
            // comes back as is.
            FindFoldersImpl.Parameters param = new FindFoldersImpl.Parameters();

            FindFoldersResponse response = ExecuteRequestAndToken<GetPublicCompaniesFolderImpl, FindFoldersImpl.Parameters, FindFoldersResponse>("GetPublicCompaniesFolder", param);
            return response;
        }

        public FindFoldersResponse GetPublicPeopleFolder()
        {
            // Same shape as GetPublicCompaniesFolder, using GetPublicPeopleFolderImpl and an empty
            // Parameters object.
            FindFoldersImpl.Parameters param = new FindFoldersImpl.Parameters();
            FindFoldersResponse response = ExecuteRequestAndToken<GetPublicPeopleFolderImpl, FindFoldersImpl.Parameters, FindFoldersResponse>("GetPublicPeopleFolder", param);
            return response;
        }

        public FindCustomEntitiesResponse FindCustomEntities(CustomEntitySearchCriteriaData searchCriteria, CustomEntityReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // Criteria, return options and paging pass through unchanged.
            FindCustomEntitiesImpl.Parameters param = new FindCustomEntitiesImpl.Parameters();
            param.SearchCriteria = searchCriteria;
            param.ReturnOptions = returnOptions;
            param.PagingOptions = pageContext;

            FindCustomEntitiesResponse response = ExecuteRequestAndToken<FindCustomEntitiesImpl, FindCustomEntitiesImpl.Parameters, FindCustomEntitiesResponse>("FindCustomEntities", param);
            return response;
        }

        public FindCustomEntityDefinitionsResponse FindCustomEntityDefinitions(CustomEntityDefinitionSearchCriteriaData searchCriteria, CustomEntityDefinitionReturnOptionsData returnOptions)
        {
            // The caller's criteria and return options pass through unchanged.
            FindCustomEntityDefinitionsImpl.Parameters param = new FindCustomEntityDefinitionsImpl.Parameters();
            param.SearchCriteria = searchCriteria;
            param.ReturnOptions = returnOptions;

            FindCustomEntityDefinitionsResponse response = ExecuteRequestAndToken<FindCustomEntityDefinitionsImpl, FindCustomEntityDefinitionsImpl.Parameters, FindCustomEntityDefinitionsResponse>("FindCustomEntityDefinitions", param);
            return response;
        }

        public FindCustomEntityFieldDefinitionsResponse FindCustomEntityFieldDefinitions(CustomEntityFieldDefinitionSearchCriteriaData searchCriteria, CustomEntityFieldDefinitionReturnOptionsData returnOptions)
        {
            // The caller's criteria and return options pass through unchanged.
            FindCustomEntityFieldDefinitionsImpl.Parameters param = new FindCustomEntityFieldDefinitionsImpl.Parameters();
            param.SearchCriteria = searchCriteria;
            param.ReturnOptions = returnOptions;

            FindCustomEntityFieldDefinitionsResponse response = ExecuteRequestAndToken<FindCustomEntityFieldDefinitionsImpl, FindCustomEntityFieldDefinitionsImpl.Parameters, FindCustomEntityFieldDefinitionsResponse>("FindCustomEntityFieldDefinitions", param);
            return response;
        }

        public FindFoldersResponse GetFolder(String folderId)
        {
            // Builds an id-only criteria object and attaches it; return options and paging are
            // left unset.
            FolderSearchCriteriaData queryFields = new FolderSearchCriteriaData();
            queryFields.Id = folderId;
            FindFoldersImpl.Parameters param = new FindFoldersImpl.Parameters();
            param.SearchCriteria = queryFields;

            // Runs the dedicated GetFolderImpl with the FindFolders parameter and response types.
            FindFoldersResponse response = ExecuteRequestAndToken<GetFolderImpl, FindFoldersImpl.Parameters, FindFoldersResponse>("GetFolder", param);

            // A single folder returns the response as is; zero or several fall through.
            if (response.Folders == null || response.ErrorCode != ErrorCode.NoError || response.Folders.Count == 1) return response;
            if (response.Folders.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Folders.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "folderId", folderId);
        }

        public GetNomenclatureResponse GetNomenclature(string token)
        {
            // The token argument is placed in the Request object.
            var param = new GetNomenclatureImpl.Request {Token = token};
            var response = ExecuteRequestAndToken<GetNomenclatureImpl, GetNomenclatureImpl.Request, GetNomenclatureResponse>("GetNomenclature", param);
            // This guard differs from the Get methods: it returns early when no nomenclature came
            // back or an error is set. Only a successful response with data goes on to
            // AddErrorDetails, called here with no argument name or value, and there is no count
            // check.
            if (response.Nomenclature == null || response.ErrorCode != ErrorCode.NoError) return response;
            return AddErrorDetails(response);
        }

        public ResetWatchListPreferencesResponse ResetWatchListPreferences(String userId)
        {
            // Sends only the user id.
            ResetWatchListPreferencesImpl.Parameters param = new ResetWatchListPreferencesImpl.Parameters();
            param.UserId = userId;

            ResetWatchListPreferencesResponse response = ExecuteRequestAndToken<ResetWatchListPreferencesImpl, ResetWatchListPreferencesImpl.Parameters, ResetWatchListPreferencesResponse>("ResetWatchListPreferences", param);
            return response;
        }

        public FindMyWatchListPreferencesResponse FindMyWatchListPreferences(WatchListPreferencesSearchCriteriaData criteria, WatchListPreferencesReturnOptionsData returnOptions)
        {
            // Criteria and return options pass through unchanged.
            var param = new FindMyWatchListPreferencesImpl.Parameters();
            param.SearchCriteria = criteria;
            param.ReturnOptions = returnOptions;

            var response = ExecuteRequestAndToken<FindMyWatchListPreferencesImpl, FindMyWatchListPreferencesImpl.Parameters, FindMyWatchListPreferencesResponse>("FindMyWatchListPreferences", param);
            return response; 
        }

        public UpdateSynchronizationSettingsResponse UpdateUserContactListSynchronizationSettings(UserContactCollectionSearchCriteriaData searchCriteriaData, SynchronizationSettingsData syncSettingsData)
        {
            // The collection criteria select what to update and syncSettingsData carries the new
            // values. The operation name is the public method name, while the implementation class
            // uses its own abbreviated name.
            UpdateUCLSyncSettingsImpl.Parameters param = new UpdateUCLSyncSettingsImpl.Parameters();
            param.UserContactCollectionSearchCriteriaData = searchCriteriaData;
            param.SyncSettingsData = syncSettingsData;

            UpdateSynchronizationSettingsResponse response = ExecuteRequestAndToken<UpdateUCLSyncSettingsImpl, UpdateUCLSyncSettingsImpl.Parameters, UpdateSynchronizationSettingsResponse>("UpdateUserContactListSynchronizationSettings", param);
            return response;
        }

        public UpdateServerGroupSettingsResponse UpdateUserContactListServerGroupSettings(UserContactCollectionSearchCriteriaData searchCriteriaData, ServerGroupSettingsData serverGroupSettingsData)
        {
            // Same shape as the synchronization update: criteria plus settings, passed through
            // unchanged.
            UpdateUCLServerGroupSettingsImpl.Parameters param = new UpdateUCLServerGroupSettingsImpl.Parameters();
            param.UserContactCollectionSearchCriteriaData = searchCriteriaData;
            param.ServerGroupSettingsData = serverGroupSettingsData;

            UpdateServerGroupSettingsResponse response = ExecuteRequestAndToken<UpdateUCLServerGroupSettingsImpl, UpdateUCLServerGroupSettingsImpl.Parameters, UpdateServerGroupSettingsResponse>("UpdateUserContactListServerGroupSettings", param);
            return response;
        }

        public UpdateContactAvailabilitySettingsResponse UpdateDefaultContactAvailabilitySettings(UserContactCollectionSearchCriteriaData searchCriteriaData, DefaultContactAvailabilitySettingsData defContactAvailSettingsData)
        {
            // Same shape again, with the settings stored in DefaultContactAvailSettingsData.
            UpdateUCLDefaultContactAvailabilitySettingsImpl.Parameters param = new UpdateUCLDefaultContactAvailabilitySettingsImpl.Parameters();
            param.UserContactCollectionSearchCriteriaData = searchCriteriaData;
            param.DefaultContactAvailSettingsData = defContactAvailSettingsData;

            UpdateContactAvailabilitySettingsResponse response = ExecuteRequestAndToken<UpdateUCLDefaultContactAvailabilitySettingsImpl, UpdateUCLDefaultContactAvailabilitySettingsImpl.Parameters, UpdateContactAvailabilitySettingsResponse>("UpdateDefaultContactAvailabilitySettings", param);
            return response;
        }

        public UpdateWatchListPreferencesResponse UpdateWatchListPreferences(String userId, WatchListPreferencesData watchListPreferances)
        {
            // This Parameters type spells its id field in lower case (userId), unlike the other
            // Parameters types in this class.
            UpdateWatchListPreferencesImpl.Parameters param = new UpdateWatchListPreferencesImpl.Parameters();
            param.userId = userId;
            param.WatchListPreferences = watchListPreferances;

            UpdateWatchListPreferencesResponse response = ExecuteRequestAndToken<UpdateWatchListPreferencesImpl, UpdateWatchListPreferencesImpl.Parameters, UpdateWatchListPreferencesResponse>("UpdateWatchListPreferences", param);
            return response;
        }

        public SendAnonymousRelationshipInquiryResponse SendAnonymousRelationshipInquiry(RelationshipSearchCriteriaData relationshipSearchCriteria, String emailSubject, String emailBody, bool sendCopyToSelf)
        {
            // The subject, body, criteria and copy flag go into one parameter object.
            // sendCopyToSelf is a plain bool, so it is always sent as true or false.
            var param = new SendAnonymousRelationshipsQueryImpl.Parameters
                            {
                                EmailSubject = emailSubject,
                                EmailBody = emailBody,
                                SearchCriteria = relationshipSearchCriteria,
                                SendCopyToSelf = sendCopyToSelf
                            };

            // The implementation is named SendAnonymousRelationshipsQueryImpl, while the operation
            // name matches the public method.
            SendAnonymousRelationshipInquiryResponse response = ExecuteRequestAndToken<SendAnonymousRelationshipsQueryImpl, SendAnonymousRelationshipsQueryImpl.Parameters, SendAnonymousRelationshipInquiryResponse>("SendAnonymousRelationshipInquiry", param);

            return response;
        }

        public GetMyFolderAccessRightsResponse GetMyFolderAccessRights(List<String> folderIds)
        {
            // Takes a list of folder ids, unlike GetFolderAccessRights, which takes one.
            GetMyFolderAccessRightsImpl.Parameters param = new GetMyFolderAccessRightsImpl.Parameters();
            param.FolderIds = folderIds;

            GetMyFolderAccessRightsResponse response = ExecuteRequestAndToken<GetMyFolderAccessRightsImpl, GetMyFolderAccessRightsImpl.Parameters, GetMyFolderAccessRightsResponse>("GetMyFolderAccessRights", param);
            return response;
        }

        public FindRelationshipsResponse GetRelationship(String relationshipId)
        {
            // Goes through FindRelationships with null advanced criteria, return options and
            // paging.
            FindRelationshipsResponse response = FindRelationships(new RelationshipSearchCriteriaData { Id = relationshipId }, null, null, null);

            // A single relationship returns the response untouched.
            if (response.Relationships == null || response.ErrorCode != ErrorCode.NoError || response.Relationships.Count == 1) return response;
            if (response.Relationships.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.Relationships.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "relationshipId", relationshipId);
        }

        public FindRelationshipTypesResponse GetRelationshipType(String relationshipTypeId)
        {
            // Reuses FindRelationshipTypes with an id-only criteria object.
            FindRelationshipTypesResponse response = FindRelationshipTypes(new RelationshipTypeSearchCriteriaData { Id = relationshipTypeId });

            // Same single-match guard, applied to RelationshipTypes.
            if (response.RelationshipTypes == null || response.ErrorCode != ErrorCode.NoError || response.RelationshipTypes.Count == 1) return response;
            if (response.RelationshipTypes.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.RelationshipTypes.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "relationshipTypeId", relationshipTypeId);
        }

        public FindRelationshipStrengthRangeSetsResponse GetRelationshipStrengthRangeSet(String relationshipStrengthRangeSetId)
        {
            // Reuses FindRelationshipStrengthRangeSets with an id-only criteria object.
            FindRelationshipStrengthRangeSetsResponse response = FindRelationshipStrengthRangeSets(new RelationshipStrengthRangeSetSearchCriteriaData { Id = relationshipStrengthRangeSetId });

            // One range set returns the response as is; zero or several fall through.
            if (response.RelationshipStrengthRangeSets == null || response.ErrorCode != ErrorCode.NoError || response.RelationshipStrengthRangeSets.Count == 1) return response;
            if (response.RelationshipStrengthRangeSets.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.RelationshipStrengthRangeSets.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "relationshipStrengthRangeSetId", relationshipStrengthRangeSetId);
        }

        public FindAnonymousRelationshipsCountResponse FindAnonymousRelationshipsCount(RelationshipSearchCriteriaData searchCriteria)
        {
            // The caller's criteria pass through unchanged.
            FindAnonymousRelationshipsCountImpl.Parameters param = new FindAnonymousRelationshipsCountImpl.Parameters();
            param.SearchCriteria = searchCriteria;

            // The operation name sent is "FindAnonymousRelationshipCount", singular, while the
            // method and implementation use "Relationships".
            FindAnonymousRelationshipsCountResponse response = ExecuteRequestAndToken<FindAnonymousRelationshipsCountImpl, FindAnonymousRelationshipsCountImpl.Parameters, FindAnonymousRelationshipsCountResponse>("FindAnonymousRelationshipCount", param);
            return response;
        }

        public MoveContactsToFolderResponse MoveContactsToFolder(String folderId, List<String> contactIds, bool addLinkToOriginalFolder)
        {
            // addLinkToOriginalFolder is a plain bool, so it is always sent as true or false
            // beside the target folder and contact list.
            MoveContactsToFolderImpl.Parameters param = new MoveContactsToFolderImpl.Parameters();
            param.FolderId = folderId;
            param.ContactIds = contactIds;
            param.AddLinkToOriginalFolder = addLinkToOriginalFolder;

            return ExecuteRequestAndToken<MoveContactsToFolderImpl, MoveContactsToFolderImpl.Parameters, MoveContactsToFolderResponse>("MoveContactsToFolder", param);
        }

        public FindUnitsOfMeasureResponse FindUnitsOfMeasure(UnitOfMeasureSearchCriteriaData unitOfMeasureSearchCriteria)
        {
            // The caller's criteria pass through unchanged.
            var param = new FindUnitsOfMeasureImpl.Parameters { SearchCriteria = unitOfMeasureSearchCriteria };

            return ExecuteRequestAndToken<FindUnitsOfMeasureImpl, FindUnitsOfMeasureImpl.Parameters, FindUnitsOfMeasureResponse>("FindUnitsOfMeasure", param);

        }

        public FindUnitsOfMeasureResponse GetUnitOfMeasure(string unitOfMeasureId)
        {
            // Builds an id-only criteria object itself instead of calling FindUnitsOfMeasure.
            var param = new FindUnitsOfMeasureImpl.Parameters { SearchCriteria = new UnitOfMeasureSearchCriteriaData { Id = unitOfMeasureId } };

            // Runs FindUnitsOfMeasureImpl under the operation name "FindUnitsOfMeasure", so from
            // the base class's point of view this call cannot be told apart from a plain search.
            var response = ExecuteRequestAndToken<FindUnitsOfMeasureImpl, FindUnitsOfMeasureImpl.Parameters, FindUnitsOfMeasureResponse>("FindUnitsOfMeasure", param);

            // One unit returns the response unchanged; zero or several get an error code below.
            if (response.UnitsOfMeasure == null || response.ErrorCode != ErrorCode.NoError || response.UnitsOfMeasure.Count == 1) return response;
            if (response.UnitsOfMeasure.Count > 1)
                response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
            else if (response.UnitsOfMeasure.Count == 0)
                response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
            return AddErrorDetails(response, "unitOfMeasureId", unitOfMeasureId);
        }

        public FindContactCategoriesResponse GetContactCategory(string contactCategoryId)
        {
            // The id goes directly into the Parameters object rather than into a criteria object.
            // The response is returned with no single-match check.
            FindContactCategoriesImpl.Parameters param = new FindContactCategoriesImpl.Parameters { ContactCategoryId = contactCategoryId };

            return ExecuteRequestAndToken<FindContactCategoriesImpl, FindContactCategoriesImpl.Parameters, FindContactCategoriesResponse>("GetContactCategory", param);
        }

        public FindContactCategoriesResponse FindContactCategories()
        {
            // Uses the same implementation as GetContactCategory with ContactCategoryId left
            // unset. The two calls differ only in that field and in the operation name.
            var param = new FindContactCategoriesImpl.Parameters();

            return ExecuteRequestAndToken<FindContactCategoriesImpl, FindContactCategoriesImpl.Parameters, FindContactCategoriesResponse>("FindContactCategories", param);
        }

        public AddContactCategoryResponse AddContactCategory(ContactCategoryData contactCategory)
        {
            // Wraps the category data as given.
            AddContactCategoryImpl.Parameters param = new AddContactCategoryImpl.Parameters { ContactCategory = contactCategory };

            return ExecuteRequestAndToken<AddContactCategoryImpl, AddContactCategoryImpl.Parameters, AddContactCategoryResponse>("AddContactCategory", param);
        }

        public UpdateContactCategoryResponse UpdateContactCategory(string contactCategoryId, ContactCategoryData contactCategory)
        {
            // The id and the data are sent as separate fields, and the data is not modified.
            UpdateContactCategoryImpl.Parameters param = new UpdateContactCategoryImpl.Parameters { ContactCategoryId = contactCategoryId, ContactCategory = contactCategory }; ;

            return ExecuteRequestAndToken<UpdateContactCategoryImpl, UpdateContactCategoryImpl.Parameters, UpdateContactCategoryResponse>("UpdateContactCategory", param);
        }

        public DeleteContactCategoryResponse DeleteContactCategory(string contactCategoryId)
        {
            // Sends only the category id.
            DeleteContactCategoryImpl.Parameters param = new DeleteContactCategoryImpl.Parameters { ContactCategoryId = contactCategoryId };

            return ExecuteRequestAndToken<DeleteContactCategoryImpl, DeleteContactCategoryImpl.Parameters, DeleteContactCategoryResponse> ("DeleteContactCategory", param);
        }

        public FindContactCollectionsResponse GetMyContactCollection()
        {
            // Uses ExecuteTokenOnly, which takes only the implementation and response types, so no
            // parameter object is built.
            return ExecuteTokenOnly<GetMyContactCollectionImpl, FindContactCollectionsResponse>("GetMyContactCollection");
        }

        public FindEmployeeConnectionsResponse FindEmployeeConnections(EmployeeConnectionsSearchCriteriaData searchCriteria, EmployeeConnectionsReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // Criteria, return options and paging pass through unchanged.
            FindEmployeeConnectionsImpl.Parameters param = new FindEmployeeConnectionsImpl.Parameters { SearchCriteria = searchCriteria, ReturnOptions = returnOptions, PagingOptions = pageContext };

            return ExecuteRequestAndToken<FindEmployeeConnectionsImpl, FindEmployeeConnectionsImpl.Parameters, FindEmployeeConnectionsResponse>("FindEmployeeConnections", param);
        }

        public FindCoworkerConnectionsResponse FindCoworkerConnections(CoworkerConnectionSearchCriteriaData searchCriteria, CoworkerConnectionReturnOptionsData returnOptions, PageContextData pageContext)
        {
            // Criteria, return options and paging pass through unchanged.
            FindCoworkerConnectionsImpl.Parameters param = new FindCoworkerConnectionsImpl.Parameters { SearchCriteria = searchCriteria, ReturnOptions = returnOptions, PagingOptions = pageContext };

            return ExecuteRequestAndToken<FindCoworkerConnectionsImpl, FindCoworkerConnectionsImpl.Parameters, FindCoworkerConnectionsResponse>("FindCoworkerConnections", param);
        }

        public FindLocalesResponse FindLocales(LocaleSearchCriteriaData searchCriteria)
        {
            // The caller's criteria pass through unchanged.
            FindLocalesImpl.Parameters param = new FindLocalesImpl.Parameters { SearchCriteria = searchCriteria };

            return ExecuteRequestAndToken<FindLocalesImpl, FindLocalesImpl.Parameters, FindLocalesResponse>("FindLocales", param);
        }

        public AddUserResponse AddUser(UserAccountData accountData)
        {
            // The account data is stored in a field named AddOptions.
            AddUserImpl.Parameters param = new AddUserImpl.Parameters();

            param.AddOptions = accountData;

            AddUserResponse response = ExecuteRequestAndToken<AddUserImpl, AddUserImpl.Parameters, AddUserResponse>("AddUser", param);
            return response;
        }

        public AssociateUserToFirmPersonnelContactResponse AssociateUserToFirmPersonnelContact(AssociatedContactForUserData associatedContactOptions)
        {
            // The association options are sent as given.
            AssociateUserToFirmPersonnelContactImpl.Parameters param = new AssociateUserToFirmPersonnelContactImpl.Parameters();

            param.AssociatedContactOptions = associatedContactOptions;

            AssociateUserToFirmPersonnelContactResponse response = ExecuteRequestAndToken<AssociateUserToFirmPersonnelContactImpl, AssociateUserToFirmPersonnelContactImpl.Parameters, AssociateUserToFirmPersonnelContactResponse>("AssociateUserToFirmPersonnelContact", param);
            return response;
        }

        public UpdateUserStatusResponse UpdateUserStatus(UserAccountStatusData statusOptions)
        {
            // The status options go into UserStatusOptions.
            UpdateUserStatusImpl.Parameters param = new UpdateUserStatusImpl.Parameters();

            param.UserStatusOptions = statusOptions;

            UpdateUserStatusResponse response = ExecuteRequestAndToken<UpdateUserStatusImpl, UpdateUserStatusImpl.Parameters, UpdateUserStatusResponse>("UpdateUserStatus", param);
            return response;
        }

        public UpdateUserGroupAssociationResponse UpdateUserGroupAssociation(UserGroupAssociationData associationOptions)
        {
            // The association data goes into AssociationData.
            UpdateUserGroupAssociationImpl.Parameters param = new UpdateUserGroupAssociationImpl.Parameters();

            param.AssociationData = associationOptions;

            UpdateUserGroupAssociationResponse response = ExecuteRequestAndToken<UpdateUserGroupAssociationImpl, UpdateUserGroupAssociationImpl.Parameters, UpdateUserGroupAssociationResponse>("UpdateUserGroupAssociation", param);
            return response;
        }

        public UpdateUserProxyAssociationResponse UpdateUserProxyAssociation(UserProxyAssociationData associationOptions)
        {
            // Fills AssociationOptions. The operation name sent is "AssociateUserAndProxyUser",
            // not this method's name.
            UpdateUserProxyAssociationImpl.Parameters param = new UpdateUserProxyAssociationImpl.Parameters();

            param.AssociationOptions = associationOptions;

            UpdateUserProxyAssociationResponse response = ExecuteRequestAndToken<UpdateUserProxyAssociationImpl, UpdateUserProxyAssociationImpl.Parameters, UpdateUserProxyAssociationResponse>("AssociateUserAndProxyUser", param);
            return response;
        }
    }
}
