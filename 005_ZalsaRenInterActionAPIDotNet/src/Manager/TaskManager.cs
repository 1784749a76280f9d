#region NameSpaces

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders.Milestones;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Linq;

#endregion

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Provides methods that conduct operations on Task domain objects.
    /// </summary>
    public class TaskManager : BaseManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskManager"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public TaskManager(Connection connection)
            : base(connection)
        {
        }

        #region Task

        /// <summary>
        /// Retrieves Task information for a specific Task.
        /// </summary>
        /// <param name="taskDomainId">The DomainId of the desired Task.</param>
        /// <returns>The Task information corresponding to specified data.</returns>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.PermissionDeniedFaultException">The user does not have the security rights to view this specific Task.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
		public Task GetTask(DomainId taskDomainId)
        {
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindTasksResponse response = proxy.GetTask(CurrentConnection, taskDomainId.ToString());
                // A single-task lookup uses NoPaging so the whole response is read as one result.
                IList<Task> taskDomainObjects = ProcessResponse(response, new PageContext(PagingMode.NoPaging));
                // This assumes the service returned at least one task. An empty result makes this
                // indexer throw ArgumentOutOfRangeException instead of returning null.
                return taskDomainObjects[0];
            }
            catch (FaultException faultException)
            {
                // HandleException runs first so the failure is recorded, then the original
                // exception is rethrown with its stack intact.
                HandleException(faultException);
                throw;
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
                throw;
            }
        }
        #region Folder methods

        /// <summary>
        /// Returns the first task of the first standard page, or null when nothing matches.
        /// </summary>
        private Task GetFirstFolderDomainObject(TaskSearchCriteria criteria, TaskReturnOptions returnOptions)
        {
            IList<Task> taskDomainObjects = FindTasks(criteria, returnOptions, new PageContext(PagingMode.StandardPaging));
            if (taskDomainObjects.Count > 0)
            {
                return taskDomainObjects[0];
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Adds a Task.
        /// </summary>
        /// <param name="task">The transportObject containing the information for the Task to add.</param>
        /// <returns>The assigned Id or default Id if it is an unsaved object.</returns>
        /// <exception cref="DotNet.Exceptions.ArgumentNullException">A required argument was not specified.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentInvalidException">A required argument does not contain valid data.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentRangeException">A required argument is outside of the allowable range of values.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentSizeLimitException">A required argument's size limit was exceeded.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.PermissionDeniedFaultException">The user does not have the security rights to use this method.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public DomainId AddTask(Task task)
        {
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                TaskBuilder builder = CurrentConnection.BuilderFactory.GetTaskBuilder();
                AddTaskResponse response = proxy.AddTask(CurrentConnection, builder.BuildTransportObject(task));
                // A response with any error code other than Success is logged and turned into a
                // DotNetAPIException. That exception is not one of the caught types below, so it
                // reaches the caller.
                if (response.ErrorCode != Common.ErrorCode.Success)
                {
                    // The method name is read from a new StackFrame, so the log names the method
                    // that made the call.
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // Warnings are checked only once the call has succeeded.
                CheckForSystemWarnings(response);

                // The server-assigned id is written back onto the caller's task. MarkLoaded then
                // treats the current state as saved.
                task.Id = DomainId.Parse(response.TaskId);
                task.MarkLoaded();
                return task.Id;
            }
            catch (FaultException faultException)
            {
                HandleException(faultException);
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                HandleException(socketException);
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
            }
            // Reached only when HandleException returns without throwing for one of the caught
            // exceptions. The caller then gets null instead of an id.
            return null;
        }

        /// <summary>
        /// Updates an existing Task.
        /// </summary>
        /// <param name="task">The transport object containing the information to update for the Task.</param>
        /// <exception cref="DotNet.Exceptions.ArgumentNullException">A required argument was not specified.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentInvalidException">A required argument does not contain valid data.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentRangeException">A required argument is outside of the allowable range of values.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentSizeLimitException">A required argument's size limit was exceeded.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.PermissionDeniedFaultException">The user does not have the security rights to use this method.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public void UpdateTask(Task task)
        {
            try
            {
                // An unchanged task makes no service call and returns at once.
                if (!task.IsUpdateNeeded())
                    return;

                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                TaskBuilder builder = CurrentConnection.BuilderFactory.GetTaskBuilder();
                UpdateTaskResponse response = proxy.UpdateTask(CurrentConnection, builder.BuildTransportObject(task));
                if (response.ErrorCode != Common.ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);
            }
            catch (FaultException faultException)
            {
                HandleException(faultException);
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                HandleException(socketException);
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
            }
        }

        /// <summary>
        /// Deletes an existing Task.
        /// </summary>
        /// <param name="task">The transport object containing the information of the Task to delete.</param>
        /// <exception cref="DotNet.Exceptions.ArgumentNullException">A required argument was not specified.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentInvalidException">A required argument does not contain valid data.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentRangeException">A required argument is outside of the allowable range of values.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentSizeLimitException">A required argument's size limit was exceeded.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.PermissionDeniedFaultException">The user does not have the security rights to use this method.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public void DeleteTask(Task task)
        {
            // Deletion uses only the task's Id. Nothing else on the task object is changed.
            DeleteTask(task.Id);
        }

        /// <summary>
        /// Deletes an existing Task by specifying  the Id.
        /// </summary>
        /// <param name="taskId">The task Id.</param>
        /// <exception cref="DotNet.Exceptions.ArgumentNullException">A required argument was not specified.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentInvalidException">A required argument does not contain valid data.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentRangeException">A required argument is outside of the allowable range of values.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentSizeLimitException">A required argument's size limit was exceeded.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.PermissionDeniedFaultException">The user does not have the security rights to use this method.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public void DeleteTask(DomainId taskId)
        {
            // Unlike the other service calls here, this one is not wrapped in try/catch. Fault and
            // communication exceptions reach the caller without passing through HandleException.
            CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
            DeleteTaskResponse response = proxy.DeleteTask(CurrentConnection, taskId.ToString());
            if (response.ErrorCode != Common.ErrorCode.Success)
            {
                LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
            }

            CheckForSystemWarnings(response);
        }

        /// <summary>
        /// Retrieves Task Type information for specific Task Types.
        /// </summary>
        /// <param name="searchCriteria">The search criteria used to find Task Type information.</param>
        /// <returns>The Task Type information corresponding to specified data.</returns>
        /// <exception cref="DotNet.Exceptions.ArgumentException">A required argument is not specified/valid.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentNullException">A required argument was not specified.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentInvalidException">A required argument does not contain valid data.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentRangeException">A required argument is outside of the allowable range of values.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentSizeLimitException">A required argument's size limit was exceeded.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.PermissionDeniedFaultException">The user does not have the security rights to use this specific Task Type Service on the server.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public IList<TaskType> FindTaskTypes(TaskTypeSearchCriteria searchCriteria)
        {
            // Validation happens before the cache is consulted, so invalid criteria never reach
            // the service.
            ManagerArgumentValidator.ValidateArguments(searchCriteria);

            // The cache is given GetTaskTypeDomainObjects as its loader, so the service is queried
            // only when the cache decides to load.
            var taskTypes = CacheFactory.GetTaskTypesCache()
                .FindDomainObjects(searchCriteria, CurrentConnection, CurrentConnection.Tasks.GetTaskTypeDomainObjects);

            return this.PrepareDomainObjects(taskTypes);
        }

        /// <summary>
        /// Finds ALL Task Statuses OrderBy DisplayOrder.
        /// </summary>
        /// <returns>A collection of TaskStatus objects OrderBy DisplayOrder.</returns>
        public IList<TaskStatus> FindAllTaskStatusByDisplayOrderNoCache()
        {
            // This bypasses the cache and queries the service directly with empty criteria. The
            // order is whatever the service returns.
            return this.PrepareDomainObjects(GetTaskStatusDomainObjects(new TaskStatusSearchCriteria()));
        }

        /// <summary>
        /// Retrieves Task Status information for specific Task Statuses.
        /// </summary>
        /// <param name="searchCriteria">The search criteria used to find Task Status information.</param>
        /// <returns>The Task Status information corresponding to specified data.</returns>
        /// <exception cref="DotNet.Exceptions.ArgumentException">A required argument is not specified/valid.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentNullException">A required argument was not specified.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentInvalidException">A required argument does not contain valid data.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.PermissionDeniedFaultException">The user does not have the security rights to use this specific Task Status Service on the server.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public IList<TaskStatus> FindTaskStatuses(TaskStatusSearchCriteria searchCriteria)
        {
            ManagerArgumentValidator.ValidateArguments(searchCriteria);

            // The cache loads through GetTaskStatusDomainObjects on a miss. That method is
            // internal so the cache callback can reach it.
            var taskStatuses = CacheFactory.GetTaskStatusCache()
                .FindDomainObjects(searchCriteria, CurrentConnection, CurrentConnection.Tasks.GetTaskStatusDomainObjects);

            return this.PrepareDomainObjects(taskStatuses);
        }

        /// <summary>
        /// Finds ALL Task Priorities OrderBy DisplayOrder.
        /// </summary>
        /// <returns>A collection of TaskPriority objects OrderBy DisplayOrder.</returns>
        public IList<TaskPriority> FindAllTaskPriorityByDisplayOrderNoCache()
        {
            // Like the status variant, this goes straight to the service and does not fill or read
            // the cache.
            return this.PrepareDomainObjects(GetTaskPriorityDomainObjects(new TaskPrioritySearchCriteria()));
        }

        /// <summary>
        /// Retrieves Task Priority information for specific Task Priorities.
        /// </summary>
        /// <param name="searchCriteria">The search criteria used to find Task Priority information.</param>
        /// <returns>The Task Priority information corresponding to specified data.</returns>
        /// <exception cref="DotNet.Exceptions.ArgumentException">A required argument is not specified/valid.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentNullException">A required argument was not specified.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentInvalidException">A required argument does not contain valid data.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.PermissionDeniedFaultException">The user does not have the security rights to use this specific Task Priority Service on the server.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public IList<TaskPriority> FindTaskPriorities(TaskPrioritySearchCriteria searchCriteria)
        {
            ManagerArgumentValidator.ValidateArguments(searchCriteria);

            // The cache loads through GetTaskPriorityDomainObjects on a miss.
            var taskPriorities = CacheFactory.GetTaskPriorityCache()
                .FindDomainObjects(searchCriteria, CurrentConnection, CurrentConnection.Tasks.GetTaskPriorityDomainObjects);

            return this.PrepareDomainObjects(taskPriorities);
        }

        /// <summary>
        /// Retrieves Task Group information for specific Task Groups.
        /// </summary>
        /// <param name="searchCriteria">The search criteria used to find Task Group information.</param>
        /// <returns>The Task Group information corresponding to specified data.</returns>
        /// <exception cref="DotNet.Exceptions.ArgumentException">A required argument is not specified/valid.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentNullException">A required argument was not specified.</exception>
        /// <exception cref="DotNet.Exceptions.ArgumentInvalidException">A required argument does not contain valid data.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="DotNet.Exceptions.FaultExceptions.PermissionDeniedFaultException">The user does not have the security rights to use this specific Task Group Service on the server.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public IList<TaskGroup> FindTaskGroups(TaskGroupSearchCriteria searchCriteria)
        {
            ManagerArgumentValidator.ValidateArguments(searchCriteria);

            // The cache loads through GetTaskGroupDomainObjects on a miss.
            var taskGroups = CacheFactory.GetTaskGroupCache()
                .FindDomainObjects(searchCriteria, CurrentConnection, CurrentConnection.Tasks.GetTaskGroupDomainObjects);

            return this.PrepareDomainObjects(taskGroups);
        }

        /// <summary>
        /// Finds information about a single Task.
        /// </summary>
        /// <param name="criteria">An object specifing criteria used to find a single Task.</param>
        /// <param name="options">An object specifing what information should be bound into the returned Task.</param>
        /// <param name="pageContext">
        /// An parameter providing a caller the means to track number of pages sucessively iterated on the server.
        /// </param>
        /// <returns>A selectively populated instance of a Task class or null if no Task was found matching the search criteria.</returns>
        /// <exception cref="UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="PermissionDeniedFaultException">The user does not have the security rights to use this specific service method on the server.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public IList<Task> FindTasks(TaskSearchCriteria criteria, TaskReturnOptions options, PageContext pageContext)
        {
            // Criteria and page context are checked before anything else. Options are only checked
            // further down, after a null options has been replaced with a fresh default.
            ManagerArgumentValidator.ValidateArguments(criteria, pageContext);
            if (options == null)
            {
                options = new TaskReturnOptions();
            }

            List<Task> tasks = new List<Task>();
            // When FromProjectMilestones is set, tasks from every milestone of criteria.ProjectId
            // are gathered first. The regular query below then runs as well, and both result sets
            // are merged.
            if (criteria.FromProjectMilestones == true)
            {
                MilestoneSearchCriteria milestoneSearchCriteria = new MilestoneSearchCriteria();
                milestoneSearchCriteria.ProjectIds.Add(criteria.ProjectId);
                MilestoneReturnOptions milestoneReturnOptions = new MilestoneReturnOptions();
                // The milestone lookup gets a null page context, so the milestone query does not
                // use the caller's paging.
                IList<Milestone> milestones = CurrentConnection.Milestones.FindMilestones(milestoneSearchCriteria, milestoneReturnOptions, null);
                List<Task> milestoneTasks = new List<Task>();
                foreach (Milestone milestone in milestones)
                {
                    // A fresh criteria is built per milestone. Its FromProjectMilestones is never
                    // set, so the recursive FindTasks call below does not re-enter this branch.
                    TaskSearchCriteria taskSearchCriteria = new TaskSearchCriteria();
                    taskSearchCriteria.MilestoneId = milestone.Id;
                    // The same pageContext is passed to every milestone query and to the main
                    // query below. Each call overwrites its counts and HasNextPage, so afterwards
                    // it describes only the last query run.
                    foreach (Task task in CurrentConnection.Tasks.FindTasks(taskSearchCriteria, options, pageContext))
                    {
                        // Duplicates are dropped using List.Contains, which relies on Task
                        // equality. A task linked to two milestones is added once, provided its
                        // equality matches on identity.
                        if (!milestoneTasks.Contains(task))
                        {
                            milestoneTasks.Add(task);
                        }
                    }
                }

                tasks.AddRange(milestoneTasks);
            }

            // Options are validated only after the null default has been applied above.
            ManagerArgumentValidator.ValidateArguments(criteria, options);
            IList<Task> taskList = GetTaskDomainObjects(criteria.BuildTransportQueryFields(), options.BuildTransportReturnFields(), pageContext);
            foreach (Task task in taskList)
            {
                // Tasks already found through milestones keep their earlier position. Tasks from
                // the main query that match one already collected are skipped.
                if (!tasks.Contains(task))
                {
                    tasks.Add(task);
                }
            }

            return tasks;
        }

        /// <summary>
        /// Finds information about a collection of Tasks using the provided AdvancedSearch criteria.
        /// </summary>
        /// <param name="criteria">An object specifing AdvancedSearch criteria used to find a collection of Tasks. Cannot be null.</param>
        /// <param name="taskSearchOptions">An object specifing search options for search result retrieval. Can be null.</param>
        /// <param name="returnOptions">An object specifing what information should be included about Tasks. Cannot be null.</param>
        /// <param name="pageContext">Contains information about the page that is being returned.</param>
        /// <returns>A collection of Tasks including the information specified in the return options.</returns>
        /// <exception cref="UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="PermissionDeniedFaultException">The user does not have the security rights to use this specific service method on the server.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        public IList<Task> FindTasks(ISearchExpression criteria, TaskSearchOptions taskSearchOptions, TaskReturnOptions returnOptions, PageContext pageContext)
        {
            // The return options and page context are validated here, but the search expression is
            // not; a null criteria is allowed and simply leaves CompoundSearchExpression unset
            // further down.
            ManagerArgumentValidator.ValidateArguments(returnOptions, pageContext);

            // With no sort given, results are sorted by Subject. The default is written back into
            // the caller's returnOptions, so it persists on that object for later calls.
            if (returnOptions.SortContext == null)
            {
                returnOptions.SortContext = new SortContext<TaskSortFields>();
                returnOptions.SortContext.SortLevels.Add(new SortLevel<TaskSortFields>() { SortField = TaskSortFields.Subject });
            }

            // Wrap in a compound search passthrough so that we have known CompoundSearchExpression inheritance
            ISearchExpression searchExpression = criteria;
            // Only a plain SearchExpression is wrapped. Anything that already implements
            // ISearchExpression some other way, including an existing compound expression, is
            // passed through unchanged.
            if (searchExpression is SearchExpression)
            {
                searchExpression = new CompoundSearchExpression(criteria);
            }

            // Setup defaults if needed
            if (taskSearchOptions == null)
            {
                taskSearchOptions = new TaskSearchOptions();
            }

            TaskAdvancedSearchCriteriaData advancedSearchCriteria = new TaskAdvancedSearchCriteriaData();
            if (searchExpression != null)
            {
                // The expression travels to the service as its string form. The cast to object
                // makes the call use the runtime ToString override of whatever expression type was
                // supplied.
                advancedSearchCriteria.CompoundSearchExpression = ((object)searchExpression).ToString();
            }

            // Search options are defaulted above, so this line never sees null.
            advancedSearchCriteria.TaskSearchOptions = taskSearchOptions.BuildTransportReturnFields();

            // Call the service 
            return GetTaskDomainObjects(advancedSearchCriteria, returnOptions.BuildTransportReturnFields(), pageContext);
        }

        #endregion

        #region Service Level Data

        /// <summary>
        /// Lists all Tasks matching the Advanced Search criteria.
        /// </summary>
        /// <param name="criteria">The Task Advanced Search Data criteria.</param>
        /// <param name="options">The Task Return Options.</param>
        /// <param name="pageContext">The pagination values for the search.</param>
        /// <returns>A collection of Tasks.</returns>
        /// <exception cref="UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="PermissionDeniedFaultException">The user does not have the security rights to use this specific service method on the server.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        private IList<Task> GetTaskDomainObjects(TaskAdvancedSearchCriteriaData criteria, TaskReturnOptionsData options, PageContext pageContext)
        {
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                // Both overloads share the same proxy call and ProcessResponse, so paging and
                // linking behave the same for advanced and simple searches.
                FindTasksResponse response = proxy.FindTasks(CurrentConnection, criteria, options, pageContext.BuildTransportPageContext());

                //Continue on by checking for any extra information and populating additional properties on the client
                return ProcessResponse(response, pageContext);
            }
            catch (FaultException faultException)
            {
                HandleException(faultException);
                throw;
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
                throw;
            }
        }

        /// <summary>
        /// Lists all Tasks matching the criteria.
        /// </summary>
        /// <param name="criteria">The Task criteria.</param>
        /// <param name="options">The Task Return Options.</param>
        /// <param name="pageContext">The pagination values for the search.</param>
        /// <returns>A collection of Tasks.</returns>
        /// <exception cref="UnknownFaultException">An unknown error occurred on the server. See the fault reason and log files for additional information.</exception>
        /// <exception cref="MalformedRequestFaultException">An unexpected condition was encountered while processing the request.</exception>
        /// <exception cref="InvalidSecurityTokenFaultException">An web service request received was not logged in. The user must successfully login before using the service.</exception>
        /// <exception cref="PermissionDeniedFaultException">The user does not have the security rights to use this specific service method on the server.</exception>
        /// <exception cref="CommunicationException">An error occurred with network communication, often a timeout. The user should retry the method call. If the error continues, contact technical support.</exception>
        private IList<Task> GetTaskDomainObjects(TaskSearchCriteriaData criteria, TaskReturnOptionsData options, PageContext pageContext)
        {
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindTasksResponse response = proxy.FindTasks(CurrentConnection, criteria, options, pageContext.BuildTransportPageContext());
                //Continue on by checking for any extra information and populating additional properties on the client
                return ProcessResponse(response, pageContext);
            }
            catch (FaultException faultException)
            {
                HandleException(faultException);
                throw;
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
                throw;
            }
        }

        //Obtain staging API information and process to local client domain objects
        private IList<Task> ProcessResponse(FindTasksResponse response, PageContext pageContext)
        {
            // Check for any errors from the service
            if (response.ErrorCode != Common.ErrorCode.Success)
            {
                LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
            }

            CheckForSystemWarnings(response);

            // ApparentPageSize is the count actually returned, which on the last page can be
            // smaller than the requested page size.
            pageContext.ApparentPageSize = response.Tasks.Count;
            // A missing total count is reported as 0, not as unknown.
            pageContext.TotalResultCount = response.TotalCount ?? 0;
            pageContext.HasNextPage = response.HasNextPage;

            //Build the additional support data objects
            var taskTransportUsers = response.TaskUsers == null ? new Dictionary<string, UserData>() : response.TaskUsers.ToDictionary(obj => obj.Id);
            var taskTransportProjects = response.TaskProjects == null ? new Dictionary<string, ProjectData>() : response.TaskProjects.ToDictionary(obj => obj.Id);
            var taskTransportMilestones = response.TaskMilestones == null ? new Dictionary<string, MilestoneData>() : response.TaskMilestones.ToDictionary(obj => obj.Id);
            var taskTransportContacts = response.TaskContacts == null ? new Dictionary<string, ContactData>() : response.TaskContacts.ToDictionary(obj => obj.Id);
            var taskTransportTaskTypes = response.TaskTypes == null ? new Dictionary<string, TaskTypeData>() : response.TaskTypes.ToDictionary(obj => obj.Id);
            var taskTransportTaskStatuses = response.TaskStatuses == null ? new Dictionary<string, TaskStatusData>() : response.TaskStatuses.ToDictionary(obj => obj.Id);
            var taskTransportTaskPriorities = response.TaskPriorities == null ? new Dictionary<string, TaskPriorityData>() : response.TaskPriorities.ToDictionary(obj => obj.Id);
            var userBuilder = CurrentConnection.BuilderFactory.GetUserBuilder();
            var milestoneBuilder = CurrentConnection.BuilderFactory.GetMilestoneBuilder();

            //Build the primary result set while linking to additional data objects
            IList<Task> taskResults = BuildTaskDomainObjects(response.Tasks);
            // MarkLoading before the linked objects are replaced and MarkLoaded after. This keeps
            // the substitutions below from being counted as user edits to the task, which
            // IsUpdateNeeded would otherwise report.
            foreach (Task result in taskResults)
            {
                result.MarkLoading();

                //Finish unpacking/linking the task support data so this object will be complete
                for (int index = 0; index < result.AssignedTo.Count; index++)
                {
                    User workingUser = result.AssignedTo[index];
                    if (taskTransportUsers.ContainsKey(workingUser.Id.ToString()))
                    {
                        result.AssignedTo[index] = userBuilder.BuildDomainObject(taskTransportUsers[workingUser.Id.ToString()]);
                    }
                }

                for (int index = 0; index < result.ManagedBy.Count; index++)
                {
                    User workingUser = result.ManagedBy[index];
                    if (taskTransportUsers.ContainsKey(workingUser.Id.ToString()))
                    {
                        result.ManagedBy[index] = userBuilder.BuildDomainObject(taskTransportUsers[workingUser.Id.ToString()]);
                    }
                }

                // Project handling differs from users and milestones. When any project data came
                // back, projects absent from it are removed rather than left as placeholders. When
                // no project data came back at all, the list is left untouched.
                if (taskTransportProjects.Count > 0)
                {
                    List<int> indicesToRemove = new List<int>();
                    for (int index = 0; index < result.RegardedProjects.Count; index++)
                    {
                        Project project = result.RegardedProjects[index];
                        if (taskTransportProjects.ContainsKey(project.Id.ToString()))
                        {
                            // Projects are built through BuildAppropriateProject rather than a
                            // single builder, so the concrete project type follows the supplied
                            // data.
                            result.RegardedProjects[index] = Builders.ProjectBuilder.BuildAppropriateProject(taskTransportProjects[project.Id.ToString()], this.CurrentConnection, null);
                        }
                        else
                        {
                            indicesToRemove.Add(index);
                        }
                    }

                    // Remove from the end so earlier removals do not shift later indices
                    indicesToRemove.Reverse();
                    // Example: indices 1 and 3 are collected in ascending order and reversed to 3,
                    // 1. Removing 3 first leaves index 1 still pointing at the right item.
                    foreach (int index in indicesToRemove)
                    {
                        result.RegardedProjects.RemoveAt(index);
                    }
                }

                for (int index = 0; index < result.RegardedMilestones.Count; index++)
                {
                    Milestone milestone = result.RegardedMilestones[index];
                    if (taskTransportMilestones.ContainsKey(milestone.Id.ToString()))
                    {
                        result.RegardedMilestones[index] = milestoneBuilder.BuildDomainObject(taskTransportMilestones[milestone.Id.ToString()]);
                    }
                }

                //Contacts may include person, org, or other; this is the block to rebuild the contacts from the support element
                for (int index = 0; index < result.AssociatedContacts.Count; index++)
                {
                    Contact contact = result.AssociatedContacts[index];
                    if (taskTransportContacts.ContainsKey(contact.Id.ToString()))
                    {
                        var contactData = taskTransportContacts[contact.Id.ToString()];
                        // A builder is chosen per contact from its data, because a contact may be
                        // a person, an organization or another kind.
                        var contactBuilder = CurrentConnection.BuilderFactory.GetContactBuilderFor(contactData);
                        result.AssociatedContacts[index] = contactBuilder.BuildDomainObject(contactData);
                    }
                }

                //Get additional Task Types information
                var taskType = result.Type;
                if (taskTransportTaskTypes.ContainsKey(taskType.Id.ToString()))
                {
                    var taskTypeBuilder = CurrentConnection.BuilderFactory.GetTaskTypeBuilder();
                    result.Type = taskTypeBuilder.BuildDomainObject(taskTransportTaskTypes[taskType.Id.ToString()]);
                }

                //Get additional Task Statuses information
                var taskStatus = result.Status;
                if (taskTransportTaskStatuses.ContainsKey(taskStatus.Id.ToString()))
                {
                    var taskStatusBuilder = CurrentConnection.BuilderFactory.GetTaskStatusBuilder();
                    result.Status = taskStatusBuilder.BuildDomainObject(taskTransportTaskStatuses[taskStatus.Id.ToString()]);
                }

                //Get additional Task Priorities information
                var taskPriority = result.Priority;
                // A task with no priority is left with a null Priority.
                if (taskPriority != null && taskTransportTaskPriorities.ContainsKey(taskPriority.Id.ToString()))
                {
                    var taskPriorityBuilder = CurrentConnection.BuilderFactory.GetTaskPriorityBuilder();
                    result.Priority = taskPriorityBuilder.BuildDomainObject(taskTransportTaskPriorities[taskPriority.Id.ToString()]);
                }

                result.MarkLoaded();
            }

            // Results are returned through PrepareDomainObjects, the same step used on every list
            // this manager hands out.
            return PrepareDomainObjects(taskResults);
        }

        /// <summary>
        /// Build and assembles all TaskType domain objects from a provided collection.
        /// </summary>
        /// <param name="tasksTypeData">Correcsponding data elements from the transport layer.</param>
        /// <returns>An assembled collection of TaskType domain objects.</returns>
        private IList<TaskType> BuildTaskTypeDomainObjects(List<TaskTypeData> tasksTypeData)
        {
            IList<TaskType> taskTypeDomainObjects = new List<TaskType>();

            TaskTypeBuilder taskTypeBuilder = CurrentConnection.BuilderFactory.GetTaskTypeBuilder();
            // A null list from the service throws here. An empty list gives an empty result.
            foreach (TaskTypeData taskTypeTransportObject in tasksTypeData)
            {
                taskTypeDomainObjects.Add(taskTypeBuilder.BuildDomainObject(taskTypeTransportObject));
            }

            return taskTypeDomainObjects;
        }

        /// <summary>
        /// Raws list of task types from service.
        /// </summary>
        /// <param name="criteria">Criteria about task types to return.</param>
        /// <returns>All the task types.</returns>
        internal IList<TaskType> GetTaskTypeDomainObjects(TaskTypeSearchCriteria criteria)
        {
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                // This is a raw service call with no caching. It is used as the loader for the
                // task type cache.
                FindTaskTypesResponse response = proxy.FindTaskTypes(CurrentConnection, criteria.BuildTransportQueryFields());

                //Check for any errors from the service
                if (response.ErrorCode != Common.ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                return PrepareDomainObjects(BuildTaskTypeDomainObjects(response.TaskTypes));
            }
            catch (FaultException faultException)
            {
                HandleException(faultException);
                throw;
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
                throw;
            }
        }

        /// <summary>
        /// Build and assembles all Task domain objects from a provided collection.
        /// </summary>
        /// <param name="tasksData">Correcsponding data elements from the transport layer.</param>
        /// <returns>An assembled collection of Task domain objects.</returns>
        private IList<Task> BuildTaskDomainObjects(List<TaskData> tasksData)
        {
            IList<Task> tasksDomainObjects = new List<Task>();

            TaskBuilder tasksBuilder = CurrentConnection.BuilderFactory.GetTaskBuilder();
            // Builds id-level tasks only. ProcessResponse swaps their linked objects for full ones
            // afterwards.
            foreach (TaskData taskTransportObject in tasksData)
            {
                tasksDomainObjects.Add(tasksBuilder.BuildDomainObject(taskTransportObject));
            }

            return tasksDomainObjects;
        }

        private IList<TaskStatus> BuildTaskStatusDomainObjects(List<TaskStatusData> tasksStatusData)
        {
            IList<TaskStatus> taskStatusDomainObjects = new List<TaskStatus>();

            TaskStatusBuilder taskStatusBuilder = CurrentConnection.BuilderFactory.GetTaskStatusBuilder();
            foreach (TaskStatusData taskStatusTransportObject in tasksStatusData)
            {
                taskStatusDomainObjects.Add(taskStatusBuilder.BuildDomainObject(taskStatusTransportObject));
            }

            return taskStatusDomainObjects;
        }

        internal IList<TaskStatus> GetTaskStatusDomainObjects(TaskStatusSearchCriteria criteria)
        {
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                // This is a raw service call with no caching. It is used as the status cache
                // loader and by the no-cache status listing.
                FindTaskStatusesResponse response = proxy.FindTaskStatuses(CurrentConnection, criteria.BuildTransportQueryFields());

                // Check for any errors from the service
                if (response.ErrorCode != Common.ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                return PrepareDomainObjects(BuildTaskStatusDomainObjects(response.TaskStatuses));
            }
            catch (FaultException faultException)
            {
                HandleException(faultException);
                throw;
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
                throw;
            }
        }

        private IList<TaskPriority> BuildTaskPriorityDomainObjects(List<TaskPriorityData> tasksPriorityData)
        {
            IList<TaskPriority> taskPriorityDomainObjects = new List<TaskPriority>();

            TaskPriorityBuilder taskPriorityBuilder = CurrentConnection.BuilderFactory.GetTaskPriorityBuilder();
            foreach (TaskPriorityData taskPriorityTransportObject in tasksPriorityData)
            {
                taskPriorityDomainObjects.Add(taskPriorityBuilder.BuildDomainObject(taskPriorityTransportObject));
            }

            return taskPriorityDomainObjects;
        }

        internal IList<TaskPriority> GetTaskPriorityDomainObjects(TaskPrioritySearchCriteria criteria)
        {
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                // This is a raw service call with no caching. It is used as the priority cache
                // loader and by the no-cache priority listing.
                FindTaskPrioritiesResponse response = proxy.FindTaskPriorities(CurrentConnection, criteria.BuildTransportQueryFields());

                //Check for any errors from the service
                if (response.ErrorCode != Common.ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                return PrepareDomainObjects(BuildTaskPriorityDomainObjects(response.TaskPriorities));
            }
            catch (FaultException faultException)
            {
                HandleException(faultException);
                throw;
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
                throw;
            }
        }

        /// <summary>
        /// Build and assembles all TaskGroup domain objects from a provided collection.
        /// </summary>
        /// <param name="tasksGroupData">Correcsponding data elements from the transport layer.</param>
        /// <returns>An assembled collection of TaskGroup domain objects.</returns>
        private IList<TaskGroup> BuildTaskGroupDomainObjects(IList<TaskGroupData> tasksGroupData)
        {
            IList<TaskGroup> taskGroupDomainObjects = new List<TaskGroup>();

            TaskGroupBuilder tasksGroupBuilder = this.CurrentConnection.BuilderFactory.GetTaskGroupBuilder();
            foreach (TaskGroupData tasksGroupTransportObject in tasksGroupData)
            {
                taskGroupDomainObjects.Add(tasksGroupBuilder.BuildDomainObject(tasksGroupTransportObject));
            }

            return taskGroupDomainObjects;
        }

        internal IList<TaskGroup> GetTaskGroupDomainObjects(TaskGroupSearchCriteria criteria)
        {
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                // This is a raw service call with no caching. It is used as the loader for the
                // task group cache.
                FindTaskGroupsResponse response = proxy.FindTaskGroups(CurrentConnection, criteria.BuildTransportQueryFields());

                //Check for any errors from the service
                if (response.ErrorCode != Common.ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                return PrepareDomainObjects(BuildTaskGroupDomainObjects(response.TaskGroups));
            }
            catch (FaultException faultException)
            {
                HandleException(faultException);
                throw;
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
                throw;
            }
        }

        #endregion Service Level Data
    }
}
