/*
 * Builds a name-sorted list of project summary rows for one project module. Execute stores the
 * request, initializes the base class from the token and request id, and fills in history-day
 * defaults. It then builds a search expression from the filter and history days of the module
 * named in the request and fetches one page of projects through the base class. A single contact
 * search loads the business electronic addresses of all project managers, which are copied onto
 * the projects before each project's fields are flattened into display strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
    public class FindProjectSummaryItemsImpl :
              BaseSummaryImpl,
              IServiceMethodTokenAndRequestImpl<FindProjectSummaryItemsImpl.Parameters, FindSummaryItemsResponse>
    {

        /// <summary>
        /// Created once per instance and returned by Execute; its Projects list is replaced at the
        /// start of each call.
        /// </summary>
        private readonly FindSummaryItemsResponse Response = new FindSummaryItemsResponse();

        private Parameters RequestParam { get; set; }

        public FindSummaryItemsResponse Execute(string token, Parameters request)
        {
            this.RequestParam = request;
            this.Initialize(token, this.RequestParam.RequestId);
            // Must run after RequestParam is assigned, because SetDefaults reads and writes
            // RequestParam.SearchData.
            SetDefaults();

            this.Response.Projects = new List<ProjectSummaryItemData>();

            // Stays null when the module id matches none of the three modules below, and is then
            // passed to GetProjectsLite as null.
            ISearchExpression searchExpression = null;
            DomainId moduleId = DomainId.Parse(this.RequestParam.SearchData.ModuleId);

            // The raw module id string from the request is compared with the constant's string
            // form; each module passes its own filter and history-day count.
            if (this.RequestParam.SearchData.ModuleId == InterActionConstants.ProjectModuleId.Opportunities.ToString())
            {
                searchExpression = ValidateTypeFilters(
                    moduleId,
                    this.RequestParam.SearchData.Id,
                    this.RequestParam.SearchData.TypeId,
                    this.RequestParam.SearchData.OpportunitiesFilter,
                    this.RequestParam.SearchData.OpportunitiesHistoryDays);
            }

            if (this.RequestParam.SearchData.ModuleId == InterActionConstants.ProjectModuleId.Matters.ToString())
            {
                searchExpression = ValidateTypeFilters(
                    moduleId,
                    this.RequestParam.SearchData.Id,
                    this.RequestParam.SearchData.TypeId,
                    this.RequestParam.SearchData.MattersFilter,
                    this.RequestParam.SearchData.MattersHistoryDays);
            }

            if (this.RequestParam.SearchData.ModuleId == InterActionConstants.ProjectModuleId.Engagements.ToString())
            {
                searchExpression = ValidateTypeFilters(
                    moduleId,
                    this.RequestParam.SearchData.Id,
                    this.RequestParam.SearchData.TypeId,
                    this.RequestParam.SearchData.EngagementsFilter,
                    this.RequestParam.SearchData.EngagementsHistoryDays);
            }

            ProjectDirector.FindResult findResult = this.GetProjectsLite(moduleId, searchExpression, new PagingOptionsModel(this.RequestParam.PageContext));
            // Firm contact ids of managed projects; an id repeats when several projects share a
            // manager.
            List<DomainId> managedByList = findResult.ProjectModels.Where(proj => proj.ManagedBy != null).Select(
                proj => proj.ManagedBy.FirmContactId).ToList();
            // The contact lookup is skipped when no project on this page has a manager.
            if (managedByList.Count > 0)
            {
                // One search for all managers, asking only for business electronic addresses, no
                // postal addresses or phones, and returning every matching contact without paging.
                ContactDirector.FindContactsResult searchResult =
                    this.RequestContext.Directors.ContactDirector.FindContacts(
                        new ContactSearchCriteriaModel { FirmContactIds = managedByList },
                        new ContactReturnOptionsModel
                        {
                            ElectronicAddressChoices = ElectronicAddressFlags.Business,
                            UserFirmPreference = UserFirmPreferenceIndicator.Default,
                            AddressChoices = AddressFlags.None,
                            PhoneChoices = PhoneFlags.None
                        },
                        new PagingOptionsModel {All=true},
                        null);

                foreach (ContactModel contact in searchResult.Contacts)
                {
                    // Every project managed by this contact receives the contact's addresses, so a
                    // manager shared by several projects is looked up once.
                    foreach (ProjectModel proj in
                        findResult.ProjectModels.FindAll(x => x.ManagedBy != null && x.ManagedBy.FirmContactId == contact.Id)
                            .Where(proj => proj != null))
                    {
                        proj.ManagedBy.Contact.ElectronicAddresses = contact.ElectronicAddresses;
                    }
                }
            }

            foreach (ProjectModel project in findResult.ProjectModels)
            {
                ProjectSummaryItemData summaryItemData = new ProjectSummaryItemData();
                if (project.ManagedBy != null)
                {
                    summaryItemData.ManagedById = project.ManagedBy.FirmContactId.ToString();
                    summaryItemData.ManagedByName = project.ManagedBy.DisplayName;

                    // Takes the first business email address; when there is none, ManagedByEmail
                    // stays unset.
                    ElectronicAddressModel emailAddress = project.ManagedBy.Contact.ElectronicAddresses.FirstOrDefault(
                            x =>
                                x.LocationTypeId == InterActionConstants.LocationTypeId.Business &&
                                x.TypeId == InterActionConstants.ElectronicAddressTypeId.Email);

                    if (emailAddress != null)
                    {
                        summaryItemData.ManagedByEmail = emailAddress.AddressText;
                    }
                }

                summaryItemData.Name = this.GetFieldValue(project, InterActionConstants.ProjectFieldId.Name);

                string openDateValue = this.GetFieldValue(project, InterActionConstants.ProjectFieldId.OpenDate);
                if (!string.IsNullOrEmpty(openDateValue))
                {
                    // Parsed with the invariant culture, then written in the current culture's
                    // short date format.
                    summaryItemData.OpenDate = DateTime.Parse(openDateValue, CultureInfo.InvariantCulture).ToShortDateString();
                }

                summaryItemData.ProjectNumber = this.GetFieldValue(project, InterActionConstants.ProjectFieldId.ProjectNumber);
                string outcomeValue = this.GetFieldValue(project, InterActionConstants.ProjectFieldId.Outcome);
                string stageValue = this.GetFieldValue(project, InterActionConstants.ProjectFieldId.Stage);
                // With no outcome the stage is shown alone. Outcome "Won" with status "Closed"
                // gives "Completed (Won)". Otherwise, for example, stage "Proposal" with outcome
                // "Lost" gives "Proposal (Lost)".
                if (string.IsNullOrEmpty(outcomeValue))
                {
                    summaryItemData.Stage = stageValue;
                }
                else if (outcomeValue.Equals("Won") && (this.GetFieldValue(project, InterActionConstants.ProjectFieldId.Status) == "Closed"))
                {
                    summaryItemData.Stage = string.Format("Completed ({0})", outcomeValue);
                }
                else
                {
                    summaryItemData.Stage = string.Format("{0} ({1})", stageValue, outcomeValue);
                }

                summaryItemData.Value = this.GetFieldValue(project, InterActionConstants.ProjectFieldId.Fees);

                this.Response.Projects.Add(summaryItemData);
            }

            // Sorting runs after all rows are built and covers only the projects of the requested
            // page.
            this.Response.Projects = this.Response.Projects.OrderBy(x => x.Name).ToList();
            return this.Response;
        }

        /// <summary>
        /// Returns the display value of the field's first value. It returns an empty string when
        /// the project lacks the field or the field holds no values, so callers test for empty
        /// rather than null.
        /// </summary>
        private string GetFieldValue(ProjectModel project, DomainId fieldId)
        {
            if (project.Fields.ContainsKey(fieldId))
            {
                IProjectFieldValue field = project.Fields[fieldId].Values.FirstOrDefault();
                if (field != null)
                {
                    return field.DisplayValue;
                }
            }
            return "";
        }

        /// <summary>
        /// Replaces a missing or negative history-day count for each module with
        /// DefaultProjectDays; zero is kept as given.
        /// </summary>
        protected override void SetDefaults()
        {
            if (this.RequestParam.SearchData.OpportunitiesHistoryDays == null || this.RequestParam.SearchData.OpportunitiesHistoryDays < 0)
            {
                this.RequestParam.SearchData.OpportunitiesHistoryDays = DefaultProjectDays;
            }

            if (this.RequestParam.SearchData.MattersHistoryDays == null || this.RequestParam.SearchData.MattersHistoryDays < 0)
            {
                this.RequestParam.SearchData.MattersHistoryDays = DefaultProjectDays;
            }

            if (this.RequestParam.SearchData.EngagementsHistoryDays == null || this.RequestParam.SearchData.EngagementsHistoryDays < 0)
            {
                this.RequestParam.SearchData.EngagementsHistoryDays = DefaultProjectDays;
            }
        }
        
        /// <summary>
        /// Request shape for Execute: SearchData selects the module, record, type, filters and
        /// history days, and PageContext sets the paging of the project search.
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ProjectSummaryItemsSearchCriteriaData SearchData { get; set; }
            public ProjectSummaryItemsReturnOptionsData ReturnOptionsData { get; set; }
            public PageContextData PageContext { get; set; }
        }
    }
}
