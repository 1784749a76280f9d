namespace ZalsaRen.InterAction.API.ServiceInfrastructure
{
    /// <summary>
    /// Basic way of enabling or disabling tracking of time for all services of the server.
    /// </summary>
    static class PerformanceHelper
    {
        /// <summary>
        /// Response header names under which the measured times are reported.
        /// </summary>
        public static class HeaderKeys
        {
            public const string SerializationKey = "X-LN-IA-API-SERIALIZATION-TIME";
            public const string DeserializationKey = "X-LN-IA-API-DESERIALIZATION-TIME";
            public const string TotalTimeKey = "X-LN-IA-API-TOTAL-TIME";
        }
        /// <summary>
        /// Being a const, this is compiled into every caller, so changing it requires a rebuild.
        /// </summary>
        public const bool PerformanceTraceEnabled = true;
    }
}
