using System.Configuration;

namespace ZalsaRen.InterAction.API.DotNet.Configuration
{
    public static class LazyLoadStrategy
    {
        /// <summary>
        /// Used to retrieve the LazyLoadStrategy app.config setting value.
        /// </summary>
        /// <returns>Returns the value specified to the LazyLoadStrategy app.config setting.</returns>
        public static string GetCurrentLazyLoadStrategyValue()
        {
            // Returns null when the setting is missing; compare the result with LazyLoadOn or
            // LazyLoadOff.
            return ConfigurationManager.AppSettings["LazyLoadStrategy"];
        }

        public static readonly string LazyLoadOn = "On";

        public static readonly string LazyLoadOff = "Off";
    }
}
