/*
 * Builds a summary of one contact for a token-authenticated request. Execute checks and fills in
 * defaults on the return options, then loads the contact and the list of activity type ids it will
 * count against. It then queues one task for each requested section with AddTask, and ExecuteTasks
 * runs them. Each task writes its own fields of the shared ContactResponse, reading the normalized
 * RequestParam, ContactInfo, ActivityTypeList and IsUserContact, so all of these must be set
 * before tasks are queued. The relationship helpers further down turn raw relationship results
 * into counts of mutual connections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using static ZalsaRen.InterAction.API.Common.InterActionConstants;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Data.Enumeration;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;


namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
	/// <summary>
	/// Executes the CRM API's GetContactSummary service method.
	/// </summary>
	public class GetContactSummaryImpl : BaseSummaryImpl, IServiceMethodTokenAndRequestImpl<GetContactSummaryImpl.Parameters, GetContactSummaryResponse> 
	{
	    /// <summary>
	    /// The request for the current call. SetDefaults writes defaults back into its
	    /// ReturnOptionsData, so every task reads normalized values rather than what the caller
	    /// sent.
	    /// </summary>
	    private GetContactSummaryImpl.Parameters RequestParam { get; set; }
		private GetContactSummaryResponse ContactResponse { get; set; }
		/// <summary>
		/// String ids of the creatable activity types in the interaction groups. GetActivityIdList
		/// fills it before any task is queued, and the upcoming and past activity searches use it.
		/// </summary>
		private List<string> ActivityTypeList { get; set; }
        /// <summary>
        /// True for every contact entity type except Firm. Execute uses it to pick which sections
        /// apply, and GetCoWorkers uses it to choose between counting and building a summary.
        /// </summary>
        protected bool IsUserContact { get; set; }
	    /// <summary>
	    /// Working list that GetMutualConnections resets and FilterForMutualConnections fills. It
	    /// holds at most one relationship from each converse pair.
	    /// </summary>
	    private IList<RelationshipModel> TargetRelationshipModel { get; set; }


        /// <summary>
        /// Request payload for Execute. ContactId must parse as a DomainId, and ReturnOptionsData
        /// must not be null.
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            ///     string - Contact id
            /// </summary>
            public string ContactId { get; set; }

            /// <summary>
            ///     GetContactSummaryReturnOptionsData - Contact summary return options
            /// </summary>
            public ContactSummaryReturnOptionsData ReturnOptionsData { get; set; }
        }

        
        #region Implementation

        /// <summary>
		/// Executes GetContactSummary service method.
		/// </summary>
		/// <param name="request">Information needed to execute the service method method.</param>
		public GetContactSummaryResponse Execute(string token, GetContactSummaryImpl.Parameters request) 
		{
		    // Each call replaces the response and the request, so results from an earlier call on
		    // this instance are not returned again.
		    ContactResponse = new GetContactSummaryResponse();
		    RequestParam = request;
            Initialize(token, RequestParam.RequestId);

			// A missing options object is rejected up front, because every step below reads
			// ReturnOptionsData.
			if (RequestParam.ReturnOptionsData == null)
				InvalidArgumentException.Throw("Invalid Return Options");

			// Zero or a negative flag value means the caller asked for nothing specific, so every
			// section is returned.
			if ((RequestParam.ReturnOptionsData.IncludeFlagsValue <= 0))
				RequestParam.ReturnOptionsData.IncludeFlagsValue =  ContactSummaryReturnOptionsData.IncludeFlags.All;

            // A missing, zero or negative value becomes 4. GetCoWorkers uses it to cap how many
            // entries ConnectionsSummary holds.
            if (!RequestParam.ReturnOptionsData.MostContactConnections.HasValue || RequestParam.ReturnOptionsData.MostContactConnections <= 0)
                RequestParam.ReturnOptionsData.MostContactConnections = 4;

            // Runs only after the null check above, because SetDefaults dereferences
            // ReturnOptionsData without checking it.
            SetDefaults();

            // ContactInfo must be loaded before IsUserContact is computed and before GetNotes
            // reads it.
            ContactInfo = GetUserContactInfo(DomainId.Parse(RequestParam.ContactId));
            // Built before the tasks are queued, because UpcomingActivities and
            // PastActivitiesAndLastActivity filter on ActivityTypeList.
            GetActivityIdList();

			// For example, a contact of type "Person" gives true and a firm gives false. This
			// value decides which of the sections below are queued.
			IsUserContact = ContactInfo.ContactEntityType != ContactEntityTypeIndicator.Firm.ToString();
            ContactResponse.ContactType = ContactInfo.ContactEntityType;

			// The contact section needs no extra lookup, so it is copied directly instead of being
			// queued as a task.
			if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.Contact) != 0)
				ContactResponse.Contact = ContactInfo;

		    if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.Notes) != 0)
		        AddTask(GetNotes);

            // For a non-firm contact, mutual connections are counted from relationships in
            // GetMutualConnections. For a firm, the block below counts them from coworker results
            // instead.
            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.MutualConnections) != 0 && IsUserContact)
		        AddTask(GetMutualConnections);

		    // A firm gets GetCoWorkers when either MutualConnections or AllCoWorkers is set. The
		    // token is passed because GetCoWorkers runs FindCoworkerConnectionsImpl.Execute with
		    // it.
		    if (((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.MutualConnections) != 0) ||
                ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.AllCoWorkers) != 0))
                if (!IsUserContact)
                    AddTask(GetCoWorkers, token);

            // This condition requires a non-firm contact and the one above requires a firm, so
            // GetCoWorkers is queued at most once per request.
            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.PersonalCoWorkers) != 0 && IsUserContact)
                AddTask(GetCoWorkers, token);

            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.Memberships) != 0 && IsUserContact)
                AddTask(ListMemberships);

            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.OpenMatters) != 0 && !IsUserContact)
                AddTask(OpenMatters);

            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.OpenOpportunities) != 0 && !IsUserContact)
                AddTask(OpenOpportunities);

            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.WonOpportunities) != 0 && !IsUserContact)
                AddTask(WonOpportunities);

            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.UpcomingActivities) != 0)
                AddTask(UpcomingActivities);

            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.Engagements) != 0 && !IsUserContact)
                AddTask(GetEngagements);
            
		    // Queued whatever the flags are, because the method checks the PastActivities and
		    // LastActivity flags itself.
		    AddTask(PastActivitiesAndLastActivity);
            // The response is returned only after ExecuteTasks has run the queued tasks that fill
            // it.
            ExecuteTasks();
            
			return ContactResponse;
        }


        /// <summary>
        /// Picks one note body from three sources in order: the contact's own first note, then the
        /// associated contact's user-contact note, then any first note. If extended data exists but
        /// its lookup finds no note, Notes is left unset, because the last branch is an else-if.
        /// </summary>
        private void GetNotes()
        {
            // Returns with no note when the contact could not be loaded.
            if (ContactInfo == null)
                return;

		    // The first note is used directly only when it is a user-contact note and the contact
		    // is a Person.
		    if (ContactInfo.Notes != null && ContactInfo.Notes.Count > 0 && ContactInfo.Notes[0].IsUserContactNote &&
		        ContactInfo.ContactEntityType == ContactEntityTypeIndicator.Person.ToString())
		    {
                ContactResponse.Notes = ContactInfo.Notes[0].Body;
		    }
		    else if (ContactInfo.UserContactExtendedData != null)
		    {
                DomainId contactId = DomainId.Parse(ContactInfo.UserContactExtendedData.AssociatedId);
		        // The options turn off addresses, phones and extra fields and ask only for
		        // user-contact notes, so the second lookup returns just what this method reads.
		        var criteria = new ContactReturnOptionsModel
		        {
                    AddressChoices = AddressFlags.None,
		            PhoneChoices = PhoneFlags.None,
                    ElectronicAddressChoices = ElectronicAddressFlags.None,
		            IncludeQueryResults = true,
		            IncludeTotalCount = false,
		            IncludeAdditionalFields = AdditionalFieldTypeIndicator.None,
		            IncludeAdditionalFieldDefinitions = AdditionalFieldTypeIndicator.None,
		            IncludeNotes = NoteTypeIndicator.UserContact,
                    IncludeUserPersonFirmCompanyInfo = true
		        };
                var getResponse = GetContactInfoById(contactId, criteria);
		        if (getResponse != null && getResponse.Notes != null && getResponse.Notes.Count > 0)
		        {
		            ContactResponse.Notes = getResponse.Notes[0].Body;
		            return;
		        }
		    }
		    else if (ContactInfo.Notes != null && ContactInfo.Notes.Count > 0)
		    {
                ContactResponse.Notes = ContactInfo.Notes[0].Body;
            }
		}

        /// <summary>
        /// Counts distinct non-firm contacts that share two-way relationships between the user's
        /// firm contact and the target contact.
        /// </summary>
        private void GetMutualConnections()
        {
            // Resetting to zero means a later increment never adds to a stale count.
            ContactResponse.Connections = 0;
            // Must be empty before filtering, because FilterForMutualConnections checks it for
            // duplicates and appends to it.
            TargetRelationshipModel = new List<RelationshipModel>();

		    var coreReq = CreateSubRequestInstance();

            var findMutualFromDirector = coreReq.Directors.MutualRelationshipsDirector;
            var firmId = coreReq.User.FirmContactId;
		    var contactId = DomainId.Parse(GetFirmContactId());

            MutualRelationshipsDirector.MutualRelationshipsResponse findRelationshipsResult = findMutualFromDirector
                .FindMutualRelationships(
                firmId, contactId,
                new MutualRelationshipReturnOptionsModel(new MutualRelationshipReturnOptionsData
                {
                    IncludeContact = true,
                    IncludeTotalCount = true,
                    IncludeQueryResults = true
                }));

		    // Reduces the raw relationships so that each converse pair keeps only one entry, using
		    // the converse ids from the relationship types.
		    FilterForMutualConnections(findRelationshipsResult.Relationships, GetRelationshipTypes());
            if (findRelationshipsResult.RelatedContacts.Count > 0)
		    {
                IDictionary<DomainId, ContactRelationship> coworkerConnectionData = new Dictionary<DomainId, ContactRelationship>();
                // Groups the filtered relationships by contact id. Relationships whose contact is
                // not in the returned Contacts are dropped.
                MergeRelationshipsForContacts(TargetRelationshipModel, coworkerConnectionData, findRelationshipsResult.Contacts);
                foreach (KeyValuePair<DomainId, ContactRelationship> row in coworkerConnectionData)
                {
                    // Each merged contact adds one, not one per relationship. For example, three
                    // relationships spread over two people and one firm give Connections = 2.
                    if (row.Value.Contact.ContactEntityType != ContactEntityTypeIndicator.Firm)
		            {
		                ContactResponse.Connections += 1;
		            }
		        }
		    }
        }

        /// <summary>
        /// The queued argument is the request token, and it is forwarded to the coworker search. A
        /// non-firm contact only needs the total count, so contacts, results and relationships are
        /// requested only for a firm.
        /// </summary>
        private void GetCoWorkers(object obj)
        {
            var token = obj as string;
            var coworkerSearchParam = new FindCoworkerConnectionsImpl.Parameters
            {
                SearchCriteria = new CoworkerConnectionSearchCriteriaData { ContactId = GetFirmContactId() },
                ReturnOptions = new CoworkerConnectionReturnOptionsData
                {
                    IncludeTotalCount = true,
                    IncludeContacts = !IsUserContact,
                    IncludeQueryResults = !IsUserContact,
                    IncludeRelationships = !IsUserContact,
                },
                PagingOptions = new PageContextData()
            };

            var findCoworkers = new FindCoworkerConnectionsImpl();
            var coworkerResults = findCoworkers.Execute(token, coworkerSearchParam);

		    if (IsUserContact)
		    {
                // A non-firm contact stops here after recording the coworker count. Connections
                // and ConnectionsSummary are left to the other tasks.
                ContactResponse.CoWorkers = coworkerResults.TotalCount ?? 0;
			    return;
			}
            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.MutualConnections) != 0)
            {
                // For a firm, the coworker total stands in as the mutual connection count.
                ContactResponse.Connections = coworkerResults.TotalCount ?? 0;
            }

            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ContactSummaryReturnOptionsData.IncludeFlags.AllCoWorkers) != 0)
            {

                // Maps contact id to contact so that each connection below can take its names from
                // the contact it points to.
                var lookup = coworkerResults.Contacts.ToDictionary(v => v.Id);
                int maxCount = 0;
                // Connections are ordered by relationship count descending first, so TakeWhile
                // keeps the MostContactConnections entries with the most relationships.
                var connectionsSummary = coworkerResults.Connections.OrderByDescending(data => data.Relationships.Count).TakeWhile(data =>
                {
                    // The counter grows on each item TakeWhile checks. With MostContactConnections
                    // = 4 and ten connections, items 1 to 4 pass, and item 5 fails and ends the
                    // sequence.
                    maxCount++;
                    return maxCount <= RequestParam.ReturnOptionsData.MostContactConnections;
                })
                    .Select(data => new ContactConnectionsData
                    {
                        ConnectionCount = data.Relationships.Count,
                        FirstName = lookup[data.ContactId].FirstName,
                        LastName = lookup[data.ContactId].LastName,
                        ContactId = lookup[data.ContactId].Id
                    }
                ).ToList();
                // The kept entries are ordered by relationship count descending.
                connectionsSummary.Sort(new ContactConnectionsSummaryComparer());

                // An empty summary is never assigned, so the field keeps its default when the
                // contact has no coworker connections.
                if (connectionsSummary.Count > 0)
                    ContactResponse.ConnectionsSummary = connectionsSummary;
            }
        }
        private void UpcomingActivities()
        {
            // Called with false here, where PastActivitiesAndLastActivity passes true. The day
            // window comes from SetDefaults, so the ?? 0 fallback only applies if a value is
            // somehow absent.
            var futureAlert = GetAlertDateSearch(false, RequestParam.ReturnOptionsData.UpcomingEventsDays ?? 0,  GetFirmContactId(), ActivityTypeList);
            if (futureAlert != null)
                ContactResponse.UpcomingActivities = futureAlert.TotalCount ?? 0;
        }

        /// <summary>
        /// One alert search serves both the PastActivities count and the LastActivity detail, and
        /// it runs only if at least one of those flags is set.
        /// </summary>
        private void PastActivitiesAndLastActivity()
        {
            var pastActivityReturnsPastActivities = (RequestParam.ReturnOptionsData.IncludeFlagsValue &
                                                     ContactSummaryReturnOptionsData.IncludeFlags.PastActivities) > 0;
            var pastActivityReturnsLastActivity = (RequestParam.ReturnOptionsData.IncludeFlagsValue &
                                                   ContactSummaryReturnOptionsData.IncludeFlags.LastActivity) > 0;

            if (pastActivityReturnsLastActivity || pastActivityReturnsPastActivities)
            {
                var pastActivity = GetAlertDateSearch(true, RequestParam.ReturnOptionsData.ActivityHistoryDays ?? 0, GetFirmContactId(), ActivityTypeList);
                if (pastActivity != null)
                {
                    if (pastActivityReturnsPastActivities)
                        ContactResponse.PastActivities = pastActivity.TotalCount ?? 0;

                    // A null TotalCount makes this comparison false, so LastContact is left unset.
                    if (pastActivity.TotalCount > 0 && pastActivityReturnsLastActivity)
                    {
                        // The comparer sorts in ascending CreateDateTime order, so LastOrDefault
                        // picks the alert created most recently.
                        pastActivity.ContactAlerts.Sort(new ContactAlertModelByCreateDateTimeComparer());
                        var lastAlert = pastActivity.ContactAlerts.LastOrDefault();
                        ContactResponse.LastContact = new FindContactAlertsResponse();

						var resultReturnAppt = new AppointmentTranslator();                        				

                        // The model values are turned into strings for the transport object. The
                        // appointment is translated only when one exists, so a null
                        // ChildAppointment stays null.
                        var contactAlertData = new ContactAlertData
                        {
                            ActivityTypeGroupId = lastAlert.ActivityTypeGroupId.ToString(),
                            ContactIds = lastAlert.ContactIds == null ? null : lastAlert.ContactIds.Select(cid=> cid.ToString()).ToList(),
                            DateTime = lastAlert.DateTime.ToString(),
                            CreateDateTime = lastAlert.CreateDateTime.ToString(),
                            CreateId = lastAlert.CreateId.ToString(),
							ChildAppointment = lastAlert.ChildAppointment == null ? null : resultReturnAppt.TranslateToTransport(lastAlert.ChildAppointment)
                        };

                        // Child activities are translated one by one. When there are none,
                        // ChildActivities is not set at all.
                        if (lastAlert.ChildActivities != null && lastAlert.ChildActivities.Any())
                        {
                            var translator = new ActivityTranslator();
                            contactAlertData.ChildActivities = new List<ActivityData>();
                            foreach (var child in lastAlert.ChildActivities)
                            {
                                contactAlertData.ChildActivities.Add(translator.TranslateToTransport(child));
                            }
                        }						

                        // LastContact always wraps exactly one alert, the latest one.
                        ContactResponse.LastContact.ContactAlerts = new List<ContactAlertData> { contactAlertData };
                    }
                }
            }
        }

        /// <summary>
        ///  Contacts model has membership returns.
        /// </summary>
        private void ListMemberships()
        {
			
            // Counts the marketing-list folders linked to the contact. Query results are off and
            // the page size is 1, because only TotalCount is read.
            var folderDirector = CreateSubRequestInstance().Directors.FolderDirector;
            var folderCriteria = new FolderSearchCriteriaModel
            {
                FirmContactId = DomainId.Parse(GetFirmContactId()),
                FolderClassId = InterActionConstants.FolderClassId.MarketingList
            };			
            FolderDirector.FindFoldersResult folderResult = folderDirector.FindFolders(folderCriteria,
                new FolderReturnOptionsModel
                {
                    IncludeAdditionalFieldDefinitions = false,
                    IncludeDataChangeManagementConfiguration = false,
                    IncludeFlagDescriptions = false,
                    IncludeQueryResults = false,
                    IncludeTotalCount = true
                },
                new PagingOptionsModel { PageNumber = 1, PageSize = 1}, null);

            if (folderResult != null)
                ContactResponse.Memberships = folderResult.TotalCount ?? 0;
        }        

        private void OpenMatters()
        {
            // Counts matters that have the contact as a member and a status field equal to "Open".
            var pSearch = new ProjectSearchExpressionCreator();
            var cSearch = new CompoundSearchExpressionCreator();

            ISearchExpression expr = pSearch.Fields.IsEqualTo(ProjectFieldId.Status, "Open");          
			expr = cSearch.AND(pSearch.Member.Id.IsEqualTo(DomainId.Parse(GetFirmContactId())), expr);

            ContactResponse.OpenMatters = GetProjectCount(ProjectModuleId.Matters, expr);
        }

        private void OpenOpportunities()
        {
            var pSearch = new ProjectSearchExpressionCreator();
            var cSearch = new CompoundSearchExpressionCreator();

            // Unlike matters and engagements, opportunities match the contact through a project
            // member role rather than through project membership.
            ISearchExpression expr = pSearch.ProjectMemberRole.ContactId.IsEqualTo(DomainId.Parse(GetFirmContactId()));
            expr = cSearch.AND(pSearch.Fields.IsEqualTo(ProjectFieldId.Status, "Open"), expr);
            ContactResponse.OpenOpportunities = GetProjectCount(ProjectModuleId.Opportunities, expr);
        }

        private void WonOpportunities()
        {
            // The day window is already normalized by SetDefaults; when the caller gave none or a
            // negative value, it is DefaultProjectDays.
            ContactResponse.WonOpportunities = CalculateWonOpportunities(RequestParam.ReturnOptionsData.WonOpportunitiesHistoryDays ?? 0);
        }

        /// <summary>
        /// Uses the same open-status and member filter as OpenMatters, but applied to the
        /// Engagements module.
        /// </summary>
        private void GetEngagements()
        {
            var pSearch = new ProjectSearchExpressionCreator();
            var cSearch = new CompoundSearchExpressionCreator();
            ISearchExpression expr = pSearch.Member.Id.IsEqualTo(DomainId.Parse(GetFirmContactId()));
            expr = cSearch.AND(pSearch.Fields.IsEqualTo(ProjectFieldId.Status, "Open"), expr);            
            ContactResponse.Engagements = GetProjectCount(ProjectModuleId.Engagements, expr);
        }

        /// <summary>
        /// A missing or negative window is replaced with a default, but zero is kept. This differs
        /// from MostContactConnections, where zero is also replaced.
        /// </summary>
        protected override void SetDefaults()
        {
            if (!RequestParam.ReturnOptionsData.UpcomingEventsDays.HasValue || 
                RequestParam.ReturnOptionsData.UpcomingEventsDays < 0)
                RequestParam.ReturnOptionsData.UpcomingEventsDays = 60;

            if (!RequestParam.ReturnOptionsData.ActivityHistoryDays.HasValue || 
                RequestParam.ReturnOptionsData.ActivityHistoryDays < 0)
                RequestParam.ReturnOptionsData.ActivityHistoryDays = 60;

            if (!RequestParam.ReturnOptionsData.WonOpportunitiesHistoryDays.HasValue || 
                RequestParam.ReturnOptionsData.WonOpportunitiesHistoryDays < 0)
                RequestParam.ReturnOptionsData.WonOpportunitiesHistoryDays = DefaultProjectDays;
        }

        /// <summary>
        /// Collects the ids of the activity types that belong to the interaction activity groups
        /// and that users can create. The groups are read from application defaults.
        /// </summary>
        private void GetActivityIdList()
        {
			var coreReq = CreateSubRequestInstance();
            var appDefaultDirector = coreReq.Directors.ActivityTypeDirector;
            var activityTypes = appDefaultDirector.FindActivityTypes(new ActivityTypeSearchCriteriaModel());
            var activityTypeModelList = activityTypes;                
			// A set, so when both defaults name the same group it is added only once.
			var activityTypeGroupIds = new HashSet<string>();
			
			var appResults = coreReq.Directors.ApplicationDefaultDirector;

			var inter = appResults.GetAppDefaultById(ApplicationDefaultId.InteractionsActivityGroupId);
			// The fallback "100" is used when the default is missing or its value does not parse
			// as an integer.
			if (inter != null && int.TryParse(inter.DatabaseValue, out var newId))
			{
				activityTypeGroupIds.Add(newId.ToString());
			}
			else
				activityTypeGroupIds.Add("100");
				

			// The second group is optional and is added only when its value parses as an integer.
			var otherInter = appResults.GetAppDefaultById(ApplicationDefaultId.OtherInteractionsActivityGroupId);
			if (otherInter != null && int.TryParse(otherInter.DatabaseValue, out var newId2))
			{
				activityTypeGroupIds.Add(newId2.ToString());
			}

			// Group ids are compared as strings on both sides, to match the string entries in the
			// set.
			ActivityTypeList = activityTypeModelList.Where(data => (activityTypeGroupIds.Contains(data.GroupId.ToString()) && data.CreateIndicator == ActivityTypeUserCreatableIndicator.HasCreateRights))
								   .Select(d => d.Id.ToString()).ToList();

		}

        /// <summary>
        /// This implementations filters out mutual connections becuase the apis return relationships that are not
        /// mutual. Mutual connections have to be two directional. There has also been some post filtering needed
        /// to expunge interim relationship types based on business rules and the relationship type being rejected.
        /// </summary>
        /// <param name="rawFindResults">the unfiltered resuls returned from find relationships.</param>
        /// <param name="relationshipTypes">Relationship Types.</param>
        public void FilterForMutualConnections(IList<RelationshipModel> rawFindResults, IDictionary<DomainId, RelationshipTypeModel> relationshipTypes)
        {
            // Compares every pair of non-private relationships. The inner search stops at the
            // first other relationship to the same contact; if its type is not r1's converse, r1
            // is treated as having no converse.
            foreach (RelationshipModel r1 in rawFindResults)
			{
                if (r1.IsPrivate) continue;

				bool converseFound = false;

				// loop through the first set of relationships, find one in the second set
				foreach(RelationshipModel r2 in rawFindResults)
				{
				    if (r2.IsPrivate) continue;

				    if (r1.ContactId != r2.ContactId || r1.Id == r2.Id) continue;
				    if (GetConverseId(r1, relationshipTypes) != r2.RelationshipTypeId) break;

				    converseFound = true;
				    int r1Id = r1.RelationshipTypeId.SingleId;
				    int r2Id = r2.RelationshipTypeId.SingleId;

				    // Example: r1 has type 5, its converse is 6, and r2 has type 6. r1 is added
				    // because 5 <= 6. When the outer loop later reaches r2, it finds r1 already in
				    // the list and breaks, so only one of the pair is kept.
				    if (r1Id <= r2Id)
				    {
				        // enforce no duplication in lists.
				        if (Contains(TargetRelationshipModel, r1) || Contains(TargetRelationshipModel, r2)) break;
				        TargetRelationshipModel.Add(r1); // Add smallest!! We first relationship cached is used for identifiers, this yeilds the outer connections.
				    }
				    else
				    {
				        // enforce no duplication in lists.
				        if (Contains(TargetRelationshipModel, r1) || Contains(TargetRelationshipModel, r2)) break;
				        TargetRelationshipModel.Add(r2); // Add smallest!! We first relationship cached is used for identifiers.
				    } 
				    break;
				}
				// A relationship with no converse partner is kept on its own, unless it is already
				// in the list.
				if (!converseFound && !Contains(TargetRelationshipModel, r1))
					TargetRelationshipModel.Add(r1); 
			}
        }

        /// <summary>
        /// This implementation will merge the mutual relationships into one contact section.
        /// </summary>
        /// <param name="filteredConnections">Raw filtered Mutual Connections based on CRM rules.</param>
        /// <param name="mergedList">Out param: Merged list of connections.  One contact may have multiple relationships.</param>
        /// <param name="sourceContactData">A version of the full contact model for each of the contacts to merged with the relationship info.</param>
        private void MergeRelationshipsForContacts(IList<RelationshipModel> filteredConnections, IDictionary<DomainId, ContactRelationship> mergedList, IList<ContactModel> sourceContactData)
		{
            // Groups relationships by ContactId. A contact matches either by its own Id or by its
            // extended data's AssociatedId, and the first match wins.
            ContactRelationship coworkerRelationship;
            foreach (RelationshipModel connection in filteredConnections)
            {
			    if (mergedList.ContainsKey(connection.ContactId))
			    {
                    // add it to the list of connections to this contact.
			        coworkerRelationship = mergedList[connection.ContactId];
                    coworkerRelationship.Relationships.Add(connection);                    
			    }
			    else
			    {
                    coworkerRelationship = new ContactRelationship
                                               { Relationships = new List<RelationshipModel> { connection } };
                    foreach (ContactModel conData in sourceContactData)
                    {
                        if (conData.Id == connection.ContactId)
                        {
                            coworkerRelationship.Contact = conData;
                            break;
                        }
                        if (conData.UserContactExtended != null && conData.UserContactExtended.AssociatedId == connection.ContactId)
                        {
                            coworkerRelationship.Contact = conData;
                            break;
                        }
			        }
			        // Relationships whose contact cannot be found are not added. A later
			        // relationship with the same ContactId searches again rather than being
			        // attached.
			        if (coworkerRelationship.Contact != null)
			            mergedList.Add(connection.ContactId, coworkerRelationship);
			    }
			}
		}
	    /// <summary>
	    /// Pairs a related contact with every filtered relationship to it. GetMutualConnections
	    /// uses it for the per-contact count.
	    /// </summary>
	    private class ContactRelationship
	    {
	        public ContactModel Contact;
            public List<RelationshipModel> Relationships;
	    }

        #region Helper Methods
	    /// <summary>
	    /// Matches on relationship Id rather than on object reference, so two copies of the same
	    /// relationship count as a duplicate.
	    /// </summary>
	    private static bool Contains(IList<RelationshipModel> filteredResults, RelationshipModel relationshipData)
        {
			foreach (RelationshipModel rm in filteredResults)
			{
				if (rm.Id == relationshipData.Id)
					return true;

			}
	        return false;		
	    }				

	    /// <summary>
	    /// When the type is unknown, the relationship's own type id is returned. Two relationships
	    /// of that same unknown type then match as converses.
	    /// </summary>
	    private static DomainId GetConverseId(RelationshipModel r1,  IDictionary<DomainId, RelationshipTypeModel> relationshipTypes)
	    {
			RelationshipTypeModel type = null;
            if (relationshipTypes.ContainsKey(r1.RelationshipTypeId))
				type = relationshipTypes[r1.RelationshipTypeId];
			return type != null ? type.ConverseTypeId : r1.RelationshipTypeId;
	    }

        /// <summary>
        /// Inactive types are included so that relationships whose type is now inactive still
        /// resolve a converse. The result is keyed by type Id.
        /// </summary>
        public IDictionary<DomainId, RelationshipTypeModel> GetRelationshipTypes()
        {
			var coreReq = CreateSubRequestInstance();
            var relationshipTypes = coreReq.Directors.RelationshipTypeDirector.FindRelationshipTypes(new RelationshipTypeSearchCriteriaModel{
                IncludeInactive = true});
            return relationshipTypes.ToDictionary(type => type.Id);            
        }
        #endregion Helper Methods

        /// <summary>
        /// Orders by ConnectionCount, largest first. For x = 3 and y = 5, 5.CompareTo(3) gives 1,
        /// so x sorts after y. A null count on y is read as 0.
        /// </summary>
        private class ContactConnectionsSummaryComparer : IComparer<ContactConnectionsData>
        {
            public int Compare(ContactConnectionsData x, ContactConnectionsData y)
            {
                var yConnectionCount = y.ConnectionCount ?? 0;
                return yConnectionCount.CompareTo(x.ConnectionCount);
            }
        }

        /// <summary>
        /// Sorts in ascending CreateDateTime order, so the most recently created alert ends up
        /// last.
        /// </summary>
        private class ContactAlertModelByCreateDateTimeComparer : IComparer<ContactAlertModel>
        {   
            public int Compare(ContactAlertModel x, ContactAlertModel y)
            {
                return x.CreateDateTime.CompareTo(y.CreateDateTime);
            }
        }
        #endregion Implementation
    }
}
