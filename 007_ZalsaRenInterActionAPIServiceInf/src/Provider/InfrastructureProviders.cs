namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Provider
{
    using Interface.Foundation.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Core.Directors;
    using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider.Interfaces;

    /// <summary>
    /// The infrastructure providers.
    /// </summary>
    public static class InfrastructureProviders
    {
        /// <summary>
        /// Gets or sets the smtp capabilities provider.
        /// </summary>
        public static IErrorNotify SmtpCapabilitiesProvider { internal get; set; }

        /// <summary>Gets or sets the get app default </summary>
        public static GetAppDefaultValue GetAppDefault { get; set; }

        /// <summary> gets or sets the app default director </summary>
        public static ApplicationDefaultDirector AppDefaultDirector { get; set; }

        /// <summary>get app default value</summary>
        /// <param name="appDefaultId">Application default Id</param>
        /// <param name="throwExceptionIfNull">Throw exception if value is null</param>
        public delegate string GetAppDefaultValue(DomainId appDefaultId, bool throwExceptionIfNull);
    }
}
