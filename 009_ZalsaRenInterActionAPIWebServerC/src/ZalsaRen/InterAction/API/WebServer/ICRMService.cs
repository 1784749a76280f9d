/*
 * Declares the CRM operations as a WCF REST contract: each method maps to one HTTP verb and URI
 * template, with JSON in both directions. Template variables are filled from the parameters of the
 * same name. In WebInvoke operations every other parameter travels as a member of a JSON object
 * keyed by the parameter name, so renaming a parameter changes the wire format. WebGet operations
 * take all input from the URI, and every response is written bare. Most single-item lookups return
 * the response type of the matching search, so callers read one shape for both.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// Defines the CRM service provided by IA Server: contacts, folders, activities, tasks,
    /// milestones, relationships and their reference data. CRMService implements it and the
    /// client's CRMProxy calls it through a channel, so both build against this one definition.
    /// </summary>
    [ServiceContract(Name = "ICRMService", Namespace = "http://www.crmservice.example/v1.0/API/WebServer")]
    public interface ICRMService
    {
        /// <summary>
        /// POST /Contact/search with a body such as
        /// {"searchCriteria":{…},"advancedSearchCriteria":{…},"returnOptions":{…},"pageContext":{…}}.
        /// Each member name is the parameter name.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Contact/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindContactsResponse FindContacts(ContactSearchCriteriaData searchCriteria, ContactAdvancedSearchCriteriaData advancedSearchCriteria, ContactReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Same wrapped shape as FindContacts, but keyed contactSearchCriteria,
        /// contactReturnOptions and pageContext, with no advanced criteria member.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Contact/searchByTerms", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindContactsByTermsResponse FindContactsByTerms(ContactSearchByTermsCriteriaData contactSearchCriteria, ContactReturnOptionsData contactReturnOptions, PageContextData pageContext);

        /// <summary>
        /// Even a single parameter is wrapped, because the body style is WrappedRequest, so the
        /// body is {"customEntity":{…}} rather than the bare entity.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CustomEntity", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddCustomEntityResponse AddCustomEntity(CustomEntityData customEntity);

        /// <summary>
        /// customEntityId is bound from the path, so PUT /CustomEntity/9 with body
        /// {"customEntity":{…}} arrives with customEntityId "9".
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CustomEntity/{customEntityId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateCustomEntityResponse UpdateCustomEntity(string customEntityId, CustomEntityData customEntity);

        /// <summary>
        /// POST /Task with {"taskData":{…}}. The URI has no variables, so the body carries all
        /// input.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Task", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddTaskResponse AddTask(TaskData taskData);

        /// <summary>
        /// Shares /Task/{taskId} with DeleteTask and GetTask. They are told apart only by HTTP
        /// method, so each verb can map to one operation on this template.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Task/{taskId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateTaskResponse UpdateTask(string taskId, TaskData taskData);

        /// <summary>
        /// DELETE with the id in the path alone; no parameter is left for the body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Task/{taskId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteTaskResponse DeleteTask(string taskId);

        /// <summary>
        /// POST /Milestone with {"milestoneData":{…}}, the member named after the parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Milestone", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddMilestoneResponse AddMilestone(MilestoneData milestoneData);

        /// <summary>
        /// milestoneId comes from the path and milestoneData from the body, e.g. PUT /Milestone/5
        /// with {"milestoneData":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Milestone/{milestoneId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateMilestoneResponse UpdateMilestone(string milestoneId, MilestoneData milestoneData);

        /// <summary>
        /// Same template as UpdateMilestone and GetMilestone, selected by the DELETE verb.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Milestone/{milestoneId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteMilestoneResponse DeleteMilestone(string milestoneId);

        /// <summary>
        /// POST /Relationship with {"relationship":{…}}. POSTs to /Relationship/search,
        /// /Relationship/anonymousInquiry and /Relationship/anonymousCount reach other operations
        /// because their extra literal segment differs.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Relationship", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddRelationshipResponse AddRelationship(RelationshipData relationship);

        /// <summary>
        /// folderId comes from the path and deleteAction from the query string, e.g. DELETE
        /// /Folder/7?deleteAction=x. A request without the query part passes deleteAction as null.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Folder/{folderId}?deleteAction={deleteAction}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteFolderResponse DeleteFolder(string folderId, string deleteAction);

        /// <summary>
        /// The id comes from the path; the template is shared with UpdateRelationship and
        /// GetRelationship under other verbs.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Relationship/{relationshipId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteRelationshipResponse DeleteRelationship(string relationshipId);

        /// <summary>
        /// PUT /Relationship/{relationshipId} with {"relationship":{…}}, the same body member name
        /// that AddRelationship uses.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Relationship/{relationshipId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateRelationshipResponse UpdateRelationship(string relationshipId, RelationshipData relationship);

        /// <summary>
        /// GET with no body. The trailing literal AccessRights segment keeps this apart from
        /// GetFolder on /Folder/{folderId}.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Folder/{folderId}/AccessRights", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFolderAccessRightsResponse GetFolderAccessRights(string folderId);

        /// <summary>
        /// Returns the same response type as FindFolderTypes, so one folder type arrives in the
        /// search result's shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/FolderType/{folderTypeId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFolderTypesResponse GetFolderType(string folderTypeId);

        /// <summary>
        /// Only a criteria object, with no return options or paging member: {"criteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/FolderType/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFolderTypesResponse FindFolderTypes(FolderTypeSearchCriteriaData criteria);

        /// <summary>
        /// A literal segment outranks a template variable when URIs are matched, so
        /// /Folder/FirmPersonnel reaches this operation and not GetFolder.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Folder/FirmPersonnel", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFolderIdsResponse FindFirmPersonnelFolderIds();

        /// <summary>
        /// Lookup by id in the path, answered in the FindFolderTemplates response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/FolderTemplate/{folderTemplateId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFolderTemplatesResponse GetFolderTemplate(string folderTemplateId);

        /// <summary>
        /// Body is {"criteria":{…}}; there is no paging member, unlike FindFolders.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/FolderTemplate/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFolderTemplatesResponse FindFolderTemplates(FolderTemplateSearchCriteriaData criteria);

        /// <summary>
        /// Two body members, {"activity":{…},"contactIds":["…"]}, where contactIds is a JSON array
        /// of strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Activity", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddActivityResponse AddActivity(ActivityData activity, List<string> contactIds);

        /// <summary>
        /// POST /ActivityType with {"activityType":{…}}. GET, PUT and DELETE on
        /// /ActivityType/{activityTypeId} are separate operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ActivityType", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddActivityTypeResponse AddActivityType(ActivityTypeData activityType);

        /// <summary>
        /// POST /ActivityTypeGroup with {"activityTypeGroup":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ActivityTypeGroup", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddActivityTypeGroupResponse AddActivityTypeGroup(ActivityTypeGroupData activityTypeGroup);

        /// <summary>
        /// PUT with {"contactIds":[…]}. The addContactIds segment separates it from UpdateActivity,
        /// which uses PUT on the shorter /Activity/{activityId}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Activity/{activityId}/addContactIds", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactsToActivityResponse AddContactsToActivity(string activityId, List<string> contactIds);

        /// <summary>
        /// Mirror of AddContactsToActivity: same body member contactIds, with removeContactIds as
        /// the last path segment.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Activity/{activityId}/removeContactIds", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RemoveContactsFromActivityResponse RemoveContactsFromActivity(string activityId, List<string> contactIds);

        /// <summary>
        /// PUT /Activity/{activityId} with {"activity":{…}}; the id in the path and the object in
        /// the body are bound separately.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Activity/{activityId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateActivityResponse UpdateActivity(string activityId, ActivityData activity);

        /// <summary>
        /// DELETE on the template that GetActivity and UpdateActivity also use.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Activity/{activityId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteActivityResponse DeleteActivity(string activityId);

        /// <summary>
        /// Two body members, {"contact":{…},"addOptions":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Contact", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactResponse AddContact(ContactData contact, ContactAddOptionsData addOptions);

        /// <summary>
        /// contacts is a JSON array of contact objects sent beside a single addOptions object, e.g.
        /// {"contacts":[{…},{…}],"addOptions":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Contact/addBatch", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactsResponse AddContacts(List<ContactData> contacts, ContactAddOptionsData addOptions);

        /// <summary>
        /// The id comes only from the path; GET and PUT on the same template map to GetContact and
        /// UpdateContact.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Contact/{contactId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteContactResponse DeleteContact(string contactId);

        /// <summary>
        /// PUT /Contact/{contactId} with {"contact":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Contact/{contactId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateContactResponse UpdateContact(string contactId, ContactData contact);

        /// <summary>
        /// A POST whose only input is notificationId from the path, so no parameter remains for the
        /// body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/HarvestNotification/{notificationId}", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        HarvestNotificationResponse HarvestNotification(string notificationId);

        /// <summary>
        /// setUserAsSponsor is bool?, so a body that leaves it out passes null rather than false.
        /// The folder comes from the path and firmContactIds from the body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Folder/{folderId}/addContactIds", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactsToFolderResponse AddContactsToFolder(string folderId, List<string> firmContactIds, bool? setUserAsSponsor);

        /// <summary>
        /// PUT with {"firmContactIds":[…]}; unlike AddContactsToFolder it has no sponsor flag.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Folder/{folderId}/removeContactIds", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RemoveContactsFromFolderResponse RemoveContactsFromFolder(string folderId, List<string> firmContactIds);

        /// <summary>
        /// Body is {"criteria":{…}}, the member named after the parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/LocationType/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindLocationTypesResponse FindLocationTypes(LocationTypeSearchCriteriaData criteria);

        /// <summary>
        /// Lookup by id in the path, answered in the FindLocationTypes response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/LocationType/{locationTypeId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindLocationTypesResponse GetLocationType(string locationTypeId);

        /// <summary>
        /// Search with a single criteria object, sent as {"criteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/RelationshipType/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindRelationshipTypesResponse FindRelationshipTypes(RelationshipTypeSearchCriteriaData criteria);

        /// <summary>
        /// Search with a single criteria object, sent as {"criteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/RelationshipStrengthRangeSet/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindRelationshipStrengthRangeSetsResponse FindRelationshipStrengthRangeSets(RelationshipStrengthRangeSetSearchCriteriaData criteria);

        /// <summary>
        /// Search with a single criteria object, sent as {"criteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/PhoneType/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindPhoneTypesResponse FindPhoneTypes(PhoneTypeSearchCriteriaData criteria);

        /// <summary>
        /// Lookup by id in the path, answered in the FindPhoneTypes response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/PhoneType/{phoneTypeId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindPhoneTypesResponse GetPhoneType(string phoneTypeId);

        /// <summary>
        /// Search with a single criteria object, sent as {"criteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ElectronicAddressType/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindElectronicAddressTypesResponse FindElectronicAddressTypes(ElectronicAddressTypeSearchCriteriaData criteria);

        /// <summary>
        /// Lookup by id in the path, answered in the FindElectronicAddressTypes response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ElectronicAddressType/{electronicAddressTypeId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindElectronicAddressTypesResponse GetElectronicAddressType(string electronicAddressTypeId);

        /// <summary>
        /// Lookup by id in the path, answered in the FindFolderClasses response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/FolderClass/{folderClassId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFolderClassesResponse GetFolderClass(string folderClassId);

        /// <summary>
        /// Search with a single criteria object, sent as {"criteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/FolderClass/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFolderClassesResponse FindFolderClasses(FolderClassSearchCriteriaData criteria);

        /// <summary>
        /// No id in the URI; the folders are named only by the body array, e.g.
        /// {"folderIds":["a","b"]}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MyFrequentlyUsedFolders/addFolderIds", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddToMyFrequentlyUsedFoldersResponse AddToMyFrequentlyUsedFolders(List<string> folderIds);

        /// <summary>
        /// Same body as AddToMyFrequentlyUsedFolders under the removeFolderIds path.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MyFrequentlyUsedFolders/removeFolderIds", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RemoveFromMyFrequentlyUsedFoldersResponse RemoveFromMyFrequentlyUsedFolders(List<string> folderIds);

        /// <summary>
        /// The POST here and the DELETE in RemoveContactFromMyCollection share the path shape
        /// /MyContactCollection/{…} under different variable names. Each template binds its own
        /// name, firmContactId here.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MyContactCollection/{firmContactId}", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactToMyCollectionResponse AddContactToMyCollection(string firmContactId);

        /// <summary>
        /// The same path position is bound as contactId here, matching this method's parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MyContactCollection/{contactId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RemoveContactFromMyCollectionResponse RemoveContactFromMyCollection(string contactId);

        /// <summary>
        /// Body is {"userContactIds":[…],"addOptions":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Contact/promoteToFirm", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        PromoteUserContactsToFirmResponse PromoteUserContactsToFirm(List<string> userContactIds, ContactAddOptionsData addOptions);

        /// <summary>
        /// Same body members as PromoteUserContactsToFirm, userContactIds and addOptions, under the
        /// breakShareToFirm path.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Contact/breakShareToFirm", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        BreakShareUsersToFirmResponse BreakShareUserToFirm(List<string> userContactIds, ContactAddOptionsData addOptions);

        /// <summary>
        /// Four body members, searchCriteria, advancedSearchCriteria, returnOptions and
        /// pageContext, the same names that FindContacts uses.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Relationship/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindRelationshipsResponse FindRelationships(RelationshipSearchCriteriaData searchCriteria, RelationshipAdvancedSearchCriteriaData advancedSearchCriteria, RelationshipReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Body members are serverCountrySearchCriteria and countryReturnOptions, exactly as the
        /// parameters are named.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Country/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindCountriesResponse FindCountries(CountrySearchCriteriaData serverCountrySearchCriteria, CountryReturnOptionsData countryReturnOptions);

        /// <summary>
        /// Lookup by id in the path, answered in the FindCountries response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Country/{countryId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindCountriesResponse GetCountry(string countryId);

        /// <summary>
        /// The single body member is serverLanguageSearchCriteria.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Language/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindLanguagesResponse FindLanguages(LanguageSearchCriteriaData serverLanguageSearchCriteria);

        /// <summary>
        /// The single body member is named queryFields, after the parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/State/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindStatesResponse FindStates(StateSearchCriteriaData queryFields);

        /// <summary>
        /// Lookup by id in the path, answered in the FindStates response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/State/{stateId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindStatesResponse GetState(string stateId);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/PersonSuffix/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindPersonSuffixesResponse FindPersonSuffixes(PersonSuffixSearchCriteriaData searchCriteria);

        /// <summary>
        /// Lookup by id in the path, answered in the FindPersonSuffixes response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/PersonSuffix/{personSuffixId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindPersonSuffixesResponse GetPersonSuffix(string personSuffixId);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/PersonTitle/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindPersonTitlesResponse FindPersonTitles(PersonTitleSearchCriteriaData searchCriteria);

        /// <summary>
        /// Lookup by id in the path, answered in the FindPersonTitles response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/PersonTitle/{personTitleId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindPersonTitlesResponse GetPersonTitle(string personTitleId);

        /// <summary>
        /// Four body members: searchCriteria, advancedSearchCriteria, returnOptions and
        /// pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Task/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindTasksResponse FindTasks(TaskSearchCriteriaData searchCriteria, TaskAdvancedSearchCriteriaData advancedSearchCriteria, TaskReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// GET on the template that UpdateTask and DeleteTask also use, answered in the FindTasks
        /// response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Task/{taskId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindTasksResponse GetTask(string taskId);

        /// <summary>
        /// Lookup by id in the path, answered in the FindTaskPriorities response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/TaskPriority/{taskPriorityId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindTaskPrioritiesResponse GetTaskPriority(string taskPriorityId);

        /// <summary>
        /// Lookup by id in the path, answered in the FindTaskStatuses response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/TaskStatus/{taskStatusId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindTaskStatusesResponse GetTaskStatus(string taskStatusId);

        /// <summary>
        /// Template variables bind by name, not position: /Contact/3/Address/8 gives contactId "3"
        /// and addressId "8", even though addressId is the first parameter.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Contact/{contactId}/Address/{addressId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindAddressesResponse GetAddress(string addressId, string contactId);

        /// <summary>
        /// Lookup by id in the path, answered in the FindTaskTypes response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/TaskType/{taskTypeId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindTaskTypesResponse GetTaskType(string taskTypeId);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/TaskGroup/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindTaskGroupsResponse FindTaskGroups(TaskGroupSearchCriteriaData searchCriteria);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/TaskType/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindTaskTypesResponse FindTaskTypes(TaskTypeSearchCriteriaData searchCriteria);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/TaskPriority/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindTaskPrioritiesResponse FindTaskPriorities(TaskPrioritySearchCriteriaData searchCriteria);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/TaskStatus/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindTaskStatusesResponse FindTaskStatuses(TaskStatusSearchCriteriaData searchCriteria);

        /// <summary>
        /// Three body members, searchCriteria, returnOptions and pageContext, with no advanced
        /// criteria.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Milestone/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMilestonesResponse FindMilestones(MilestoneSearchCriteriaData searchCriteria, MilestoneReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// GET on the template that UpdateMilestone and DeleteMilestone also use.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Milestone/{milestoneId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMilestonesResponse GetMilestone(string milestoneId);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MilestoneType/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMilestoneTypesResponse FindMilestoneTypes(MilestoneTypeSearchCriteriaData searchCriteria);

        /// <summary>
        /// GET with no parameters, so the path alone is the whole request.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MilestoneObjectiveType", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMilestoneObjectiveTypesResponse FindMilestoneObjectiveTypes();

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MilestoneSubType/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMilestoneSubTypesResponse FindMilestoneSubTypes(MilestoneSubTypeSearchCriteriaData searchCriteria);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MilestonePriority/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMilestonePrioritiesResponse FindMilestonePriorities(MilestonePrioritySearchCriteriaData searchCriteria);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MilestoneStatus/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMilestoneStatusesResponse FindMilestoneStatuses(MilestoneStatusSearchCriteriaData searchCriteria);

        /// <summary>
        /// Two body members, searchCriteria and returnOptions, with no paging member.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/AdditionalFieldDefinition/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindAdditionalFieldDefinitionsResponse FindAdditionalFieldDefinitions(AdditionalFieldDefinitionSearchCriteriaData searchCriteria, AdditionalFieldDefinitionReturnOptionsData returnOptions);

        /// <summary>
        /// Lookup by id in the path, answered in the FindAdditionalFieldDefinitions response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/AdditionalFieldDefinition/{additionalFieldDefinitionId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindAdditionalFieldDefinitionsResponse GetAdditionalFieldDefinition(string additionalFieldDefinitionId);

        /// <summary>
        /// Body members are contactAlertSearchCriteria, contactAlertReturnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ContactAlert/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindContactAlertsResponse FindContactAlerts(ContactAlertSearchCriteriaData contactAlertSearchCriteria, ContactAlertReturnOptionsData contactAlertReturnOptions, PageContextData pageContext);

        /// <summary>
        /// GET on the template that UpdateActivity and DeleteActivity also use.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Activity/{activityId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindActivitiesResponse GetActivity(string activityId);

        /// <summary>
        /// Body members carry a Data suffix here, searchCriteriaData, advancedSearchCriteriaData
        /// and returnOptionsData, while pageContext has none.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Activity/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindActivitiesResponse FindActivities(ActivitySearchCriteriaData searchCriteriaData, ActivityAdvancedSearchCriteriaData advancedSearchCriteriaData, ActivityReturnOptionsData returnOptionsData, PageContextData pageContext);

        /// <summary>
        /// Reuses the activity return options type, sent under the member returnOptions.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/WatchedActivity/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindWatchedActivitiesResponse FindWatchedActivities(WatchedActivitySearchCriteriaData searchCriteria, ActivityReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Three body members: searchCriteria, returnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ActivityContact/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindActivityContactsResponse FindActivityContacts(ActivityContactSearchCriteriaData searchCriteria, ActivityContactReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Three body members: searchCriteria, returnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/AppointmentContact/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindAppointmentContactsResponse FindAppointmentContacts(AppointmentContactSearchCriteriaData searchCriteria, AppointmentContactReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// GET on /ActivityType/{activityTypeId}, which UpdateActivityType and DeleteActivityType
        /// share under PUT and DELETE.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ActivityType/{activityTypeId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindActivityTypesResponse GetActivityType(string activityTypeId);

        /// <summary>
        /// Body is {"criteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ActivityType/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindActivityTypesResponse FindActivityTypes(ActivityTypeSearchCriteriaData criteria);

        /// <summary>
        /// GET on the template shared with UpdateActivityTypeGroup and DeleteActivityTypeGroup.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ActivityTypeGroup/{activityTypeGroupId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindActivityTypeGroupsResponse GetActivityTypeGroup(string activityTypeGroupId);

        /// <summary>
        /// Body is {"criteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ActivityTypeGroup/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindActivityTypeGroupsResponse FindActivityTypeGroups(ActivityTypeGroupSearchCriteriaData criteria);

        /// <summary>
        /// Three body members: criteria, returnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Phone/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindPhonesResponse FindPhones(PhoneSearchCriteriaData criteria, PhoneReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Both ids come from the nested path /Contact/{contactId}/Phone/{phoneId}, matched by
        /// name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Contact/{contactId}/Phone/{phoneId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindPhonesResponse GetPhone(string contactId, string phoneId);

        /// <summary>
        /// Three body members: criteria, returnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ElectronicAddress/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindElectronicAddressesResponse FindElectronicAddresses(ElectronicAddressSearchCriteriaData criteria, ElectronicAddressReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Both ids come from the nested path and are bound by name, not by order.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Contact/{contactId}/ElectronicAddress/{electronicAddressId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindElectronicAddressesResponse GetElectronicAddress(string contactId, string electronicAddressId);

        /// <summary>
        /// Three body members: criteria, returnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Address/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindAddressesResponse FindAddresses(AddressSearchCriteriaData criteria, AddressReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// GET on /Contact/{contactId}, answered in the FindContacts response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Contact/{contactId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindContactsResponse GetContact(string contactId);

        /// <summary>
        /// Lookup by id in the path, answered in the FindAppointments response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Appointment/{appointmentId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindAppointmentsResponse GetAppointment(string appointmentId);

        /// <summary>
        /// The advanced criteria member is named advancedSearchCriteriaData here, while the other
        /// three are searchCriteria, returnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Appointment/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindAppointmentsResponse FindAppointments(AppointmentSearchCriteriaData searchCriteria, AppointmentAdvancedSearchCriteriaData advancedSearchCriteriaData, AppointmentReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// PUT with {"activityType":{…}}; the id comes from the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ActivityType/{activityTypeId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateActivityTypeResponse UpdateActivityType(string activityTypeId, ActivityTypeData activityType);

        /// <summary>
        /// PUT with {"activityTypeGroup":{…}}; the id comes from the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ActivityTypeGroup/{activityTypeGroupId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateActivityTypeGroupResponse UpdateActivityTypeGroup(string activityTypeGroupId, ActivityTypeGroupData activityTypeGroup);

        /// <summary>
        /// DELETE with only the path id as input.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ActivityTypeGroup/{activityTypeGroupId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteActivityTypeGroupResponse DeleteActivityTypeGroup(string activityTypeGroupId);

        /// <summary>
        /// DELETE with only the path id as input.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ActivityType/{activityTypeId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteActivityTypeResponse DeleteActivityType(string activityTypeId);

        /// <summary>
        /// PUT /Folder/{folderId} with {"folder":{…}}. DELETE on this path needs the deleteAction
        /// query template of DeleteFolder.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Folder/{folderId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateFolderResponse UpdateFolder(string folderId, FolderData folder);

        /// <summary>
        /// The variables bind by name: /CustomEntity/a/12 passes id "12" and entityIdentifier "a",
        /// although id is listed first. Two segments after CustomEntity keep it apart from the
        /// one-segment PUT template.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CustomEntity/{entityIdentifier}/{id}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteCustomEntityResponse DeleteCustomEntity(string id, string entityIdentifier);

        /// <summary>
        /// Two body members, {"folder":{…},"accessRights":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Folder", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddFolderResponse AddFolder(FolderData folder, FolderAccessRightsData accessRights);

        /// <summary>
        /// Body members are queryFields, returnFields and pageContext, named after the parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Folder/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFoldersResponse FindFolders(FolderSearchCriteriaData queryFields, FolderReturnOptionsData returnFields, PageContextData pageContext);

        /// <summary>
        /// A literal path with no parameters; it outranks the folderId variable of GetFolder.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Folder/PublicCompanies", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFoldersResponse GetPublicCompaniesFolder();

        /// <summary>
        /// A literal path with no parameters; it outranks the folderId variable of GetFolder.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Folder/PublicPeople", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFoldersResponse GetPublicPeopleFolder();

        /// <summary>
        /// Three body members: searchCriteria, returnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CustomEntity/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindCustomEntitiesResponse FindCustomEntities(CustomEntitySearchCriteriaData searchCriteria, CustomEntityReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Two body members, searchCriteria and returnOptions, with no paging member.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CustomEntityDefinition/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindCustomEntityDefinitionsResponse FindCustomEntityDefinitions(CustomEntityDefinitionSearchCriteriaData searchCriteria, CustomEntityDefinitionReturnOptionsData returnOptions);

        /// <summary>
        /// Two body members, searchCriteria and returnOptions, with no paging member.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CustomEntityFieldDefinition/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindCustomEntityFieldDefinitionsResponse FindCustomEntityFieldDefinitions(CustomEntityFieldDefinitionSearchCriteriaData searchCriteria, CustomEntityFieldDefinitionReturnOptionsData returnOptions);

        /// <summary>
        /// Ids equal to a literal sibling path (FirmPersonnel, PublicCompanies, PublicPeople) reach
        /// those operations instead, because literal segments win over this variable.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Folder/{folderId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindFoldersResponse GetFolder(string folderId);

        /// <summary>
        /// The token comes from the path, and the reply has its own response type rather than a
        /// Find shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Nomenclature/{token}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetNomenclatureResponse GetNomenclature(string token);

        /// <summary>
        /// DELETE on the template that UpdateWatchListPreferences uses with PUT; only the path
        /// userId is sent.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/User/{userId}/WatchListPreferences", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ResetWatchListPreferencesResponse ResetWatchListPreferences(string userId);

        /// <summary>
        /// Two body members, criteria and returnOptions.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MyWatchListPreferences/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindMyWatchListPreferencesResponse FindMyWatchListPreferences(WatchListPreferencesSearchCriteriaData criteria, WatchListPreferencesReturnOptionsData returnOptions);

        /// <summary>
        /// PUT to a literal path whose body is {"searchCriteriaData":{…},"syncSettingsData":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MyContactCollection/SynchronizationSettings", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateSynchronizationSettingsResponse UpdateUserContactListSynchronizationSettings(UserContactCollectionSearchCriteriaData searchCriteriaData, SynchronizationSettingsData syncSettingsData);

        /// <summary>
        /// Same searchCriteriaData member as the previous operation, paired with
        /// serverGroupSettingsData.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MyContactCollection/ServerGroupSettings", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateServerGroupSettingsResponse UpdateUserContactListServerGroupSettings(UserContactCollectionSearchCriteriaData searchCriteriaData, ServerGroupSettingsData serverGroupSettingsData);

        /// <summary>
        /// Same searchCriteriaData member, paired with defContactAvailSettingsData.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MyContactCollection/DefaultContactAvailabilitySettings", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateContactAvailabilitySettingsResponse UpdateDefaultContactAvailabilitySettings(UserContactCollectionSearchCriteriaData searchCriteriaData, DefaultContactAvailabilitySettingsData defContactAvailSettingsData);

        /// <summary>
        /// The body member is named watchListPreferances, exactly as the parameter is spelled, so
        /// clients must send that key.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/User/{userId}/WatchListPreferences", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateWatchListPreferencesResponse UpdateWatchListPreferences(string userId, WatchListPreferencesData watchListPreferances);

        /// <summary>
        /// Plain values sit beside the criteria object, e.g.
        /// {"relationshipSearchCriteria":{…},"emailSubject":"…","emailBody":"…","sendCopyToSelf":true}.
        /// sendCopyToSelf is a non-nullable bool, so leaving it out yields false.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Relationship/anonymousInquiry", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SendAnonymousRelationshipInquiryResponse SendAnonymousRelationshipInquiry(RelationshipSearchCriteriaData relationshipSearchCriteria, string emailSubject, string emailBody, bool sendCopyToSelf);

        /// <summary>
        /// A lookup sent as POST, so the ids travel in the body as {"folderIds":[…]} instead of in
        /// the URI.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Folder/MyAccessRights", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetMyFolderAccessRightsResponse GetMyFolderAccessRights(List<string> folderIds);

        /// <summary>
        /// GET on the template that UpdateRelationship and DeleteRelationship share.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/Relationship/{relationshipId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindRelationshipsResponse GetRelationship(string relationshipId);

        /// <summary>
        /// Lookup by id in the path, answered in the FindRelationshipTypes response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/RelationshipType/{relationshipTypeId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindRelationshipTypesResponse GetRelationshipType(string relationshipTypeId);

        /// <summary>
        /// Lookup by id in the path, answered in the FindRelationshipStrengthRangeSets response
        /// shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/RelationshipStrengthRangeSet/{relationshipStrengthRangeSetId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindRelationshipStrengthRangeSetsResponse GetRelationshipStrengthRangeSet(string relationshipStrengthRangeSetId);

        /// <summary>
        /// Takes the same criteria type as SendAnonymousRelationshipInquiry, under the member
        /// searchCriteria.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Relationship/anonymousCount", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindAnonymousRelationshipsCountResponse FindAnonymousRelationshipsCount(RelationshipSearchCriteriaData searchCriteria);

        /// <summary>
        /// addLinkToOriginalFolder is a non-nullable bool, so a body without it passes false. The
        /// folder comes from the path and contactIds from the body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Folder/{folderId}/moveContactIds", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        MoveContactsToFolderResponse MoveContactsToFolder(string folderId, List<string> contactIds, bool addLinkToOriginalFolder);

        /// <summary>
        /// The body member is unitOfMeasureSearchCriteria.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UnitOfMeasure/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindUnitsOfMeasureResponse FindUnitsOfMeasure(UnitOfMeasureSearchCriteriaData unitOfMeasureSearchCriteria);

        /// <summary>
        /// Lookup by id in the path, answered in the FindUnitsOfMeasure response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UnitOfMeasure/{unitOfMeasureId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindUnitsOfMeasureResponse GetUnitOfMeasure(string unitOfMeasureId);

        /// <summary>
        /// Lookup by id in the path, answered in the FindContactCategories response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ContactCategory/{contactCategoryId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindContactCategoriesResponse GetContactCategory(string contactCategoryId);

        /// <summary>
        /// GET on /ContactCategory with no parameters, while POST on the same path is
        /// AddContactCategory.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ContactCategory", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindContactCategoriesResponse FindContactCategories();

        /// <summary>
        /// POST /ContactCategory with {"contactCategory":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ContactCategory", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddContactCategoryResponse AddContactCategory(ContactCategoryData contactCategory);

        /// <summary>
        /// PUT with {"contactCategory":{…}}; the id comes from the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ContactCategory/{contactCategoryId}", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateContactCategoryResponse UpdateContactCategory(string contactCategoryId, ContactCategoryData contactCategory);

        /// <summary>
        /// DELETE with only the path id as input.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ContactCategory/{contactCategoryId}", Method = "DELETE", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteContactCategoryResponse DeleteContactCategory(string contactCategoryId);

        /// <summary>
        /// GET with no parameters on the literal /MyContactCollection path.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MyContactCollection", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindContactCollectionsResponse GetMyContactCollection();

        /// <summary>
        /// Three body members: searchCriteria, returnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/EmployeeConnection/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindEmployeeConnectionsResponse FindEmployeeConnections(EmployeeConnectionsSearchCriteriaData searchCriteria, EmployeeConnectionsReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Three body members: searchCriteria, returnOptions and pageContext.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CoworkerConnection/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindCoworkerConnectionsResponse FindCoworkerConnections(CoworkerConnectionSearchCriteriaData searchCriteria, CoworkerConnectionReturnOptionsData returnOptions, PageContextData pageContext);

        /// <summary>
        /// Body is {"searchCriteria":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/Locale/search", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        FindLocalesResponse FindLocales(LocaleSearchCriteriaData searchCriteria);

        /// <summary>
        /// POST /User with {"accountData":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/User", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AddUserResponse AddUser(UserAccountData accountData);

        /// <summary>
        /// The PUT operations under /User use literal last segments, so they do not clash with
        /// /User/{userId}/WatchListPreferences, which has three segments.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/User/associateFirmPersonnelContact", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AssociateUserToFirmPersonnelContactResponse AssociateUserToFirmPersonnelContact(AssociatedContactForUserData associatedContactOptions);

        /// <summary>
        /// Body is {"statusOptions":{…}}; the user is identified only inside that object, not in
        /// the URI.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/User/status", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateUserStatusResponse UpdateUserStatus(UserAccountStatusData statusOptions);

        /// <summary>
        /// Body is {"associationOptions":{…}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/User/groupAssociation", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateUserGroupAssociationResponse UpdateUserGroupAssociation(UserGroupAssociationData associationOptions);

        /// <summary>
        /// Uses the same body member name, associationOptions, as UpdateUserGroupAssociation, under
        /// a different path.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/User/proxyAssociation", Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateUserProxyAssociationResponse UpdateUserProxyAssociation(UserProxyAssociationData associationOptions);
    }
}
