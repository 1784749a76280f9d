// Stands in for the core's ServerObjectTranslator (ZalsaRen.InterAction.API.Core.Translators): copies a
// core model into its 008 transport class and back, member (property or field) by member of the same name. Ids travel as
// DomainId text, enumerations as their names, dates as round-trip text; nested models and lists are
// copied the same way. Each area adds its typed overloads to this partial class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        internal static TTarget Map<TTarget>(object source) where TTarget : class
        {
            return (TTarget)Convert(source, typeof(TTarget));
        }

        /// <summary>Copies the same-named members of source into target (a model's X into a transport's XData where
        /// the transport has no X, as the contact's FirmContactExtended travels in FirmContactExtendedData).</summary>
        internal static void CopyInto(object source, object target)
        {
            if (source == null)
            {
                return;
            }
            // Transport objects such as LogEntryData carry public fields rather than properties.
            var members = source.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => Tuple.Create(p.Name, (Func<object>)(() => p.GetValue(source, null))))
                .Concat(source.GetType().GetFields().Where(f => !f.IsStatic).Select(f => Tuple.Create(f.Name, (Func<object>)(() => f.GetValue(source)))));
            foreach (var member in members)
            {
                var targetProperty = target.GetType().GetProperty(member.Item1) ?? target.GetType().GetProperty(member.Item1 + "Data");
                // and some (ProjectRoleData.Id) are written to fields
                var targetField = targetProperty == null ? target.GetType().GetField(member.Item1) : null;
                if (targetProperty != null && targetProperty.CanWrite)
                {
                    targetProperty.SetValue(target, Convert(member.Item2(), targetProperty.PropertyType), null);
                }
                else if (targetField != null && !targetField.IsStatic && !targetField.IsInitOnly)
                {
                    targetField.SetValue(target, Convert(member.Item2(), targetField.FieldType));
                }
            }
        }

        internal static List<TTarget> MapList<TTarget>(IEnumerable source) where TTarget : class
        {
            return source == null ? null : source.Cast<object>().Select(Map<TTarget>).ToList();
        }

        private static object Convert(object value, Type targetType)
        {
            Type underlying = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (value == null || (value is string && ((string)value).Length == 0 && underlying != typeof(string)))
            {
                return targetType.IsValueType && Nullable.GetUnderlyingType(targetType) == null ? Activator.CreateInstance(targetType) : null;
            }
            if (underlying.IsInstanceOfType(value))
            {
                return value;
            }
            if (underlying == typeof(string))
            {
                return value is DateTime ? ((DateTime)value).ToString("o", CultureInfo.InvariantCulture) : value.ToString();
            }
            var text = value as string;
            if (text != null)
            {
                var parse = underlying.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
                if (parse != null && !underlying.IsPrimitive && underlying != typeof(DateTime))
                {
                    return parse.Invoke(null, new object[] { text });
                }
                if (underlying.IsEnum)
                {
                    return Enum.Parse(underlying, text, true);
                }
                if (underlying == typeof(DateTime))
                {
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                }
                return System.Convert.ChangeType(text, underlying, CultureInfo.InvariantCulture);
            }
            if (underlying.IsEnum)
            {
                return Enum.ToObject(underlying, value);
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
            {
                return System.Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            }
            if (value is IEnumerable && underlying.IsGenericType)
            {
                Type elementType = underlying.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (object item in (IEnumerable)value)
                {
                    list.Add(Convert(item, elementType));
                }
                return list;
            }
            object target = Activator.CreateInstance(underlying);
            CopyInto(value, target);
            return target;
        }
    }
}
