// Stands in for the core's activity type and group translation (ServerObjectTranslator): 008 data to the
// model for an add or update, and models back to transport objects.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        /// <summary>An add takes no id from the data; an update keeps it.</summary>
        public static ActivityTypeModel Translate(ActivityTypeData data, ActionType action)
        {
            return new ActivityTypeModel
            {
                Id = action == ActionType.Add || string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id),
                GroupId = string.IsNullOrEmpty(data.GroupId) ? null : DomainId.Parse(data.GroupId),
                Name = data.Name,
                IsUserCreatable = data.IsUserCreatable,
                IsSearchable = data.IsSearchable,
                IsWatchable = data.IsWatchable,
                DefaultExpirationDays = data.DefaultExpirationDays,
                DefaultMessageText = data.DefaultMessageText,
                LinkIndicator = string.IsNullOrEmpty(data.LinkIndicator) ? null : (Common.Enumeration.Data.ActivityTypeLinkIndicator?)System.Enum.Parse(typeof(Common.Enumeration.Data.ActivityTypeLinkIndicator), data.LinkIndicator, true)
            };
        }

        public static List<ActivityTypeData> Translate(List<ActivityTypeModel> models)
        {
            return models.Select(t => new ActivityTypeData
            {
                Id = t.Id.ToString(),
                GroupId = t.GroupId?.ToString(),
                Name = t.Name,
                IsUserCreatable = t.IsUserCreatable,
                IsSearchable = t.IsSearchable,
                IsWatchable = t.IsWatchable,
                DefaultExpirationDays = t.DefaultExpirationDays,
                DefaultMessageText = t.DefaultMessageText,
                LinkIndicator = (t.LinkIndicator ?? Common.Enumeration.Data.ActivityTypeLinkIndicator.CannotBeLinkedToAnAppointment).ToString(),
                CreateId = t.CreateId?.ToString(),
                CreateDateTime = t.CreateDateTime.HasValue ? new GlobalDateTime(t.CreateDateTime.Value).ToString() : null,
                LastEditId = t.LastEditId?.ToString(),
                LastEditDateTime = t.LastEditDateTime.HasValue ? new GlobalDateTime(t.LastEditDateTime.Value).ToString() : null
            }).ToList();
        }

        public static ActivityTypeGroupModel Translate(ActivityTypeGroupData data, ActionType action)
        {
            return new ActivityTypeGroupModel { Id = action == ActionType.Add || string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id), Name = data.Name };
        }

        public static List<ActivityTypeGroupData> Translate(List<ActivityTypeGroupModel> models)
        {
            return models.Select(g => new ActivityTypeGroupData
            {
                Id = g.Id.ToString(),
                Name = g.Name,
                CreateId = g.CreateId?.ToString(),
                CreateDateTime = g.CreateDateTime.HasValue ? new GlobalDateTime(g.CreateDateTime.Value).ToString() : null,
                LastEditId = g.LastEditId?.ToString(),
                LastEditDateTime = g.LastEditDateTime.HasValue ? new GlobalDateTime(g.LastEditDateTime.Value).ToString() : null
            }).ToList();
        }
    }
}
