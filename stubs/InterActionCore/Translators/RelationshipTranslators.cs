// Stands in for the core's relationship translators (ZalsaRen.InterAction.API.Core.Translators): relationship,
// relationship type and strength range set models to their 008 transport objects; and its DynamicTranslator,
// which fills a model's plain members (text, numbers, flags, ids, enumerations) from the same-named members
// of a transport object that are set, leaving the model's defaults for the rest.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static RelationshipTypeData Translate(RelationshipTypeModel model)
        {
            RelationshipTypeData data = Map<RelationshipTypeData>(model);
            data.PermissionGrouping = TranslateGrouping(model.PermissionGroupId);
            // the stand-in calculates no strengths: no range set for them (id 0)
            data.CalculatedStrengthRangeSetId = "0";
            return data;
        }

        /// <summary>The users a group id names: every user when there is none.</summary>
        internal static UserGroupingData TranslateGrouping(DomainId groupId)
        {
            return groupId == null
                ? new UserGroupingData { Type = Common.Enumeration.UserGroupingType.AllUsers.ToString() }
                : new UserGroupingData { Type = Common.Enumeration.UserGroupingType.Group.ToString(), EntityId = groupId.ToString() };
        }

        public static List<RelationshipData> TranslateToTransportList(List<RelationshipModel> models) => MapList<RelationshipData>(models);
    }

    public class RelationshipStrengthRangeSetTranslator
    {
        public List<TData> TranslateToTransportList<TModel, TData>(IEnumerable<TModel> models) where TData : class
        {
            return ServerObjectTranslator.MapList<TData>(models);
        }
    }

    public class DynamicTranslator
    {
        public T TranslateToModel<T>(object data) where T : new()
        {
            if (data == null)
            {
                return default(T);
            }
            var model = new T();
            foreach (PropertyInfo target in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                PropertyInfo source = data.GetType().GetProperty(target.Name);
                object value = source?.GetValue(data, null);
                System.Type type = System.Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType;
                if (value != null && (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DomainId)))
                {
                    target.SetValue(model, type == typeof(DomainId) ? DomainId.Parse(value.ToString())
                        : type.IsEnum ? System.Enum.Parse(type, value.ToString(), true)
                        : System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture), null);
                }
            }
            return model;
        }
    }
}
