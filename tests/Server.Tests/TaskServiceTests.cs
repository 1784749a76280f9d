/*
 * Drives the CRM task and milestone implementations directly, with a fresh signed-in token in each
 * test. The lifecycle tests add a record, read it back with related lookups and update it. They
 * then check that deletion empties the find and that a second delete reports the id as not found.
 * The other tests check refusals, where argument exceptions name the failing field by its dotted
 * path in the parameters.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;
using static Server.Tests.CoreSignIn;

namespace Server.Tests
{
    public class TaskServiceTests
    {
        [Fact]
        public void TaskIsAddedFoundUpdatedAndDeleted()
        {
            string token = SignIn();
            // User 1001 is assigned; the find below reports that user under the signed-in
            // account's name.
            string id = new AddTaskImpl().Execute(token, new AddTaskImpl.Parameters { Task = new TaskData { Name = "Call Ada back", TypeId = "1", StatusId = "1", PriorityId = "2", AssignedToIds = new List<string> { "1001" } } }).TaskId;

            // The return options add task types and assigned users as separate lists beside the
            // tasks.
            var got = new FindTasksImpl().Execute(token, new FindTasksImpl.Parameters { SearchCriteria = new TaskSearchCriteriaData { Id = id }, ReturnOptions = new TaskReturnOptionsData { IncludeTaskTypes = true, IncludeAssignedToUsers = true } });
            Assert.Equal("Call Ada back", got.Tasks.Single().Name);
            Assert.Equal("Call back", got.TaskTypes.Single().Name);
            Assert.Equal("jsmith", got.TaskUsers.Single().AccountName);

            new UpdateTaskImpl().Execute(token, new UpdateTaskImpl.Parameters { Id = id, Task = new TaskData { Id = id, UpdateAction = "Update", Name = "Send Ada the proposal", TypeId = "2", StatusId = "2", PriorityId = "1" } });
            // The compound expression is two consecutive words of the new name in lower case, so a
            // match shows the renamed task can be searched.
            var found = new FindTasksImpl().Execute(token, new FindTasksImpl.Parameters { AdvancedSearchCriteria = new TaskAdvancedSearchCriteriaData { CompoundSearchExpression = "ada the", TaskSearchOptions = new TaskAdvancedSearchOptionsData() } });
            // Single with a predicate picks this task out, since other stored tasks may match the
            // expression too.
            Assert.Equal("2", found.Tasks.Single(t => t.Id == id).StatusId);

            new DeleteTaskImpl().Execute(token, new DeleteTaskImpl.Parameters { TaskId = id });
            Assert.Empty(new FindTasksImpl().Execute(token, new FindTasksImpl.Parameters { SearchCriteria = new TaskSearchCriteriaData { Id = id } }).Tasks);
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new DeleteTaskImpl().Execute(token, new DeleteTaskImpl.Parameters { TaskId = id }));
        }

        [Fact]
        public void TaskWithoutTypeIsRefused()
        {
            // Only TypeId is left out, so the exception names Task.TypeId.
            var error = Assert.Throws<MissingArgumentException>(() => new AddTaskImpl().Execute(SignIn(), new AddTaskImpl.Parameters { Task = new TaskData { Name = "Call back", StatusId = "1", PriorityId = "1" } }));
            Assert.Equal("Task.TypeId", error.ArgumentName);
        }

        [Fact]
        public void TaskLookUpCriteriaRequestIdPicksOneRow()
        {
            string token = SignIn();
            // RequestId picks exactly one type row; an unmatched RequestId gives an empty list
            // rather than an exception.
            var type = new FindTaskTypesImpl().Execute(token, new FindTaskTypesImpl.Parameters { SearchCriteria = new TaskTypeSearchCriteriaData { RequestId = "2" } });
            Assert.Equal("Send proposal", type.TaskTypes.Single().Name);
            Assert.Empty(new FindTaskStatusesImpl().Execute(token, new FindTaskStatusesImpl.Parameters { SearchCriteria = new TaskStatusSearchCriteriaData { RequestId = "9" } }).TaskStatuses);
        }

        [Fact]
        public void MilestoneIsAddedFoundUpdatedAndDeleted()
        {
            string token = SignIn();
            var objective = new MilestoneObjectiveData { TypeId = "1", TargetValue = "100", ActualValue = "0" };
            // The objective starts with an actual value of 0 against a target of 100; the add
            // returns the new milestone's id.
            string id = new AddMilestoneImpl().Execute(token, new AddMilestoneImpl.Parameters { Milestone = new MilestoneData { Name = "Grow revenue", TypeId = "1", SubTypeId = "1", StatusId = "1", PriorityId = "3", Objectives = new List<MilestoneObjectiveData> { objective } } }).MilestoneId;

            var got = new FindMilestonesImpl().Execute(token, new FindMilestonesImpl.Parameters { SearchCriteria = new MilestoneSearchCriteriaData { Id = id }, ReturnOptions = new MilestoneReturnOptionsData { IncludeMilestoneSubTypes = true } });
            // The returned objective, not the local one, is what gets sent back in the update.
            MilestoneObjectiveData stored = got.Milestones.Single().Objectives.Single();
            Assert.Equal("Key Objective", got.MilestoneSubTypes.Single().Name);

            // Nothing changes on the milestone itself; only its objective is updated.
            stored.ActualValue = "120";
            stored.UpdateAction = "Update";
            // StatusId 2 is sent on purpose: the assertion below that the status is still 1 shows
            // that DoNothing leaves the milestone's fields as they were, while the objectives list
            // is still applied.
            new UpdateMilestoneImpl().Execute(token, new UpdateMilestoneImpl.Parameters { Id = id, Milestone = new MilestoneData { Id = id, UpdateAction = "DoNothing", TypeId = "1", SubTypeId = "1", StatusId = "2", PriorityId = "3", Issues = new List<MilestoneIssueData>(), Objectives = new List<MilestoneObjectiveData> { stored } } });
            var after = new FindMilestonesImpl().Execute(token, new FindMilestonesImpl.Parameters { SearchCriteria = new MilestoneSearchCriteriaData { Id = id } }).Milestones.Single();
            Assert.Equal("120", after.Objectives.Single().ActualValue);
            Assert.Equal("1", after.StatusId);

            new DeleteMilestoneImpl().Execute(token, new DeleteMilestoneImpl.Parameters { MilestoneId = id });
            Assert.Empty(new FindMilestonesImpl().Execute(token, new FindMilestonesImpl.Parameters { SearchCriteria = new MilestoneSearchCriteriaData { Id = id } }).Milestones);
        }

        [Fact]
        public void MilestoneAddIsRefusedOnItsRules()
        {
            string token = SignIn();
            // Sub-type 1 is the one listed as Key Objective above; adding such a milestone with no
            // objectives is refused, naming Objectives.
            var keyObjective = Assert.Throws<MissingArgumentException>(() => new AddMilestoneImpl().Execute(token, new AddMilestoneImpl.Parameters { Milestone = new MilestoneData { TypeId = "1", SubTypeId = "1", StatusId = "1", PriorityId = "1" } }));
            Assert.Equal("Objectives", keyObjective.ArgumentName);
            // A non-numeric sub-type id is invalid rather than unknown.
            var subType = Assert.Throws<InvalidArgumentException>(() => new AddMilestoneImpl().Execute(token, new AddMilestoneImpl.Parameters { Milestone = new MilestoneData { TypeId = "2", SubTypeId = "plan", StatusId = "4", PriorityId = "4" } }));
            Assert.Equal("Milestone.SubTypeId", subType.ArgumentName);
            // Sub-type 1 exists under type 1 but is reported not found under type 2, so sub-types
            // are checked against the milestone's type.
            var unknown = Assert.Throws<InputIdNotFoundInDatabaseException>(() => new AddMilestoneImpl().Execute(token, new AddMilestoneImpl.Parameters { Milestone = new MilestoneData { TypeId = "2", SubTypeId = "1", StatusId = "4", PriorityId = "4" } }));
            Assert.Equal("Milestone.SubTypeId", unknown.ArgumentName);
        }
    }
}
