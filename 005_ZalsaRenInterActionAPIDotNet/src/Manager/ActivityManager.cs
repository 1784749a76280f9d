/*
 * Translates activity operations on domain objects into REST calls through CRMProxy and turns the
 * responses back into domain objects. Every public method runs its body as a lambda inside
 * PerformanceMeasure.ExecuteAndAggregate. Results are captured in locals declared outside the
 * lambda and returned after it. A typical body validates arguments, builds transport data through
 * builders or criteria objects, and sends it with a proxy created on Connection.RESTAPIUrl,
 * passing CurrentConnection. It then turns any non-Success ErrorCode into a logged
 * DotNetAPIException, checks system warnings, and builds domain objects that pass through
 * PrepareDomainObject(s). Paged queries write counts back into the caller's PageContext. Activity
 * type and type group lookups go through a cache for simple queries and otherwise call the
 * internal server methods directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Manager class for all activity related functionality.
    /// </summary>
    public class ActivityManager : BaseManager
    {
        #region package private constructors

        /// <summary>
        /// Constructs an ActivityManager instance
        /// </summary>
        internal ActivityManager()
                : base(null)
        {
        }

        /// <summary>
        /// Constructs an ActivityManager instance.
        /// </summary>
        /// <param name="connection">provides the web service connectivity information</param> 
        internal ActivityManager(Connection connection)
            : base(connection)
        {
        }

        #endregion package private constructors

        #region public methods

        /// <summary>
        /// Add an activity.
        /// </summary>
        /// <param name="activity">the activity data to add</param>
        /// <param name="contacts">the associated contact(s) to add for the activity</param>
        /// <returns>the newly created activity's id</returns>
        public DomainId AddActivity(Activity activity, IList<Contact> contacts)
        {
            // Declared outside the lambda because ExecuteAndAggregate gives no return value. The
            // lambda assigns it, so the method returns null unless the server supplies an
            // ActivityId.
            DomainId returnId = null;
            // The label string names this overload for aggregation. returnId is read after this
            // call, so the code relies on the lambda having finished by the time
            // ExecuteAndAggregate returns.
            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.AddActivity(Activity, IList<Contact>)",
                                                   () =>
                                                       {
                            // Set the originator to the current user if one is not provided
                            if (activity.Originator == null)
                            {
                                // This changes the caller's Activity object itself, and it happens
                                // before validation. The originator stays set even if validation
                                // or the server call later fails.
                                activity.Originator = CurrentConnection.CurrentActiveUser;
                            }

                            // The originator default has already run, so validation sees the
                            // filled-in originator. The second call spreads the contacts into
                            // separate arguments so that each element is checked, not just the
                            // list.
                            ManagerArgumentValidator.ValidateArguments(activity, contacts);
                            ManagerArgumentValidator.ValidateArguments(contacts.ToArray());

                            try
                            {
                                // A fresh proxy is built for each call from the Connection-level
                                // URL. The per-user CurrentConnection travels with each request
                                // instead.
                                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                                ActivityData activityData = new ActivityData();

                                // The connection's builder factory supplies the ActivityBuilder
                                // that converts the domain activity into the ActivityData sent to
                                // the server.
                                activityData = CurrentConnection.BuilderFactory.GetActivityBuilder().BuildTransportObject(activity);

                                // Contacts travel only as their Id strings, in list order. Nothing
                                // else on a Contact object reaches the server in this call.
                                AddActivityResponse response = proxy.AddActivity(CurrentConnection, activityData,
                                                                          contacts.Select(ids => ids.Id.ToString()).
                                                                              ToList());
                                // On any ErrorCode other than Success, the failure is logged with
                                // the type and method name, then raised as a DotNetAPIException
                                // that carries the server's code and text. The lines after it do
                                // not run.
                                if (response.ErrorCode != ErrorCode.Success)
                                {
                                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                                }

                                // A Success response without an ActivityId leaves returnId null.
                                // Callers can therefore get null back without an exception.
                                if (response != null && response.ActivityId != null)
                                {
                                    // The id string from the server is parsed into a DomainId. Any
                                    // exception from Parse is not one of the three types caught
                                    // below, so it propagates.
                                    returnId = DomainId.Parse(response.ActivityId);
                                }
                            }
                            catch (FaultException ex)
                            {
                                // These three handlers pass the transport exception to
                                // HandleException and do not rethrow. Whether the caller sees an
                                // exception depends on HandleException; if it returns, the method
                                // returns returnId unchanged.
                                HandleException(ex);
                            }
                            catch (SocketException ex)
                            {
                                HandleException(ex);
                            }
                            catch (CommunicationException ex)
                            {
                                HandleException(ex);
                            }
                        });
            // Holds the parsed id, or null when the server sent none or a handled transport
            // exception ended the lambda early.
            return returnId;
        }

        /// <summary>
        /// Add activities.
        /// </summary>
        /// <param name="activities">the activities to add</param>
        /// <param name="contacts">a shared list of contacts for all activities (callers would have to create a new arraylist
        /// for each return value of person's list from their searches)</param>
        /// <returns>a list of the created activity ids</returns>
        public List<DomainId> AddActivities(List<Activity> activities, IList<Contact> contacts)
        {
            // The capacity is preset to the input count. The ids come back in the same order as
            // the activities, one per activity.
            List<DomainId> activityIds = new List<DomainId>(activities.Count);

            // The outer measurement encloses the per-activity measurements that each AddActivity
            // call records under its own label.
            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.AddActivities(List<Activity>, IList<Contact>)",
                                                   () =>
                                                       {
                                                           // Each activity is added through its own server call
                                                           // with the same contacts list, and nothing is rolled
                                                           // back. If the third of five fails with a
                                                           // DotNetAPIException, the first two stay on the
                                                           // server, the exception propagates, and the caller
                                                           // never receives their ids.
                                                           foreach (Activity activity in activities)
                                                           {
                                                               // This will do all validations on the objects
                                                               // for us other then the List itself.
                                                               activityIds.Add(AddActivity(activity, contacts));
                                                           }
                                                       });

            // Because AddActivity can return null, entries in this list can be null.
            return activityIds;
        }

        /// <summary>
        /// Update an existing activity.
        /// </summary>
        /// <param name="activity">the activity data to update</param>
        public void UpdateActivity(Activity activity)
        {
            // The label identifies this overload; the lambda does the validation, the optional
            // request and the error handling.
            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.UpdateActivity(Activity)",
                                                   () =>
                                                       {
                            // Only the activity itself is validated here. Whether a request is
                            // sent is decided below by IsUpdateNeeded.
                            ManagerArgumentValidator.ValidateArguments(activity);

                            try
                            {
                                // The proxy is created before the IsUpdateNeeded check, so it is
                                // built even when no request follows.
                                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);

                                // When the activity reports that no update is needed, no request
                                // is sent and the method returns without any error or warning
                                // check.
                                if (activity.IsUpdateNeeded())
                                {
                                    // The whole activity is converted to transport form through
                                    // the factory's ActivityBuilder, the same path AddActivity
                                    // uses.
                                    ActivityData activityData = CurrentConnection.BuilderFactory.
                                                                GetActivityBuilder().
                                                                BuildTransportObject(activity);

                                    // The UpdateActivityResponse carries the ErrorCode and
                                    // ErrorText used below.
                                    UpdateActivityResponse response = proxy.UpdateActivity(CurrentConnection,
                                                                                              activityData);

                                    // A failed update is logged and thrown as a DotNetAPIException
                                    // before warnings are looked at.
                                    if (response.ErrorCode != ErrorCode.Success)
                                    {
                                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                                    }
                                    // Warnings are checked only after a successful update.
                                    CheckForSystemWarnings(response);
                                }
                            }
                            catch (FaultException ex)
                            {
                                // As in AddActivity, these handlers do not rethrow, so the outcome
                                // for the caller depends on HandleException.
                                HandleException(ex);
                            }
                            catch (SocketException ex)
                            {
                                HandleException(ex);
                            }
                            catch (CommunicationException ex)
                            {
                                HandleException(ex);
                            }
                        });
        }

        /// <summary>
        /// Update a list of existing activities.
        /// </summary>
        /// <param name="activities">the activities to update</param>
        public void UpdateActivities(IList<Activity> activities)
        {
            // This outer measurement wraps one nested UpdateActivity measurement per element.
            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.UpdateActivities(IList<Activity>)",
                                                   () =>
                                                       {
                                                           // Updates run one at a time in list order. The first
                                                           // DotNetAPIException stops the loop; earlier
                                                           // activities remain updated and later ones are not
                                                           // attempted.
                                                           foreach (Activity activity in activities)
                                                           {
                                                               // UpdateActivity itself skips any activity whose
                                                               // IsUpdateNeeded returns false, so unchanged items
                                                               // cause no server call.
                                                               UpdateActivity(activity);
                                                           }
                                                       });
        }

        /// <summary>
        /// Delete an existing activity.
        /// </summary>
        /// <param name="activityId">the id of the activity to delete</param>
        public void DeleteActivity(DomainId activityId)
        {
            // The lambda validates the id, sends the delete and turns a non-Success code into an
            // exception.
            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.DeleteActivity(DomainId)",
                                                   () =>
                                                       {
                            // Only the id is validated; no Activity object is loaded before the
                            // delete is sent.
                            ManagerArgumentValidator.ValidateArguments(activityId);

                            try
                            {
                                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                                // The id is sent as its string form.
                                DeleteActivityResponse response = proxy.DeleteActivity(CurrentConnection, activityId.ToString());

                                if (response.ErrorCode != ErrorCode.Success)
                                {
                                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                                }
                                // Warnings are checked only once the delete has succeeded.
                                CheckForSystemWarnings(response);
                            }
                            catch (FaultException ex)
                            {
                                // No rethrow here either, so if HandleException returns, the
                                // delete appears to finish normally.
                                HandleException(ex);
                            }
                            catch (SocketException ex)
                            {
                                HandleException(ex);
                            }
                            catch (CommunicationException ex)
                            {
                                HandleException(ex);
                            }
                        });
        }

        /// <summary>
        /// Get an existing activity.
        /// </summary>
        /// <param name="id">the activity id</param>
        /// <returns>an activity</returns>
        public Activity GetActivity(DomainId id)
        {
            // Stays null until the lambda assigns the first activity from the response.
            Activity activity = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.GetActivity(DomainId)",
                                                   () =>
                                                       {
                                                            // The id is validated before any proxy or request is
                                                            // created.
                                                            ManagerArgumentValidator.ValidateArguments(id);
                                                            
                            try
                            {
                                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                                // Fetching a single activity returns a FindActivitiesResponse,
                                // which lets it share PopulateActivityObjects with the search
                                // methods.
                                FindActivitiesResponse response = proxy.GetActivity(CurrentConnection, id.ToString());

                                // Any non-Success code is logged and thrown, so the list built
                                // below comes only from a successful response.
                                if (response.ErrorCode != ErrorCode.Success)
                                {
                                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                                }

                                // Projects and originators in the response are linked in, and
                                // warnings are checked, inside PopulateActivityObjects.
                                IList<Activity> activityList = PopulateActivityObjects(response);
                                // Only the first element is returned. If the response holds no
                                // activities, the List indexer throws ArgumentOutOfRangeException
                                // here.
                                activity = activityList[0];
                            }
                            catch (FaultException ex)
                            {
                                // Unlike the add, update and delete methods, these handlers
                                // rethrow with throw;, so the original exception and its stack
                                // reach the caller after HandleException has run.
                                HandleException(ex);
                                throw;
                            }
                            catch (SocketException ex)
                            {
                                HandleException(ex);
                                throw;
                            }
                            catch (CommunicationException ex)
                            {
                                HandleException(ex);
                                throw;
                            }
                        });
            return activity;
        }

        /// <summary>
        /// Get a list of activities for a given set of criteria.
        /// </summary>
        /// <param name="criteria">a class that defines the features used to choose the set of activities</param>
        /// <param name="returnOptions">a class to specify selectable return options of the item(s) chosen.</param>
        /// <param name="pageContext">The page context of the request/response.</param>
        /// <returns>activities</returns>
        public IList<Activity> FindActivities(ActivitySearchCriteria criteria, ActivityReturnOptions returnOptions, PageContext pageContext)
        {
            // Assigned inside the lambda from PopulateActivityObjects.
            IList<Activity> activities = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.FindActivities(ActivitySearchCriteria, ActivityReturnOptions, PageContext)",
                                       () =>
                                           {
                    // The criteria, the return options and the page context must all pass
                    // validation; none of them is defaulted here.
                    ManagerArgumentValidator.ValidateArguments(criteria, returnOptions, pageContext);

                    try
                    {
                        // The criteria and return options build their own transport objects, so
                        // the fields sent depend on how the caller set them up.
                        ActivitySearchCriteriaData queryFields = criteria.BuildTransportQueryFields();
                        ActivityReturnOptionsData returnFields = returnOptions.BuildTransportReturnFields();

                        CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                        // The page context is converted to its transport form for the request. The
                        // same object is then updated from the response below.
                        FindActivitiesResponse response = proxy.FindActivities(CurrentConnection, queryFields, returnFields, pageContext.BuildTransportPageContext());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        // The caller's PageContext is updated before the activities are built. For
                        // example, 25 activities with TotalCount null and HasNextPage true give
                        // ApparentPageSize 25, TotalResultCount 0 and HasNextPage true.
                        pageContext.ApparentPageSize = response.Activities.Count;
                        pageContext.TotalResultCount = response.TotalCount ?? 0;
                        pageContext.HasNextPage = response.HasNextPage;

                        // The conversion, including the warning check, happens in
                        // PopulateActivityObjects.
                        activities = PopulateActivityObjects(response);
                    }
                    catch (FaultException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                    catch (SocketException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                    catch (CommunicationException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                });

            return activities;
        }

        /// <summary>
        /// Get a list of activities for a given set of advanced search criteria.
        /// </summary>
        /// <param name="criteria">Search Expression that defines the search criteria to select a set of activities</param>
        /// <param name="searchOptions">The search options that determines what fields to search.</param>
        /// <param name="returnOptions">Determines what activity information will be returned.</param>
        /// <param name="pageContext">The page context of the request/response.</param>
        /// <returns>activities that match the given search criteria.</returns>
        public IList<Activity> FindActivities(ISearchExpression criteria, ActivitySearchOptions searchOptions,
                                              ActivityReturnOptions returnOptions, PageContext pageContext)
        {
            // Assigned inside the lambda; it stays null only if the lambda exits early.
            IList<Activity> activities = null;

            // The label string does not mention PageContext, so timings for this overload are
            // aggregated under this shorter name.
            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.FindActivities(ISearchExpression, ActivitySearchOptions, ActivityReturnOptions)",
                                       () =>
                                           {
                       
                    // criteria and searchOptions are left out of validation because both may be
                    // null and are handled below.
                    ManagerArgumentValidator.ValidateArguments(returnOptions, pageContext);

                    try
                    {
                        // In some cases, the client wants to get the next level of a org tree that they are
                        // walking and only want to supply the parent as their search criteria.  To make this
                        // easy, we automatically turn their simple search into a compound search for them.
                        if (criteria is SearchExpression)
                        {
                            // A bare SearchExpression is wrapped in a CompoundSearchExpression
                            // before its text is taken. Other ISearchExpression types, and null,
                            // pass through unchanged.
                            criteria = new CompoundSearchExpression(criteria);
                        }

                        // If no search options were provided, create a default set of options
                        if (searchOptions == null)
                        {
                            // A default ActivitySearchOptions is created when none is passed, so
                            // its transport fields are always set below.
                            searchOptions = new ActivitySearchOptions();
                        }

                        // This advanced-search data object replaces the ActivitySearchCriteriaData
                        // used by the simple overload. It selects a different proxy.FindActivities
                        // overload.
                        ActivityAdvancedSearchCriteriaData queryFields = new ActivityAdvancedSearchCriteriaData();

                        // With null criteria the expression field is left unset, and the request
                        // carries only search options, return options and paging.
                        if (criteria != null)
                        {
                            // The expression is sent as the text produced by its ToString.
                            queryFields.CompoundSearchExpression = criteria.ToString();
                        }
                        // Search options and return options are both turned into transport data
                        // before the request is built.
                        queryFields.ActivitySearchOptionsData = searchOptions.BuildTransportReturnFields();

                        ActivityReturnOptionsData returnFields = returnOptions.BuildTransportReturnFields();
                        PageContextData pageContextData = pageContext.BuildTransportPageContext();

                        CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                        // The same proxy method name is used as the simple search. The
                        // ActivityAdvancedSearchCriteriaData argument picks the advanced overload.
                        FindActivitiesResponse response = proxy.FindActivities(CurrentConnection, queryFields, returnFields, pageContextData);

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }
                        
                        // The paging fields are updated exactly as in the simple overload: page
                        // size from this response's activity count, and a missing TotalCount
                        // becomes 0.
                        pageContext.ApparentPageSize = response.Activities.Count;
                        pageContext.TotalResultCount = response.TotalCount ?? 0;
                        pageContext.HasNextPage = response.HasNextPage;

                        // PopulateActivityObjects calls CheckForSystemWarnings again on the same
                        // response, so warnings for this search are checked twice.
                        CheckForSystemWarnings(response);
                        // Converts the transport activities and links any projects and originators
                        // included in the response.
                        activities = PopulateActivityObjects(response);
                    }
                    catch (FaultException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                    catch (SocketException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                    catch (CommunicationException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                });

            return activities;
        }

        /// <summary>
        /// Builds a list of Activities from a FindActivitiesResponse.
        /// </summary>
        /// <param name="response">The service response containing a list of activities.</param>
        /// <returns>A list of Activities.</returns>
        private IList<Activity> PopulateActivityObjects(FindActivitiesResponse response)
        {
            // Activities are added in the order the response lists them.
            IList<Activity> activities = new List<Activity>();
            // Both builders come from the connection's factory and are shared by every item in
            // this response.
            ActivityBuilder activityBuilder = CurrentConnection.BuilderFactory.GetActivityBuilder();
            UserBuilder originatorBuilder = CurrentConnection.BuilderFactory.GetUserBuilder();

            // Warnings are checked before any domain object is built, for every caller of this
            // method.
            CheckForSystemWarnings(response);

            // Create a list of Projects from the response
            Dictionary<DomainId, Project> projects = new Dictionary<DomainId, Project>();
            // Projects are keyed by their parsed id so activities can find them. Dictionary.Add
            // throws ArgumentException if the response repeats a project id.
            if (response.Projects != null && response.Projects.Count > 0)
            {
                foreach (ProjectData projectData in response.Projects)
                {
                    // ProjectBuilder.BuildAppropriateProject is called statically with the
                    // connection and a null third argument.
                    projects.Add(DomainId.Parse(projectData.Id),
                                 ProjectBuilder.BuildAppropriateProject(projectData,
                                                                        CurrentConnection, null));
                }
            }

            // Create a list of Originators from the response
            Dictionary<DomainId, User> originators = new Dictionary<DomainId, User>();
            // Originators are collected the same way, keyed by parsed user id; a repeated id
            // throws just as it does for projects.
            if (response.Originators != null && response.Originators.Count > 0)
            {
                foreach (UserData originatorData in response.Originators)
                {
                    // Each UserData becomes a User through the factory's UserBuilder.
                    originators.Add(DomainId.Parse(originatorData.Id), originatorBuilder.BuildDomainObject(originatorData));
                }
            }

            // Add the Projects and Originators to the domain objects if required; otherwise build the domain objects
            // without the Projects and Originators
            if (projects.Count > 0 || originators.Count > 0)
            {
                // When either lookup has entries, the three-argument builder overload receives
                // both dictionaries so activities can be joined to their projects and originators
                // by id. Otherwise the single-argument overload builds plain activities.
                foreach (ActivityData activityData in response.Activities)
                {
                    // Each built activity passes through PrepareDomainObject before it is added.
                    activities.Add(PrepareDomainObject(activityBuilder.BuildDomainObject(activityData, projects, originators)));
                }
            }
            else
            {
                // This branch runs when the response carried no projects and no originators, or
                // only empty collections of them.
                foreach (ActivityData activityData in response.Activities)
                {
                    // The same PrepareDomainObject step applies here, so both branches return
                    // prepared objects.
                    activities.Add(PrepareDomainObject(activityBuilder.BuildDomainObject(activityData)));
                }
            }

            // Empty when the response has no activities. GetActivity depends on this list having
            // at least one entry.
            return activities;
        }

        /// <summary>
        /// Get the number of activities for a given set of criteria.
        /// </summary>
        /// <param name="searchCriteria">a class that defines the features used to choose the set of activities</param>
        /// <returns>activities</returns>
        public int FindActivityCount(ActivitySearchCriteria searchCriteria)
        {
            // Starts at 0 and is replaced only by a successful response.
            int returnVal = 0;

            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.FindActivityCount(ActivitySearchCriteria)",
                                       () =>
                                           {
                    // Only the criteria are validated; return options and paging are built
                    // internally.
                    ManagerArgumentValidator.ValidateArguments(searchCriteria);

                    try
                    {
                        // A default standard-paging context exists only to satisfy the request
                        // signature; the caller never sees it.
                        PageContext pageContext = new PageContext(PagingMode.StandardPaging);
                        ActivitySearchCriteriaData queryFields = searchCriteria.BuildTransportQueryFields();
                        // The request asks for the total count but not for query results, notes or
                        // originator contacts, so only the count is needed from the response.
                        ActivityReturnOptionsData returnFields = new ActivityReturnOptionsData
                                                                     {
                                                                         IncludeNotes = false,
                                                                         IncludeOriginatorContact = false,
                                                                         IncludeTotalCount = true,
                                                                         IncludeQueryResults = false,
                                                                     };

                        CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                        FindActivitiesResponse response = proxy.FindActivities(CurrentConnection, queryFields, returnFields, pageContext.BuildTransportPageContext());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        // A missing TotalCount becomes 0, which cannot be told apart from a real
                        // count of zero.
                        returnVal = response.TotalCount ?? 0;
                    }
                    catch (FaultException ex)
                    {
                        // These handlers do not rethrow; if HandleException returns, the method
                        // returns 0.
                        HandleException(ex);
                    }
                    catch (SocketException ex)
                    {
                        HandleException(ex);
                    }
                    catch (CommunicationException ex)
                    {
                        HandleException(ex);
                    }
                });
            // Holds the server's total, or 0 when the server sent none or a handled transport
            // exception ended the lambda.
            return returnVal;
        }

        /// <summary>
        /// Returns a listing of activity types based on the activity type search criteria provided.
        /// </summary>
        /// <param name="searchCriteria">a class that defines the features used to choose the list of activity
        /// type objects.</param>
        /// <returns>listing of activities in list of activity type objects format</returns>
        public IList<ActivityType> FindActivityTypes(ActivityTypeSearchCriteria searchCriteria)
        {
            // Assigned inside the lambda from PrepareDomainObjects.
            IList<ActivityType> activityTypes = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.FindActivityTypes(ActivityTypeSearchCriteria)",
                                       () =>
                                           {
                    // The criteria must pass validation before the cache or the server is used.
                    ManagerArgumentValidator.ValidateArguments(searchCriteria);

                    IList<ActivityType> cachedActivityTypes = null;

                    // The criteria's IsSimpleQuery result decides the source: simple queries are
                    // answered through the activity type cache, all others go straight to the
                    // server.
                    if (searchCriteria.IsSimpleQuery())
                    {
                        // The cache receives the criteria, the connection and a delegate to
                        // GetActivityTypesFromServer. The delegate is bound to the manager from
                        // CurrentConnection.Activities, not necessarily this instance.
                        cachedActivityTypes = CacheFactory.GetActivityTypeCache().
                                                FindDomainObjects(searchCriteria, CurrentConnection,
                                                                  CurrentConnection.Activities.
                                                                      GetActivityTypesFromServer);
                    } 
                    else
                    {
                        // Non-simple criteria bypass the cache completely; transport exceptions
                        // are handled and rethrown inside GetActivityTypesFromServer.
                        cachedActivityTypes = GetActivityTypesFromServer(searchCriteria);
                    }

                    // Preparation runs on both paths, so cached and freshly fetched types are
                    // returned the same way.
                    activityTypes = PrepareDomainObjects(cachedActivityTypes);
                });
            return activityTypes;
        }

        /// <summary>
        /// Returns a listing of activity type groups based on the given search criteria.
        /// </summary>
        /// <param name="searchCriteria">a class that defines the features used to choose the set of activity
        /// type group objects.</param>
        /// <returns>a listing of activity type groups in list of activity type objects format</returns>
        public IList<ActivityTypeGroup> FindActivityTypeGroups(ActivityTypeGroupSearchCriteria searchCriteria)
        {
            // Follows the same cache-or-server pattern as FindActivityTypes, applied to type
            // groups.
            IList<ActivityTypeGroup> activityGroups = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.FindActivityTypeGroups(ActivityTypeGroupSearchCriteria)",
                                       () =>
                                           {
                    // Validation runs before either the cache or the server is used.
                    ManagerArgumentValidator.ValidateArguments(searchCriteria);

                    IList<ActivityTypeGroup> cachedActivityGroups = null;

                    // IsSimpleQuery chooses between the type group cache and a direct server call.
                    if (searchCriteria.IsSimpleQuery())
                    {
                        // The cache receives the criteria, the connection and a delegate to
                        // GetActivityTypeGroupsFromServer, bound through
                        // CurrentConnection.Activities.
                        cachedActivityGroups = CacheFactory.GetActivityTypeGroupCache().
                                                FindDomainObjects(searchCriteria, CurrentConnection,
                                                                  CurrentConnection.Activities.
                                                                      GetActivityTypeGroupsFromServer);
                    } 
                    else
                    {
                        // Non-simple criteria always cause a server round trip.
                        cachedActivityGroups = GetActivityTypeGroupsFromServer(searchCriteria);
                    }

                    // The cached or fetched groups pass through PrepareDomainObjects before they
                    // are returned.
                    activityGroups = PrepareDomainObjects(cachedActivityGroups);
                });
            return activityGroups;
        }

        /// <summary>
        /// Returns the activity contacts based on the given search criteria
        /// and the activity contact return options.
        /// </summary>
        /// <param name="criteria">Criteria used to select activity contacts</param>
        /// <param name="returnOptions">Activity contact return options</param>
        /// <param name="pageContext">Pagination request context</param>
        /// <returns>List of activity contact information</returns>
        public IList<ActivityContactInformation> FindActivityContacts(ActivityContactSearchCriteria criteria,
                                                                      ActivityContactReturnOptions returnOptions,
                                                                      PageContext pageContext)
        {
            // Assigned inside the lambda after the contacts have been built and prepared.
            IList<ActivityContactInformation> activityContactInfo = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.FindActivityContacts(ActivityContactSearchCriteria, ActivityContactReturnOptions, PageContext)",
                                                   () =>
                                                       {
                            // The criteria, the return options and the page context must all pass
                            // validation before any transport object is built.
                            ManagerArgumentValidator.ValidateArguments(criteria, returnOptions, pageContext);

                            try
                            {
                                // The criteria and return options build their own transport forms,
                                // which decide what the server matches and returns.
                                ActivityContactSearchCriteriaData queryFields = criteria.BuildTransportQueryFields();
                                ActivityContactReturnOptionsData returnFields = returnOptions.
                                                                                BuildTransportReturnFields();

                                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                                // The page context is sent in transport form; the same object
                                // receives the paging results below.
                                FindActivityContactsResponse response = proxy.FindActivityContacts(CurrentConnection,
                                                                                            queryFields, returnFields,
                                                                                            pageContext.
                                                                                                BuildTransportPageContext());
                                // A non-Success code is logged and thrown before warnings or
                                // paging are processed.
                                if (response.ErrorCode != ErrorCode.Success)
                                {
                                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                                }

                                // Here warnings are checked before the paging fields are updated,
                                // the reverse of the simple FindActivities overload.
                                CheckForSystemWarnings(response);

                                // The page size comes from the number of contact entries in this
                                // response, and a missing TotalCount becomes 0.
                                pageContext.ApparentPageSize = response.ActivityContacts.Count;
                                pageContext.TotalResultCount = response.TotalCount ?? 0;
                                pageContext.HasNextPage = response.HasNextPage;

                                // BuildContactDomainObjects turns each transport entry into an
                                // ActivityContactInformation.
                                IList<ActivityContactInformation> domainObjectContacts =
                                    BuildContactDomainObjects(response.ActivityContacts);
                                
                                // Each built entry passes through PrepareDomainObjects before the
                                // list is returned.
                                activityContactInfo = PrepareDomainObjects(domainObjectContacts);
                            }
                            catch (FaultException ex)
                            {
                                HandleException(ex);
                                throw;
                            }
                            catch (SocketException ex)
                            {
                                HandleException(ex);
                                throw;
                            }
                            catch (CommunicationException ex)
                            {
                                HandleException(ex);
                                throw;
                            }
                        });
            return activityContactInfo;
        }
        
        /// <summary>
        /// Builds a list of activity contact domain objects that will be returned to the client application from a
        /// list of contact data objects that was obtained from a server response.
        /// </summary>
        /// <param name="contactDataList">a list of contact data that was received from a server response</param>
        /// <returns>populated activity contact list</returns>
        private IList<ActivityContactInformation> BuildContactDomainObjects(IList<ActivityContactInformationData> contactDataList)
        {
            // Returned empty when there is no data.
            IList<ActivityContactInformation> returnVal = new List<ActivityContactInformation>();

            // A null list from the server produces an empty result instead of an exception.
            if (contactDataList != null)
            {
                ActivityContactInformationBuilder contactBuilder;
                foreach (ActivityContactInformationData activityContactInfo in contactDataList)
                {
                    // The builder is requested from the factory again on each iteration instead of
                    // once before the loop.
                    contactBuilder = CurrentConnection.BuilderFactory.GetActivityContactBuilder();
                    // Entries are converted one by one, keeping the server's order.
                    returnVal.Add(contactBuilder.BuildDomainObject(activityContactInfo));
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Returns a list of contacts that are associated with a specified activity.
        /// </summary>
        /// <param name="activity">the activity to retrieve contacts for</param>
        /// <param name="pageContext">Pagination request/response context.</param>
        /// <returns>contacts</returns>
        internal IList<Contact> GetActivityContacts(Activity activity, PageContext pageContext)
        {
            // This internal method has no performance measurement, unlike the public methods. The
            // activity, its Id and the page context are all validated.
            ManagerArgumentValidator.ValidateArguments(activity, activity.Id, pageContext);

            try
            {
                IList<Contact> contacts = new List<Contact>();
                // The request asks for the query results and the total count so that both the
                // contacts and the paging fields can be filled.
                ContactReturnOptionsData returnOptions = new ContactReturnOptionsData
                                                             {
                                                                 IncludeQueryResults = true,
                                                                 IncludeTotalCount = true
                                                             };

                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                // A general contact search finds the contacts. It is narrowed by the activity's id
                // and the AssociatedWithActivity search type, which is sent as the enum member's
                // name.
                FindContactsResponse response = proxy.FindContacts(
                    CurrentConnection,
                    new ContactSearchCriteriaData
                        {
                            ActivityId = activity.Id.ToString(),
                            ContactSearchType = ContactSearchType.AssociatedWithActivity.ToString()
                        },
                    returnOptions,
                    pageContext.BuildTransportPageContext());

                // A non-Success code is logged and thrown, so nothing below runs on failure.
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // Warnings are checked once the call has succeeded.
                CheckForSystemWarnings(response);

                // Move the data from the Primary to the Alternate contacts
                CurrentConnection.Contacts.SetNonMLVDataFromPrimaryToAlternateContacts(response.Contacts, false);

                // Before this step, SetNonMLVDataFromPrimaryToAlternateContacts has already
                // changed response.Contacts in place. The contact manager then builds domain
                // contacts from the response with these same return options, and
                // PrepareDomainObjects prepares them.
                contacts = PrepareDomainObjects(CurrentConnection.Contacts.BuildContactDomainObjects<ContactData>(response, null, returnOptions));
                // The page size here is the count of built contacts, not the count of the raw
                // response collection used elsewhere.
                pageContext.ApparentPageSize = contacts.Count;
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;

                // Returned directly from inside the try, because this method does not use a
                // captured variable and lambda.
                return contacts;
            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

        /// <summary>
        /// Add person's to an existing activity.
        /// </summary>
        /// <param name="activity">the activity data</param>
        /// <param name="contacts">a list of contacts to add to the activity</param>
        public void AddContactsToActivity(Activity activity, IList<Contact> contacts)
        {
            // The lambda validates, sends the contact ids and checks the response.
            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.AddContactsToActivity(Activity, IList<Contact>)",
                                                   () =>
                {
                    // The activity must have an Id, since only that Id and the contact ids are
                    // sent.
                    ManagerArgumentValidator.ValidateArguments(activity, activity.Id, contacts);

                    try
                    {
                        CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                        // Each contact is reduced to its Id string; the server receives the
                        // activity id and the list of contact ids.
                        AddContactsToActivityResponse response = proxy.AddContactsToActivity(CurrentConnection,
                                                                              activity.Id.ToString(),
                                                                              contacts.Select(
                                                                                  contact => contact.Id.ToString()).
                                                                                  ToList());
                        // A non-Success code becomes a logged DotNetAPIException.
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }
                        // Warnings are checked only after success.
                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException ex)
                    {
                        // These handlers rethrow after HandleException, so transport failures
                        // reach the caller.
                        HandleException(ex);
                        throw;
                    }
                    catch (SocketException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                    catch (CommunicationException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Remove person association(s) from an activity.
        /// </summary>
        /// <param name="activityId">the activity data</param>
        /// <param name="contacts">a list of contacts to remove from the activity</param>
        public void RemoveContactsFromActivity(DomainId activityId, IList<Contact> contacts)
        {
            // This overload adds its own measurement around the nested measurement of the Activity
            // overload.
            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.RemoveContactsFromActivity(DomainId, IList<Contact>)",
                                                   () =>
                       {
                           // The id is validated here because the Activity overload validates only
                           // the activity it is given.
                           ManagerArgumentValidator.ValidateArguments(activityId);
                           // DomainObject.Instance produces an Activity for the id, so the
                           // Activity overload's request code can be reused unchanged.
                           Activity activity = DomainObject.Instance<Activity>(activityId);

                           // The validation, the request and the error handling all happen in the
                           // Activity overload.
                           RemoveContactsFromActivity(activity, contacts);
                       });
        }

        /// <summary>
        /// Remove person association(s) from an activity.
        /// </summary>
        /// <param name="activity">the activity data</param>
        /// <param name="contacts">a list of contacts to remove from the activity</param>
        public void RemoveContactsFromActivity(Activity activity, IList<Contact> contacts)
        {
            // Mirrors AddContactsToActivity but calls the remove endpoint.
            PerformanceMeasure.ExecuteAndAggregate(Layer.ListerLayer, "ActivityManager.RemoveContactsFromActivity(Activity, IList<Contact>)",
                                                   () =>
                {
                    // The activity, its Id and the contacts list must all pass validation.
                    ManagerArgumentValidator.ValidateArguments(activity, activity.Id, contacts);

                    try
                    {
                        CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                        // As with adding, only the activity id and the contact Id strings are
                        // sent.
                        RemoveContactsFromActivityResponse response = proxy.RemoveContactsFromActivity(CurrentConnection,
                                                                                   activity.Id.ToString(),
                                                                                   contacts.Select(
                                                                                       contact =>
                                                                                       contact.Id.ToString()).ToList());
                        // A non-Success code is logged and thrown.
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }
                        // Warnings are checked only once the removal has succeeded.
                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException ex)
                    {
                        // Transport exceptions are rethrown after HandleException.
                        HandleException(ex);
                        throw;
                    }
                    catch (SocketException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                    catch (CommunicationException ex)
                    {
                        HandleException(ex);
                        throw;
                    }
                });
        }

        /// <summary>
        /// Internal interface for retrieving activity types from the server instead of in the local cache.
        /// </summary>
        /// <param name="searchCriteria">a class that defines the features used to choose the list of activity
        /// type objects.</param>
        /// <returns>Activity types</returns>
        internal IList<ActivityType> GetActivityTypesFromServer(ActivityTypeSearchCriteria searchCriteria)
        {
            // Starts empty; it is filled only after a successful response.
            IList<ActivityType> activityTypes = new List<ActivityType>();

            try
            {
                // This method is reached either as the cache's loader delegate or directly for
                // non-simple criteria.
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                // The criteria's transport query fields are sent as they are.
                FindActivityTypesResponse response = proxy.FindActivityTypes(CurrentConnection, searchCriteria.BuildTransportQueryFields());

                // A non-Success code is logged and thrown, so neither the cache nor the caller
                // receives a partial list.
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // Warnings are checked before the types are built.
                CheckForSystemWarnings(response);

                // Build the domain objects from the data objects
                ActivityTypeBuilder activityTypeBuilder = new Builders.ActivityTypeBuilder();

                // The ActivityTypeBuilder used here is created directly, not taken from the
                // connection's builder factory.
                foreach (ActivityTypeData activityTypeData in response.ActivityTypes)
                {
                    // The types are built one by one in response order; PrepareDomainObjects is
                    // applied later by FindActivityTypes.
                    activityTypes.Add(activityTypeBuilder.BuildDomainObject(activityTypeData));
                }
            }
            catch (FaultException ex)
            {
                // Transport exceptions are rethrown after HandleException, so a cache load or a
                // direct call fails instead of returning an empty list.
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }

            // The returned list has not been prepared yet; the caller handles that.
            return activityTypes;
        }

        /// <summary>
        /// Internal interface for retrieving activity type groups from the server instead of in the local cache.
        /// </summary>
        /// <param name="searchCriteria">a class that defines the features used to choose the list of activity
        /// type group objects.</param>
        /// <returns>activity type groups</returns>
        internal IList<ActivityTypeGroup> GetActivityTypeGroupsFromServer(ActivityTypeGroupSearchCriteria searchCriteria)
        {
            // The type group counterpart of GetActivityTypesFromServer, filled after a successful
            // response.
            IList<ActivityTypeGroup> activityGroups = new List<ActivityTypeGroup>();

            try
            {
                // Used as the type group cache's loader delegate and for non-simple criteria.
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindActivityTypeGroupsResponse response = proxy.FindActivityTypeGroups(CurrentConnection,
                                                                         searchCriteria.BuildTransportQueryFields());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                // Build the domain objects from the data objects
                ActivityTypeGroupBuilder activityTypeGroupBuilder = new Builders.ActivityTypeGroupBuilder();

                // The groups are built with a directly created ActivityTypeGroupBuilder, in
                // response order.
                foreach (ActivityTypeGroupData activityTypeGroupData in response.ActivityTypeGroups)
                {
                    // Preparation is left to FindActivityTypeGroups.
                    activityGroups.Add(activityTypeGroupBuilder.BuildDomainObject(activityTypeGroupData));
                }
            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }

            // Returns unprepared groups; transport failures have already been rethrown above.
            return activityGroups;
        }

        /// <summary>
        /// Builds a list of Activity domain objects that will be returned to the client application
        /// from a list of activity data objects that was obtained from a server response.
        /// </summary>
        /// <param name="activityDataList">a list of activities that was received from a server response</param>
        /// <param name="activityBuilder">An ActivityBuilder that can be used to build the Activity domain
        /// objects to return to the client.</param>
        /// <returns>populated Activity list</returns>
        private IList<Activity> BuildActivityDomainObjects(IList<ActivityData> activityDataList,
                                                          IActivityBuilder activityBuilder)
        {
            // This helper takes its builder from the caller and does not run PrepareDomainObject
            // on the results.
            IList<Activity> returnList = new List<Activity>();

            // A null list throws NullReferenceException in foreach, because there is no null guard
            // here.
            foreach (ActivityData activityData in activityDataList)
            {
                // The single-argument builder overload is used, so no projects or originators are
                // linked.
                returnList.Add(activityBuilder.BuildDomainObject(activityData));
            }

            // The list has one activity per input item, in input order.
            return returnList;
        }
        
        #endregion public methods
    }
}
