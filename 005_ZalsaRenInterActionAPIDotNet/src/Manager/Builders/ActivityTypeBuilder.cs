/*
 * Reads activity types from transport data into domain objects, wrapping the property copies in
 * MarkLoading and MarkLoaded; writing activity types back is not supported.
 */
using System;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class ActivityTypeBuilder : Builder, IActivityTypeBuilder
	{
		#region IBuilder<ActivityTypeData,ActivityType> Members

		public ActivityType BuildDomainObject(ActivityTypeData source)
		{
			ActivityType result = new ActivityType();
			if (!string.IsNullOrEmpty(source.Id))
			{
				result.Id = DomainId.Parse(source.Id);
			}
			result.MarkLoading();
			if (!string.IsNullOrEmpty(source.GroupId))
			{

				// The group is only a placeholder carrying its id; its name and other details are
				// not filled here.
				result.Group = new ActivityTypeGroup { Id = DomainId.Parse(source.GroupId), };
			}
			result.Name = source.Name;
			// Absent flags and the default expiration count become false or 0.
			result.IsUserCreatable = source.IsUserCreatable.GetValueOrDefault();
			result.IsSearchable = source.IsSearchable.GetValueOrDefault();
			result.DefaultExpirationDays = source.DefaultExpirationDays.GetValueOrDefault();
			result.IsWatchable = source.IsWatchable.GetValueOrDefault();
			result.IsExpirationDaysOverridable = source.IsExpirationDaysOverridable.GetValueOrDefault();
			result.DefaultMessageText = source.DefaultMessageText;
			// LinkIndicator is passed to ExtensibleEnum.Parse as it arrives, with no empty-string
			// guard.
			result.LinkIndicator = ExtensibleEnum<ActivityTypeLinkIndicator>.Parse(source.LinkIndicator);
			result.Created = BuildModificationInfo(source.CreateId, source.CreateDateTime);
			result.LastModified = BuildModificationInfo(source.LastEditId, source.LastEditDateTime);
			result.MarkLoaded();
			return result;
		}

		public ActivityTypeData BuildTransportObject(ActivityType source)
		{
			// This builder converts in one direction only; any call here throws
			// NotSupportedException.
			throw new NotSupportedException();
		}

		#endregion
	}
}
