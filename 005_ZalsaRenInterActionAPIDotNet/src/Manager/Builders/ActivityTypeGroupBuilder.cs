/*
 * Reads an activity type group's id, name, and creation and edit details from transport data.
 * Unlike the activity and activity type builders, it does not wrap the copy in MarkLoading and
 * MarkLoaded.
 */
using System;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class ActivityTypeGroupBuilder : Builder, IActivityTypeGroupBuilder
	{
		#region IBuilder<ActivityTypeGroupData,ActivityTypeGroup> Members

		public ActivityTypeGroup BuildDomainObject(ActivityTypeGroupData source)
		{
			ActivityTypeGroup result = new ActivityTypeGroup();
			if (!string.IsNullOrEmpty(source.Id))
			{
				result.Id = DomainId.Parse(source.Id);
			}
			result.Name = source.Name;
			result.Created = BuildModificationInfo(source.CreateId, source.CreateDateTime);
			result.LastModified = BuildModificationInfo(source.LastEditId, source.LastEditDateTime);
			return result;
		}

		public ActivityTypeGroupData BuildTransportObject(ActivityTypeGroup source)
		{
			// Groups are read-only here: converting back always throws NotSupportedException.
			throw new NotSupportedException();
		}

		#endregion
	}
}
