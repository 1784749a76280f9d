// Stand-ins for small helpers of the foundation library (Interface.Foundation.Common): the per-process
// cache, a sortable binding list, app-setting and reflection helpers, the local address finder,
// the model base and the session base.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace Interface.Foundation.Common
{
    /// <summary>One cache per key and value type, shared by the process.</summary>
    public class CustomCache<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public static readonly CustomCache<TKey, TValue> Instance = new CustomCache<TKey, TValue>();

        public void Flush()
        {
            Clear();
        }

        public List<TValue> GetValues()
        {
            return new List<TValue>(Values);
        }
    }

    public class SortableBindingList<T> : BindingList<T>
    {
        /// <summary>Sorts the items by the named property.</summary>
        public void Sort(string property, ListSortDirection direction)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(typeof(T))[property];
            List<T> items = direction == ListSortDirection.Ascending
                ? Items.OrderBy(item => descriptor.GetValue(item)).ToList()
                : Items.OrderByDescending(item => descriptor.GetValue(item)).ToList();
            RaiseListChangedEvents = false;
            Clear();
            foreach (T item in items)
            {
                Add(item);
            }
            RaiseListChangedEvents = true;
            ResetBindings();
        }
    }

    public static class ConfigurationTools
    {
        public static string GetStringValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        public static bool GetBoolValueWithDefault(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetStringValue(key), out value) ? value : defaultValue;
        }
    }

    public static class ReflectionTools
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private const BindingFlags AnyStatic = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Reads a property (public or not) of an object.</summary>
        public static object GetPropertyValue(object target, string propertyName)
        {
            return target.GetType().GetProperty(propertyName, AnyInstance).GetValue(target, null);
        }

        public static object GetStaticFieldValue(Type type, string fieldName)
        {
            return type.GetField(fieldName, AnyStatic).GetValue(null);
        }
    }

    /// <summary>The addresses of this machine other than loopback.</summary>
    public class NonLoopbackIPAddress
    {
        public NonLoopbackIPAddress()
        {
            List<IPAddress> addresses = new List<IPAddress>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                addresses.AddRange(nic.GetIPProperties().UnicastAddresses.Select(a => a.Address).Where(a => !IPAddress.IsLoopback(a)));
            }
            IPAddress v4 = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            PrimaryIPv4Address = v4 == null ? string.Empty : v4.ToString();
            PrimaryIPAddress = v4 != null ? PrimaryIPv4Address : addresses.Count > 0 ? addresses[0].ToString() : string.Empty;
        }

        public string PrimaryIPAddress { get; private set; }

        public string PrimaryIPv4Address { get; private set; }
    }

    /// <summary>Base of the core's models.</summary>
    public abstract class ModelObject<T>
    {
        public T Id { get; set; }
    }
}

namespace Interface.Foundation.Common.Session
{
    /// <summary>Base of a user session; the core opens it with a name and password.</summary>
    public abstract class BaseSession
    {
        public abstract void OpenSession(string userName, string password);
    }
}
