/*
 * Converts tasks between the transport and domain forms. BuildDomainObject parses the due and
 * completion dates and makes ghost references for priority, status and type. It also adds a ghost
 * for each assigned user, manager, milestone, project and contact id. BuildTransportObject
 * reverses this: it flattens each collection to id strings and formats dates with
 * GlobalDate.FormatString. A ghost task goes out with its id only. Two factory methods pick a
 * PersonBuilder or a CompanyBuilder for a contact.
 */
using System;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.Transport.Objects;
using DomainObjectTypes = ZalsaRen.InterAction.API.DotNet.Domain;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
  internal class TaskBuilder : Builder, IBuilder<TaskData, Task>
  {
    #region IBuilder<TaskData,Task> Members

    public Task BuildDomainObject(TaskData source)
    {
      var result = new Task();

      if (!string.IsNullOrEmpty(source.Id)) {
        result.Id = DomainId.Parse(source.Id);
      }

      result.MarkLoading();

      if (!string.IsNullOrEmpty(source.DueDate)) {
        // DateTime.Parse uses the current culture. A null or empty string leaves the date null.
        result.DueDate = DateTime.Parse(source.DueDate);
      } else {
        result.DueDate = null;
      }

      if (!string.IsNullOrEmpty(source.CompletionDate)) {
        result.CompletionDate = DateTime.Parse(source.CompletionDate);
      } else {
        result.CompletionDate = null;
      }

      if (string.IsNullOrEmpty(source.PriorityId)) {
        result.Priority = null;
      } else {
        // An empty priority id gives null rather than a ghost. Status follows the same rule.
        result.Priority = BuildGhost<TaskPriority>(source.PriorityId);
      }

      if (string.IsNullOrEmpty(source.StatusId)) {
        result.Status = null;
      } else {
        result.Status = BuildGhost<TaskStatus>(source.StatusId);
      }

      result.Name = source.Name;
      // Type has no empty check, unlike priority and status.
      result.Type = BuildGhost<TaskType>(source.TypeId);
      result.IsPrivate = source.IsPrivate;
      result.CompletionNotes = source.CompletionNotes;
      result.Notes = source.Notes;

      // The id lists must be non-null. Each ghost is added to the collections that Task already
      // holds.
      foreach (var assignedToId in source.AssignedToIds) {
        result.AssignedTo.Add(BuildGhost<DomainObjectTypes.User>(assignedToId));
      }

      foreach (var managedById in source.ManagedByIds) {
        result.ManagedBy.Add(BuildGhost<DomainObjectTypes.User>(managedById));
      }

      foreach (var regardedMilestoneId in source.RegardedMilestoneIds) {
        result.RegardedMilestones.Add(BuildGhost<Milestone>(regardedMilestoneId));
      }

      foreach (var regardedProjectId in source.RegardedProjectIds) {
        result.RegardedProjects.Add(BuildGhost<ProjectObjectProxy>(regardedProjectId));
      }

      foreach (var associatedContactId in source.AssociatedContactIds) {
        result.AssociatedContacts.Add(BuildGhost<ContactObjectProxy>(associatedContactId));
      }

      result.LastModified = BuildModificationInfo(source.LastEditId, source.LastEditDateTime);
      result.Created = BuildModificationInfo(source.CreateId, source.CreateDateTime);

      result.MarkLoaded();

      return result;
    }

    public TaskData BuildTransportObject(Task source)
    {
      var result = new TaskData();

      if (source.Id != null) {
        result.Id = source.Id.ToString();
      }

      // A ghost has not loaded its fields, so only the id is sent.
      if (source.IsGhost) {
        return result;
      }

      // A null date stays null. Any other date is formatted with GlobalDate.FormatString.
      result.CompletionDate = ExtractNullableDateForTransport(source.CompletionDate);
      result.DueDate = ExtractNullableDateForTransport(source.DueDate);
      if (source.Priority == null) {
        result.PriorityId = null;
      } else {
        result.PriorityId = source.Priority.Id.ToString();
      }

      if (source.Status == null) {
        result.StatusId = null;
      } else {
        result.StatusId = source.Status.Id.ToString();
      }

      result.Name = source.Name;
      // Type is dereferenced without a check, so it must be set.
      result.TypeId = source.Type.Id.ToString();
      result.IsPrivate = source.IsPrivate;
      // Each collection is reduced to a new list of id strings in the same order.
      result.AssignedToIds = source.AssignedTo.Select(obj => obj.Id.ToString()).ToList();
      result.ManagedByIds = source.ManagedBy.Select(obj => obj.Id.ToString()).ToList();
      result.AssociatedContactIds = source.AssociatedContacts.Select(obj => obj.Id.ToString()).ToList();
      result.RegardedMilestoneIds = source.RegardedMilestones.Select(obj => obj.Id.ToString()).ToList();
      result.RegardedProjectIds = source.RegardedProjects.Select(obj => obj.Id.ToString()).ToList();
      result.Notes = source.Notes;
      result.CompletionNotes = source.CompletionNotes;
      result.UpdateAction = source.PendingAction.ToString();

      return result;
    }

    #endregion

    #region Private Methods

    private string ExtractNullableDateForTransport(DateTime? dateTime)
    {
      if (!dateTime.HasValue) {
        return null;
      }

      return dateTime.Value.ToString(GlobalDate.FormatString);
    }

    #endregion

    internal IContactBuilder CreateContactBuilder(ContactData contactData)
    {
      // Only a contact type string equal to Person selects PersonBuilder. Any other value,
      // including null, selects CompanyBuilder.
      if (contactData.ContactEntityType == ContactEntityTypeIndicator.Person.ToString()) {
        return new PersonBuilder();
      } else {
        return new CompanyBuilder();
      }
    }

    internal IContactBuilder CreateContactBuilder(Contact contact)
    {
      // Any contact that is not a Person, including null, gets a CompanyBuilder.
      if (contact is Person) {
        return new PersonBuilder();
      } else {
        return new CompanyBuilder();
      }
    }
  }
}
