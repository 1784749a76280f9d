using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using TypeStatusFilters = ZalsaRen.InterAction.API.Transport.Requests.ProjectSummarySearchData.TypeStatusFilters;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl
{
    /// <summary>
    /// Base class for Summary Service
    /// </summary>
    public abstract class BaseSummaryImpl: BaseServiceImpl
    {
        /// <summary>
        /// The default number of days for open contact include
        /// </summary>
        public const int DefaultContactDays = 60;

        /// <summary>
        /// The default number of days for open/closed projects include
        /// </summary>
        public const int DefaultProjectDays = 730;

        #region Private memebers
        /// <summary>
        /// Get/set instance
        /// </summary>
        private static BaseSummaryImpl Instance { set { _instance.Value = value; } get { return _instance.Value; } }

        /// <summary>
        /// Instance held per execution flow
        /// </summary>
        private static readonly System.Threading.AsyncLocal<BaseSummaryImpl> _instance = new System.Threading.AsyncLocal<BaseSummaryImpl>();

        /// <summary>
        /// List of tasks to run
        /// </summary>
        private readonly List<System.Threading.Tasks.Task> _taskList = new List<System.Threading.Tasks.Task>();

        #endregion

        #region Protected members

        /// <summary>
        /// Set the defaults
        /// </summary>
        protected abstract void SetDefaults();
        
        /// <summary>
        /// Holds the user's contact info
        /// </summary>
        protected ContactData ContactInfo { get; set; }
        
        /// <summary>
        /// Gets the number of tasks that need to run.
        /// </summary>
        protected int TaskCount => _taskList.Count;
        #endregion

        #region Setup

        /// <summary>
        /// Constructor
        /// </summary>
        protected BaseSummaryImpl()
        {
            // The instance is kept in a static property that the static helpers below use. It is
            // held per execution flow, so concurrent requests each see the instance they built.
            Instance = this;
           
        }

        /// <summary>
        /// Running all the task in the task queue
        /// </summary>
        protected void ExecuteTasks()
        {
            //Loops all tasks in the queue
            foreach (var task in _taskList)
            {
                //Skip a task that is already running
                if (task.Status != System.Threading.Tasks.TaskStatus.Running)
                {
                    // Only tasks not in the Running state are started. A task that has already
                    // finished or is only scheduled still gets Start called, which throws
                    // InvalidOperationException, so the list must hold only fresh tasks built by
                    // AddTask.
                    task.Start();
                }
            }

            // Wait until all of the tasks complete
            System.Threading.Tasks.Task.WaitAll(_taskList.ToArray());
            
            //Clear all
            _taskList.Clear();
        }

        /// <summary>
        /// Add the task to the task list
        /// </summary>
        /// <param name="task"><see cref="System.Action"/></param>
        protected void AddTask(System.Action task)
        {
            // The task is created but not started; it runs only when ExecuteTasks is called.
            _taskList.Add(new System.Threading.Tasks.Task(task));
        }

        /// <summary>
        /// Add the task to the task list
        /// </summary>
        /// <param name="task"><see cref="System.Action"/></param>
        /// <param name="state">state</param>
        protected void AddTask(System.Action<object> task, object state)
        {
            // The state object is passed to the action when the task runs, so one action can serve
            // several queued items.
            _taskList.Add(new System.Threading.Tasks.Task(task, state));
        }

        /// <summary>
        /// Get the user contact info
        /// </summary>
        /// <param name="id">contact id</param>
        /// <returns><see cref="ContactData"/></returns>
        protected ContactData GetUserContactInfo(DomainId id)
        {
            return GetUserContactInfo(id,
                new ContactReturnOptionsModel()
                {                    
                    AddressChoices = AddressFlags.BusinessPrimary,
                    PhoneChoices = PhoneFlags.All,                    
                    ElectronicAddressChoices = ElectronicAddressFlags.BusinessPrimary,
                    IncludeQueryResults = true,
                    IncludeTotalCount = false,
                    IncludeAdditionalFields = AdditionalFieldTypeIndicator.None,
                    IncludeAdditionalFieldDefinitions = AdditionalFieldTypeIndicator.None,
                    IncludeNotes = NoteTypeIndicator.AllVisibility,
                    IncludeUserPersonFirmCompanyInfo =  true,
                    UserFirmPreference = UserFirmPreferenceIndicator.None
                });
        }
        
        /// <summary>
        /// Get firm contact Id
        /// </summary>
        /// <returns>firm contact id</returns>
        protected string GetFirmContactId()
        {
            // ContactInfo must be set before any firm-id lookup; the derived class is expected to
            // load it first.
            if (ContactInfo == null)
            {
                InvalidArgumentException.Throw("Missing Contact Information");
            }
            // Queued tasks may call this at the same time, so reads of ContactInfo are taken under
            // its lock. Code that changes ContactInfo must lock the same object for this to hold.
            lock (ContactInfo)
            {
                // A person whose id is of the FirmContact class is already the firm contact and
                // its own id is used. Any other record uses the associated id from the extended
                // data. If that extended data is null, the record's own id is used.
                return (ContactInfo.ContactEntityType != ContactEntityTypeIndicator.Person.ToString() ||
                        DomainId.Parse(ContactInfo.Id).ClassType != DomainId.DomainIdClassType.FirmContact) &&
                       ContactInfo.UserContactExtendedData != null
                    ? ContactInfo.UserContactExtendedData.AssociatedId
                    : ContactInfo.Id;
            }            
        }
        #endregion

        /// <summary>
        /// Count the number opportunities including days or all
        /// </summary>
        /// <param name="days">number of days to include</param>
        /// <returns></returns>
        protected double CalculateWonOpportunities(int days)
        {
            CoreRequest cr = CreateSubRequestInstance();

            // Build a search expression
            var expressionHelper = new ProjectSearchExpressionCreator();
            var creator = new CompoundSearchExpressionCreator();
            // The firm contact id is resolved again for each count rather than cached; each call
            // takes the lock on ContactInfo.
            ISearchExpression expression = expressionHelper.ProjectMemberRole.ContactId.IsEqualTo(DomainId.Parse(GetFirmContactId()));
            expression = creator.AND(expressionHelper.Fields.IsEqualTo(InterActionConstants.ProjectFieldId.Status, "Closed"),expression);
            if (days > 0)
            {
                expression = creator.AND(expressionHelper.Fields.GreaterThanOrEqualTo(InterActionConstants.ProjectFieldId.CloseDate, CalculatedPastDateToString(days)), expression);
            }
            // Both counts share one sub-request so they are made against the same request context.
            var totalResult = GetProjectCount(cr, InterActionConstants.ProjectModuleId.Opportunities, expression);

            // Build a search expression
            creator = new CompoundSearchExpressionCreator();
            expression = expressionHelper.ProjectMemberRole.ContactId.IsEqualTo(DomainId.Parse(GetFirmContactId()));
            // The second count filters on Outcome "6" alone, without the Closed status term, so it
            // counts every opportunity with that outcome in the period, closed or not.
            expression = creator.AND(expressionHelper.Fields.IsEqualTo(InterActionConstants.ProjectFieldId.Outcome, "6"), expression);
            if (days > 0)
            {
                expression = creator.AND(expressionHelper.Fields.GreaterThanOrEqualTo(InterActionConstants.ProjectFieldId.CloseDate, CalculatedPastDateToString(days)), expression);
            }
            var savedResult = GetProjectCount(cr, InterActionConstants.ProjectModuleId.Opportunities, expression);

            // The win rate is a percentage rounded to a whole number; 3 won out of 8 closed gives
            // 37.5, which Convert.ToInt32 rounds to banker's-even 38. With no closed opportunities
            // it returns 0 rather than dividing by zero.
            return (totalResult > 0) ? Convert.ToInt32((savedResult/(double)totalResult)*100) : 0;
        }
        
        /// <summary>
        /// Calculated Past Date to date time string
        /// </summary>
        /// <param name="days">number of days past today</param>
        /// <returns>number of the days in DateTimeString - yyyy-MM-dd or 1900-01-01 for all</returns>
        public static string CalculatedPastDateToString(int days)
        {
            // Zero or a negative count means no limit, so a fixed far-past date is returned and a
            // greater-than-or-equal filter matches every record.
            if (days <= 0)
            {
                return GlobalDateTime.CreateUnspecifiedDateTime(new DateTime(1900,1,1)).ToString();
            }
            else
            {
                // The local UTC offset is added to UtcNow to get local time.
                var offset = new TimeSpan(0, 0, (int)DateTimeOffset.Now.Offset.TotalMinutes, 0);
                var date = DateTime.UtcNow.Add(offset);
                TimeSpan pastTimeSpan = new TimeSpan(days, 0, 0, 0);
                var datePast = date.Subtract(pastTimeSpan);
                // The time is truncated to midnight so the lower bound covers whole days; for days
                // = 30 run at any hour on the 31st, the bound is the 1st at 00:00.
                var dateValue = new DateTime(datePast.Year, datePast.Month, datePast.Day, 0, 0, 0);
                return GlobalDateTime.CreateUnspecifiedDateTime(dateValue).ToString();
            }
        }

        /// <summary>
        /// Get contact info by id
        /// </summary>
        /// <param name="id">contact Id</param>
        /// <param name="returnOptions">return options</param>
        /// <returns><see cref="ContactData"/></returns>
        protected static ContactData GetContactInfoById(DomainId id, ContactReturnOptionsModel returnOptions)
        {
            // Each static lookup makes its own sub-request from the shared instance.
            ContactModel contact = Instance.CreateSubRequestInstance()
                .Directors
                .ContactDirector
                .FindContactById(id, returnOptions);
            var dataTranslator = new ContactDataTranslator();

            return dataTranslator.TranslateToTransport(contact);
        }
        
        /// <summary>
        /// Get the user contact info
        /// </summary>
        /// <param name="id">contact id</param>
        /// <param name="returnOptions">return options</param>
        /// <returns><see cref="ContactData"/></returns>
        protected static ContactData GetUserContactInfo(DomainId id, ContactReturnOptionsModel returnOptions)
        {
            // The search is limited to the user-created scope with a page of one, so only the
            // first match is translated. If none is found, FirstOrDefault passes null to the
            // translator.
            var searchCriteria = new ContactSearchCriteriaModel
            {
                Id = id,
                UserFirmScope = UserFirmScopeIndicator.UserCreatedOnly
            };
            
            var result = Instance.CreateSubRequestInstance()
                .Directors
                .ContactDirector
                .FindContacts(searchCriteria,
                    returnOptions,
                    new PagingOptionsModel(new PageContextData()
                    {
                        PageNumber = 1,
                        PageSize = 1
                    }));
            var dataTranslator = new ContactDataTranslator();

            return dataTranslator.TranslateToTransport(result.Contacts.FirstOrDefault());
        }

        /// <summary>
        /// Get the project count 
        /// </summary>
        /// <param name="moduleId">project module Id</param>
        /// <param name="expression">expression</param>
        /// <returns>number of projects that match the criteria</returns>
        protected static int GetProjectCount(DomainId moduleId, ISearchExpression expression)
        {
            var resultModel = Instance.CreateSubRequestInstance()
                .Directors
                .ProjectDirector
                .FindProjectSummary(new ProjectAdvancedSearchModel(expression),
                    new ProjectAdvancedSearchOptionsModel
                    {
                        ModuleId = moduleId
                    }, null, ProjectController.FindProjectSummaryOptions.IncludeCountOnly);

            // A missing count is treated as zero.
            return resultModel.TotalCount ?? 0;
        }

        /// <summary>
        /// Gets the project count using the CoreRequest instance provided
        /// </summary>
        /// <param name="requestor">Core Request instance</param>
        /// <param name="moduleId">Module Id</param>
        /// <param name="expression">Experssion to find number of projects</param>
        /// <returns>Project count</returns>
        /// <remarks>This method gets total count for project for the ISPCOs</remarks>
        protected static int GetProjectCount(CoreRequest requestor, DomainId moduleId, ISearchExpression expression)
        {
            var resultModel = requestor.Directors.ProjectDirector.FindProjectSummary(new ProjectAdvancedSearchModel(expression),
                new ProjectAdvancedSearchOptionsModel
                {
                    ModuleId = moduleId
                }, null, ProjectController.FindProjectSummaryOptions.IncludeCountOnly);

            // A missing count is treated as zero.
            return resultModel.TotalCount ?? 0;
        }

        /// <summary>
        /// Get project lite
        /// </summary>
        /// <param name="moduleId">module Id</param>
        /// <param name="expression">search expression</param>
        /// <param name="page">paging option</param>
        /// <returns><see cref="ProjectDirector.FindResult"/></returns>
        protected ProjectDirector.FindResult GetProjectsLite(DomainId moduleId, ISearchExpression expression, PagingOptionsModel page)
        {
            var resultModel = Instance.CreateSubRequestInstance()
                .Directors
                .ProjectDirector
                .FindProjectSummary(new ProjectAdvancedSearchModel(expression),
                    new ProjectAdvancedSearchOptionsModel
                    {
                        ModuleId = moduleId
                    }, page, ProjectController.FindProjectSummaryOptions.IncludeCountListModels);
            
            return resultModel;
        }

        /// <summary>
        /// Retrieve the list of project types
        /// </summary>
        /// <param name="moduleId">module Id</param>
        /// <param name="expression">search expression</param>
        /// <returns>list of <see cref="ProjectTypeSummary"/></returns>
        protected static List<ProjectTypeSummary> RetriveProjectTypes(DomainId moduleId, ISearchExpression expression)
        {
            var projectTypeList = new Dictionary<DomainId, ProjectTypeSummary>();

            // All matching projects are fetched in one unpaged call to group them by type, so the
            // cost grows with the result size.
            var resultModel = Instance.CreateSubRequestInstance()
                .Directors
                .ProjectDirector
                .FindProjectSummary(new ProjectAdvancedSearchModel(expression),
                    new ProjectAdvancedSearchOptionsModel
                    {
                        ModuleId = moduleId
                    }, new PagingOptionsModel {All = true}, ProjectController.FindProjectSummaryOptions.IncludeListModels);

            foreach (ProjectModel model in resultModel.ProjectModels)
            {
                // Projects are grouped by primary type id, and each new type starts with a count
                // of 1.
                if (!projectTypeList.ContainsKey(model.PrimaryType.Id))
                {
                    projectTypeList.Add(model.PrimaryType.Id,
                        new ProjectTypeSummary
                        {
                            Count = 1,
                            Name = model.PrimaryType.Name,
                            ProjectTypeId = model.PrimaryType.Id.ToString()
                        });
                }
                else
                {
                    ProjectTypeSummary project = projectTypeList[model.PrimaryType.Id];
                    project.Count = project.Count + 1;
                }
            }

            // The output is sorted by type name so the order stays the same between calls whatever
            // the dictionary order.
            return projectTypeList.Values.ToList().OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Get alert date search
        /// </summary>
        /// <param name="isPastSearch">true is past else future</param>
        /// <param name="numberOfDays">number of days</param>
        /// <param name="contactId">contact Id</param>
        /// <param name="activityTypeList">activity list</param>
        /// <returns></returns>
        protected static ContactAlertController.FindResult GetAlertDateSearch(bool isPastSearch, int numberOfDays, string contactId, List<string> activityTypeList)
        {
                        
            var searchCriteria = new ContactAlertSearchCriteriaData
            {
                ActivityTypeIds = activityTypeList,
                ContactId = contactId,
                ContactAlertDateRange = new SimpleDateRangeData()
            };

            // The local UTC offset is added to UtcNow to get local time for the date bounds.
            var offset = new TimeSpan(0, 0, (int)DateTimeOffset.Now.Offset.TotalMinutes, 0);

            if (!isPastSearch)
            {
                // A future search runs from now to the end of the day numberOfDays ahead, using
                // 23:59:59 to include that whole last day.
                var date = DateTime.UtcNow.Add(offset);
                searchCriteria.ContactAlertDateRange.FromDate = GlobalDateTime.CreateUnspecifiedDateTime(date).ToString();
                var futureTimeSpan = new TimeSpan(numberOfDays, 0, 0, 0);
                var dateFuture = date.Add(futureTimeSpan);
                var dateFutureValue = new DateTime(dateFuture.Year, dateFuture.Month, dateFuture.Day, 23, 59, 59);
                searchCriteria.ContactAlertDateRange.ToDate = GlobalDateTime.CreateUnspecifiedDateTime(dateFutureValue).ToString();
            }
            else if (numberOfDays > 0)
            {
                // A past search with a positive day count runs from 00:01 on the starting day up
                // to now. Alerts between midnight and 00:01 on that first day fall outside the
                // range.
                var date = DateTime.UtcNow.Add(offset);
                searchCriteria.ContactAlertDateRange.ToDate = GlobalDateTime.CreateUnspecifiedDateTime(date).ToString();
                TimeSpan pastTimeSpan = new TimeSpan(numberOfDays, 0, 0, 0);
                var datePast = date.Subtract(pastTimeSpan);
                var datePastValue = new DateTime(datePast.Year, datePast.Month, datePast.Day, 0, 1, 0);
                searchCriteria.ContactAlertDateRange.FromDate = GlobalDateTime.CreateUnspecifiedDateTime(datePastValue).ToString();
            }
            else
            {
                // A past search with zero or fewer days has only a far-past lower bound and no
                // upper bound, so it covers all alerts.
                searchCriteria.ContactAlertDateRange.FromDate = GlobalDateTime.CreateUnspecifiedDateTime(new DateTime(1900, 1, 1)).ToString();
            }

            // Query results are returned only for past searches; future searches ask for the total
            // count only.
            var result = Instance.CreateSubRequestInstance()
                .Controllers
                .GetContactAlertController()
                .FindContactAlerts(searchCriteria,
                    new ContactAlertReturnOptionsData
                    {
                        IncludeContacts = false,
                        IncludeNotes = false,
                        IncludeQueryResults = isPastSearch,
                        IncludeTotalCount = true
                    }, new PageContextData());
            return result;
        }

        /// <summary>
        /// Validate type filters
        /// </summary>
        /// <param name="moduleId">module ID</param>
        /// <param name="contactId">contact Id</param>
        /// <param name="typeId">type Id</param>
        /// <param name="filter">filter</param>
        /// <param name="days">days</param>
        /// <returns>search expression</returns>
        protected static ISearchExpression ValidateTypeFilters(DomainId moduleId, string contactId, string typeId, TypeStatusFilters? filter, int? days)
        {
            // An unknown module leaves the member term null, and the later AND calls combine with
            // that null expression.
            ISearchExpression expression = null;

            var expressionHelper = new ProjectSearchExpressionCreator();
            var creator = new CompoundSearchExpressionCreator();

            if (moduleId == InterActionConstants.ProjectModuleId.Opportunities)
            {
                expression = expressionHelper.Member.Id.IsEqualTo(DomainId.Parse(contactId));
            }
            else if (moduleId == InterActionConstants.ProjectModuleId.Matters)
            {
                expression = expressionHelper.Member.Id.IsEqualTo(DomainId.Parse(contactId));
            }
            else if (moduleId == InterActionConstants.ProjectModuleId.Engagements)
            {
                expression = expressionHelper.Member.Id.IsEqualTo(DomainId.Parse(contactId));
            }

            if (!string.IsNullOrEmpty(typeId))
            {
                expression = creator.AND(expressionHelper.PrimaryProjectTypeId.IsEqualTo(DomainId.Parse(typeId)), expression);
            }

            // With no filter given, only open projects are returned.
            if (filter == null)
            {
                filter = TypeStatusFilters.OnlyOpen;
            }

            switch (filter)
            {
                case TypeStatusFilters.OnlyOpen:
                    expression = creator.AND(expressionHelper.Fields.IsEqualTo(InterActionConstants.ProjectFieldId.Status, "Open"),
                        expression);
                    break;
                case TypeStatusFilters.All:
                case TypeStatusFilters.AllWon:
                case TypeStatusFilters.AllLost:
                    expression = creator.AND(
                        expressionHelper.Fields.IsEqualTo(InterActionConstants.ProjectFieldId.Status, "Closed"), expression);
                    //Exclude Closed Projects if days not -1
                    if (days != null && days > 0 && days != null)
                    {
                        expression = creator.AND(expressionHelper.Fields.GreaterThanOrEqualTo(InterActionConstants.ProjectFieldId.CloseDate, CalculatedPastDateToString((int)days)), expression);
                    }
                    //If Opportunity add won/lost filters
                    if (moduleId == InterActionConstants.ProjectModuleId.Opportunities && filter == TypeStatusFilters.AllWon)
                    {
                        // Outcome "6" marks won and "7" marks lost; these are applied only to
                        // opportunities. For other modules AllWon and AllLost behave like All.
                        expression = creator.AND(expressionHelper.Fields.IsEqualTo(InterActionConstants.ProjectFieldId.Outcome, "6"), expression);
                    }
                    else if (moduleId == InterActionConstants.ProjectModuleId.Opportunities && filter == TypeStatusFilters.AllLost)
                    {
                        expression = creator.AND(expressionHelper.Fields.IsEqualTo(InterActionConstants.ProjectFieldId.Outcome, "7"), expression);
                    }
                    break;
                default:
                    // Any filter value not handled above is rejected.
                    InvalidArgumentException.Throw("Invalid Summary Filter Option");
                    break;
            }

            return expression;
        }
    }
}
