/*
 * Converts activity records between transport data and domain objects. Reading fills an Activity
 * from ActivityData: string ids become DomainIds, related types, users, projects and folders
 * become ghosts built from their ids, enum strings are parsed, and a visibility group is fetched
 * from the server through the connection. Writing turns the domain object back into strings and
 * leaves out ids that are absent. The three-argument read calls the one-argument read first, then
 * replaces ghosts with objects the caller has already loaded.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Transport.Objects;
using ActivityClassType = ZalsaRen.InterAction.API.Common.Enumeration.Data.ActivityClassType;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class ActivityBuilder : Builder, IActivityBuilder
	{
		#region IBuilder<ActivityData,Activity> Members

		public Activity BuildDomainObject(ActivityData activityData)
		{
			Activity activityObj = new Activity();
			// A missing or empty id leaves Id unset instead of reaching DomainId.Parse.
			if (!string.IsNullOrEmpty(activityData.Id))
			{
				activityObj.Id = DomainId.Parse(activityData.Id);
			}
			// Every property below is assigned between MarkLoading and MarkLoaded, the same
			// bracket most of the other builders in this namespace use.
			activityObj.MarkLoading();

			if (activityData.ActivityDateTime != null)
			{
				// DateTime.Parse uses the current culture and throws FormatException on text it
				// cannot read; a null value leaves the property unset.
				activityObj.ActivityDateTime = DateTime.Parse(activityData.ActivityDateTime);
			}
			activityObj.ActivityType = BuildGhost<ActivityType>(activityData.ActivityTypeId);
			activityObj.ActivityTypeGroup = BuildGhost<ActivityTypeGroup>(activityData.ActivityTypeGroupId);
			// Absent nullable flags and counts fall back to false or 0 through GetValueOrDefault.
			activityObj.IsAvailableToClients = activityData.IsAvailableToClients.GetValueOrDefault();
			activityObj.ExpirationDays = activityData.ExpirationDays.GetValueOrDefault();
			activityObj.HasDocuments = activityData.HasDocuments.GetValueOrDefault();
			activityObj.Notes = activityData.Notes;
			if (!string.IsNullOrEmpty(activityData.OriginatorId))
			{
				activityObj.Originator = BuildGhost<User>(activityData.OriginatorId);
			}
			if (activityData.Regarding != null)
			{
				activityObj.Regarding = new ActivityRegarding();
				if (!string.IsNullOrEmpty(activityData.Regarding.RegardingType))
					activityObj.Regarding.RegardingType = ExtensibleEnum<ActivityRegardingTypeIndicator>.Parse(activityData.Regarding.RegardingType);

				activityObj.Regarding.Project = BuildGhost<ProjectObjectProxy>(activityData.Regarding.ProjectId);
				activityObj.Regarding.Folder = BuildGhost<Folder>(activityData.Regarding.FolderId);
			}
			activityObj.Summary = activityData.Summary;
			if (activityData.AccessRights != null)
			{
				var ar = new ActivityAccessRights();
				var arData = activityData.AccessRights;
				if (!string.IsNullOrEmpty(arData.RestrictEditIndicator))
				{
					// Enum names are matched ignoring case here; a name that is not a member of
					// the enum throws ArgumentException.
					ar.RestrictEditIndicator = (ActivityRestrictEditIndicator)Enum.Parse(typeof(ActivityRestrictEditIndicator), arData.RestrictEditIndicator, true);
				}
				if (!string.IsNullOrEmpty(arData.Visibility))
				{
					ar.Visibility = (ActivityVisibilityIndicator)Enum.Parse(typeof(ActivityVisibilityIndicator), arData.Visibility, true);
				}
				if (!string.IsNullOrEmpty(arData.VisibilityGroupId))
				{
					DomainId groupId = null;
					// An id that fails to parse is skipped without error, and the group is set
					// only when the server search returns exactly one match; zero or several
					// matches leave VisibilityGroup null.
					if (DomainId.TryParse(arData.VisibilityGroupId, out groupId))
					{
						var groups = Connection.Groups.FindGroups(new GroupSearchCriteria { Id = groupId });
						if (groups.Count == 1)
						{
							ar.VisibilityGroup = groups[0];
						}
					}
				}
				ar.CanDelete = arData.CanDelete.GetValueOrDefault();
				ar.CanEdit = arData.CanEdit.GetValueOrDefault();
				activityObj.AccessRights = ar;
			}

			activityObj.Created = BuildModificationInfo(activityData.CreateId, activityData.CreateDateTime);
			activityObj.LastModified = BuildModificationInfo(activityData.LastEditId, activityData.LastEditDateTime);

			// Unlike the access-right enums above, this parse and the next one are case-sensitive.
			if (!string.IsNullOrEmpty(activityData.LinkStateIndicator))
				activityObj.LinkStateIndicator = (AppointmentLinkStateIndicator)Enum.Parse(typeof(AppointmentLinkStateIndicator), activityData.LinkStateIndicator);

			if (!string.IsNullOrEmpty(activityData.ExtendedClassIndicator))
				activityObj.ExtendedClassIndicator = (ActivityClassType)Enum.Parse(typeof(ActivityClassType), activityData.ExtendedClassIndicator);

			activityObj.MarkLoaded();
			return activityObj;
		}

		/// <summary>
		/// Ids are written only when both the reference and its Id exist, so a related object
		/// without an id is sent as a missing id rather than causing an error.
		/// </summary>
		public virtual ActivityData BuildTransportObject(Activity source)
		{
			var result = new ActivityData();
			if (source.Id != null)
			{
				result.Id = source.Id.ToString();
			}
			if (source.ActivityDateTime != null)
			{
				// The date passes through GlobalDateTime.CreateUnspecifiedDateTime before it is
				// turned into a string.
				result.ActivityDateTime = GlobalDateTime.CreateUnspecifiedDateTime(source.ActivityDateTime.Value).ToString();
			}
			if (source.ActivityType != null && source.ActivityType.Id != null)
			{
				result.ActivityTypeId = source.ActivityType.Id.ToString();
			}
			if (source.ActivityTypeGroup != null && source.ActivityTypeGroup.Id != null)
			{
				result.ActivityTypeGroupId = source.ActivityTypeGroup.Id.ToString();
			}
			result.IsAvailableToClients = source.IsAvailableToClients;
			result.ExpirationDays = source.ExpirationDays;
			result.HasDocuments = source.HasDocuments;
			result.Notes = source.Notes;
			if (source.Originator != null && source.Originator.Id != null)
			{
				result.OriginatorId = source.Originator.Id.ToString();
			}
			if (source.Regarding != null)
			{
				result.Regarding = new ActivityRegardingData();
				result.Regarding.RegardingType = source.Regarding.RegardingType.ToString();
				if (source.Regarding.Project != null && source.Regarding.Project.Id != null)
				{
					result.Regarding.ProjectId = source.Regarding.Project.Id.ToString();
				}
				if (source.Regarding.Folder != null && source.Regarding.Folder.Id != null)
				{
					result.Regarding.FolderId = source.Regarding.Folder.Id.ToString();
				}
			}
			result.Summary = source.Summary;
			if (source.AccessRights != null)
			{
				var ar = new ActivityAccessRightsData();
				var arDomain = source.AccessRights;
				ar.RestrictEditIndicator = arDomain.RestrictEditIndicator.ToString();
				ar.Visibility = arDomain.Visibility.ToString();
				if (arDomain.VisibilityGroup != null && arDomain.VisibilityGroup.Id != null)
				{
					ar.VisibilityGroupId = arDomain.VisibilityGroup.Id.ToString();
				}
				ar.CanDelete = arDomain.CanDelete;
				ar.CanEdit = arDomain.CanEdit;
				result.AccessRights = ar;
			}

			// The domain object's PendingAction travels as UpdateAction in string form.
			result.UpdateAction = source.PendingAction.ToString();

			return result;
		}

		/// <summary>
		/// Like the single-argument overload, but swaps the project and originator ghosts for
		/// preloaded objects when their ids appear in the dictionaries. Regarding may be null,
		/// in which case no project is swapped in.
		/// </summary>
		public Activity BuildDomainObject(ActivityData activityData, Dictionary<DomainId, Project> projects, Dictionary<DomainId, User> originators)
		{
			// Ids are parsed up front from the raw strings so they can serve as dictionary keys
			// once the activity is built.
			DomainId projectId = null;
			DomainId originatorId = null;
			if (activityData.Regarding != null && !string.IsNullOrEmpty(activityData.Regarding.ProjectId))
				projectId = DomainId.Parse(activityData.Regarding.ProjectId);
			if (!string.IsNullOrEmpty(activityData.OriginatorId))
				originatorId = DomainId.Parse(activityData.OriginatorId);
			Activity activityObj = BuildDomainObject(activityData);
			// Loading is reopened because the one-argument build has already called MarkLoaded;
			// the swaps below happen inside a fresh loading bracket.
			activityObj.MarkLoading();
			// projectId is set only when Regarding was present, so Regarding on the built activity
			// is non-null here. When projects holds an entry for the parsed id, that preloaded
			// Project replaces the ghost; an id not in the dictionary keeps the ghost.
			if (projectId != null && projects.Count > 0 && projects.ContainsKey(projectId))
				activityObj.Regarding.Project = projects[projectId];

			if (originatorId != null && originators.Count > 0 && originators.ContainsKey(originatorId))
				activityObj.Originator = originators[originatorId];
			activityObj.MarkLoaded();
			return activityObj;
		}
		#endregion
	}
}
