using System;
using System.Reflection;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure
{
    /// <summary>
    /// Reflection helpers the help generators use to fill example objects.
    /// </summary>
    static class ReflectionExtensions
    {
        /// <summary>Sets a public instance property; read-only properties are left alone.</summary>
        public static void SetPropertyValue(this object target, string propertyName, object value)
        {
            PropertyInfo property = target.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
            if (property != null && property.CanWrite)
            {
                property.SetValue(target, value, null);
            }
        }

        public static object InvokeMethod(this object target, string methodName, Type[] parameterTypes, params object[] arguments)
        {
            return target.GetType().GetMethod(methodName, parameterTypes).Invoke(target, arguments);
        }
    }
}
