/*
 * Reads typed settings from a NameValueCollection and keeps one process-wide flag whose changes
 * are pushed to subscribers. Every typed getter hands a parser to GetConfigValue. That method
 * returns the caller's default when the collection is null, the key is missing or the text fails
 * to parse, so no getter throws on bad configuration. The flag lives in a static field. Assigning
 * IsPerformanceMeasureFromServer stores the value and then calls every handler added through
 * OnPerformanceMeasureFromServer with it.
 */
using System;
using System.Collections.Specialized;
using System.Threading;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Common
{
    public static class ConfigUtilities
    {
        public delegate void OnPerformanceMeasureFromServerDelegate(bool value);
        
        private static OnPerformanceMeasureFromServerDelegate s_performanceMeasureHandlers;
        
        public static event OnPerformanceMeasureFromServerDelegate OnPerformanceMeasureFromServer
        {
            // Delegate.Combine builds a new delegate rather than changing the old one. The loop
            // retries until no other thread has replaced the field between the read and the
            // compare-exchange, so a handler added at the same moment on another thread is not
            // lost.
            add
            {
                OnPerformanceMeasureFromServerDelegate oldValue;
                OnPerformanceMeasureFromServerDelegate targetValue;
                do
                {
                    oldValue = s_performanceMeasureHandlers;
                    targetValue = (OnPerformanceMeasureFromServerDelegate)Delegate.Combine(oldValue, value);
                }
                while (Interlocked.CompareExchange(ref s_performanceMeasureHandlers, targetValue, oldValue) != oldValue);
            }
            // Uses the same retry loop as add; removing a handler that was never added leaves the
            // handler list as it was.
            remove
            {
                OnPerformanceMeasureFromServerDelegate oldValue;
                OnPerformanceMeasureFromServerDelegate targetValue;
                do
                {
                    oldValue = s_performanceMeasureHandlers;
                    targetValue = (OnPerformanceMeasureFromServerDelegate)Delegate.Remove(oldValue, value);
                }
                while (Interlocked.CompareExchange(ref s_performanceMeasureHandlers, targetValue, oldValue) != oldValue);
            }
        }

        private static bool _isPermormanceMeasureFromServer;
        
        public static string GetConfigString(NameValueCollection config, string key, string defaultVal)
        {
            return GetConfigValue<string>(config, key, defaultVal, s => s);
        }

        public static int GetConfigInt(NameValueCollection config, string key, int defaultVal)
        {
            return GetConfigValue<int>(config, key, defaultVal, Int32.Parse);
        }
        
        public static long GetConfigLong(NameValueCollection config, string key, long defaultVal)
        {
            return GetConfigValue<long>(config, key, defaultVal, Int64.Parse);
        }

        public static bool GetConfigBool(NameValueCollection config, string key, bool defaultVal)
        {
            return GetConfigValue<bool>(config, key, defaultVal, Boolean.Parse);
        }

        /// <summary>
        /// Enum.Parse is called without ignoreCase, so the text must match the member name's case
        /// exactly; any mismatch returns defaultVal.
        /// </summary>
        public static T GetConfigEnum<T>(NameValueCollection config, string key, T defaultVal)
        {
            return GetConfigValue<T>(config, key, defaultVal, ParseEnum<T>);
        }

        public static TimeSpan GetConfigTimeSpan(NameValueCollection config, string key, TimeSpan defaultVal)
        {
            return GetConfigValue<TimeSpan>(config, key, defaultVal, TimeSpan.Parse);
        }

        static T ParseEnum<T>(string strVal)
        {
            return (T)Enum.Parse(typeof(T), strVal);
        }

        /// <summary>
        /// Example: GetConfigInt with the text "abc" and default 5 makes Int32.Parse throw
        /// FormatException, and the catch sets result back to 5. Every exception type is swallowed
        /// the same way, including overflow such as "99999999999" for an int.
        /// </summary>
        static T GetConfigValue<T>(NameValueCollection config, string key, T defaultVal, Func<string, T> parseFunc)
        {
            T result = defaultVal;

            if (config != null)
            {
                string configVal = config.Get(key);
                if (configVal != null && parseFunc != null)
                {
                    try
                    {
                        result = parseFunc(configVal);
                    }
                    catch (Exception)
                    {
                        result = defaultVal;
                    }
                }
            }

            return result;
        }

        public static bool IsPerformanceMeasureFromServer
        {
            get { return _isPermormanceMeasureFromServer; }
            // Handlers run synchronously on the setter's thread, and they run even when the new
            // value equals the old one.
            set
            {
                _isPermormanceMeasureFromServer = value;
                if (s_performanceMeasureHandlers != null)
                {
                    s_performanceMeasureHandlers(_isPermormanceMeasureFromServer);
                }
            }
        }
    }
}
