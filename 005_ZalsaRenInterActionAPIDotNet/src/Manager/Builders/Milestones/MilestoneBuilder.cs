/*
 * Converts milestones between the transport MilestoneData and the domain Milestone in both
 * directions. BuildDomainObject parses date strings, turns referenced ids into ghosts through
 * BuildGhost, and hands issues and objectives to builders from Connection.BuilderFactory.
 * BuildTransportObject flattens references back to id strings and sends issues and objectives
 * through new builder instances. BuildDomain and BuildData do the same pairing for each
 * regarded-relationship entry.
 */
using System;
using System.Linq;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders.Milestones
{
	internal class MilestoneBuilder : Builder, IBuilder<MilestoneData, Milestone>
	{
		/// <summary>
		/// Each of the three ids is optional: a null or empty string leaves the matching property
		/// null instead of creating a ghost.
		/// </summary>
		private MilestoneRelationshipInformation BuildDomain(MilestoneRelationshipInformationData data)
		{
			var result = new MilestoneRelationshipInformation();
			if (!string.IsNullOrEmpty(data.RelationshipId))
			{
				result.Relationship = BuildGhost<Domain.Relationships.Relationship>(data.RelationshipId);
			}
			if (!string.IsNullOrEmpty(data.ContactId))
			{
				result.Contact = BuildGhost<Domain.Contacts.Person>(data.ContactId);
			}
			if (!string.IsNullOrEmpty(data.RelatedContactId))
			{
				result.RelatedContact = BuildGhost<Domain.Contacts.Person>(data.RelatedContactId);
			}
			return result;
		}

		private MilestoneRelationshipInformationData BuildData(MilestoneRelationshipInformation domain)
		{
			var result = new MilestoneRelationshipInformationData();
			// Relationship is written only when the object and its Id both exist, while Contact
			// and RelatedContact are written whenever the object exists; anything unset stays
			// null, which BuildDomain reads back as absent.
			if (domain.Relationship != null && domain.Relationship.Id != null)
			{
				result.RelationshipId = domain.Relationship.Id.ToString();
			}
			if (domain.Contact != null)
			{
				result.ContactId = domain.Contact.Id.ToString();
			}
			if (domain.RelatedContact != null)
			{
				result.RelatedContactId = domain.RelatedContact.Id.ToString();
			}
			return result;
		}

		public Milestone BuildDomainObject(MilestoneData source)
		{
			Milestone milestone = new Milestone();
			milestone.Id = DomainId.Parse(source.Id);
			// All assignments in this method happen between MarkLoading here and MarkLoaded just
			// before the return.
			milestone.MarkLoading();
			milestone.Name = source.Name;
			// A null or empty string gives a null date; anything else goes through DateTime.Parse,
			// which uses the current culture and throws FormatException on text it cannot read.
			if (!string.IsNullOrEmpty(source.DueDate))
			{
				milestone.DueDate = DateTime.Parse(source.DueDate);
			}
			else
			{
				milestone.DueDate = null;
			}
			if (!string.IsNullOrEmpty(source.StartDate))
			{
				milestone.StartDate = DateTime.Parse(source.StartDate);
			}
			else
			{
				milestone.StartDate = null;
			}
			if (!string.IsNullOrEmpty(source.CompletionDate))
			{
				milestone.CompletionDate = DateTime.Parse(source.CompletionDate);
			}
			else
			{
				milestone.CompletionDate = null;
			}
			milestone.TargetValue = source.TargetValue;
			milestone.Notes = source.Notes;
			milestone.Type = BuildGhost<MilestoneType>(source.TypeId);
			milestone.SubType = BuildGhost<MilestoneSubType>(source.SubTypeId);
			milestone.Priority = BuildGhost<MilestonePriority>(source.PriorityId);
			milestone.Status = BuildGhost<MilestoneStatus>(source.StatusId);
			// The source collections are enumerated without null checks, so each must be at least
			// an empty list.
			foreach (var obj in source.AssignedToIds)
			{
				milestone.AssignedTo.Add(BuildGhost<User>(obj));
			}
			foreach (var obj in source.AssociatedContactIds)
			{
				milestone.AssociatedContacts.Add(BuildGhost<Domain.Contacts.ContactObjectProxy>(obj));
			}
			foreach (var obj in source.RegardedProjectIds)
			{
				milestone.RegardedProjects.Add(BuildGhost<Domain.Projects.ProjectObjectProxy>(obj));
			}
			foreach (var obj in source.RegardedRelationships)
			{
				milestone.RegardedRelationships.Add(BuildDomain(obj));
			}
			// Issue and objective builders come from the connection's factory here, so Connection
			// must be set before a domain object is built.
			MilestoneIssueBuilder issueBuilder = Connection.BuilderFactory.GetMilestoneIssueBuilder();
			foreach (var obj in source.Issues)
			{
				milestone.Issues.Add(issueBuilder.BuildDomainObject(obj));
			}
			MilestoneObjectiveBuilder objBuilder = Connection.BuilderFactory.GetMilestoneObjectiveBuilder();
			foreach (var obj in source.Objectives)
			{
				milestone.Objectives.Add(objBuilder.BuildDomainObject(obj));
			}
			// A missing parent id leaves Parent unset, while children are always taken from the
			// list.
			if (!string.IsNullOrEmpty(source.ParentMilestoneId))
			{
				milestone.Parent = BuildGhost<Milestone>(source.ParentMilestoneId);
			}
			foreach(var id in source.ChildrenMilestoneIds)
			{
				milestone.Children.Add(BuildGhost<Milestone>(id));
			}
			milestone.LastModified = BuildModificationInfo(source.LastEditId,source.LastEditDateTime);
			milestone.Created = BuildModificationInfo(source.CreateId,source.CreateDateTime);
			milestone.MarkLoaded();
			return milestone;
		}

		public MilestoneData BuildTransportObject(Milestone source)
		{
			MilestoneData data = new MilestoneData();
			// The Id is copied before the ghost check, so a ghost milestone yields data that
			// carries only its Id and leaves every other field at its default.
			if (source.Id != null)
			{
				data.Id = source.Id.ToString();
			}
			if (source.IsGhost)
			{
				return data;
			}
			data.Name = source.Name;
			data.DueDate = ExtractNullableDateForTransport(source.DueDate);
			data.StartDate = ExtractNullableDateForTransport(source.StartDate);
			data.CompletionDate = ExtractNullableDateForTransport(source.CompletionDate);
			data.TargetValue = source.TargetValue;
			data.Notes = source.Notes;
			// Type, SubType, Priority and Status are dereferenced directly, so a non-ghost
			// milestone must have all four set.
			data.TypeId = source.Type.Id.ToString();
			data.SubTypeId = source.SubType.Id.ToString();
			data.PriorityId = source.Priority.Id.ToString();
			data.StatusId = source.Status.Id.ToString();
			// Each collection becomes a new list built by projection, so the result shares no list
			// with the domain milestone.
			data.RegardedProjectIds = source.RegardedProjects.Select(obj => obj.Id.ToString()).ToList();
			data.RegardedRelationships = source.RegardedRelationships.Select(obj => BuildData(obj)).ToList();
			data.ChildrenMilestoneIds = source.Children.Select(obj => obj.Id.ToString()).ToList();
			data.AssignedToIds = source.AssignedTo.Select(obj => obj.Id.ToString()).ToList();
			data.AssociatedContactIds = source.AssociatedContacts.Select(obj => obj.Id.ToString()).ToList();
			MilestoneIssueBuilder issueBuilder = new MilestoneIssueBuilder();
			data.Issues =source.Issues.Select(obj => issueBuilder.BuildTransportObject(obj)).ToList();
			MilestoneObjectiveBuilder objectiveBuilder = new MilestoneObjectiveBuilder();
			data.Objectives = source.Objectives.Select(obj => objectiveBuilder.BuildTransportObject(obj)).ToList();
			if (source.Parent != null)
			{
				data.ParentMilestoneId = source.Parent.Id.ToString();
			}
			data.UpdateAction = source.PendingAction.ToString();
			return data;
		}

		/// <summary>
		/// Returns null when the date has no value, so a missing DueDate is sent as null; otherwise
		/// it formats the date with GlobalDate.FormatString.
		/// </summary>
		private string ExtractNullableDateForTransport(DateTime? dateTime)
		{
			if (!dateTime.HasValue)
			{
				return null;
			}
			return dateTime.Value.ToString(GlobalDate.FormatString);
		}
	}
}
