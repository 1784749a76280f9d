/*
 * Collects the XML namespaces and data contract names of the transport types as compile-time
 * constants. Most namespace constants in the other classes are aliases of
 * TransportConstants.DefaultNamespace, so they all move with it. Only the literal v1.2, v6.0 and
 * v6.1 strings stand apart, and the two v6.1 constants share one value.
 */
namespace ZalsaRen.InterAction.API.Transport
{
    /// <summary>
    /// Data contract names, namespaces and member order shared by the transport objects.
    /// </summary>
    public static class TransportConstants
    {
        public const int DefaultMessageMemberOrder = 100;
        /// <summary>
        /// As a const, this string is copied into every assembly compiled against it, so a change
        /// takes effect elsewhere only after those assemblies are rebuilt.
        /// </summary>
        public const string DefaultNamespace = "http://www.interaction.com/v1.0/API/Transport";
        public const string TransportNamespace = DefaultNamespace;

        /// <summary>
        /// Each contract name equals its constant's name without the Name suffix, e.g.
        /// ContactReturnOptionsData.
        /// </summary>
        public const string ContactReturnOptionsDataName = "ContactReturnOptionsData";
        public const string ContactSearchCriteriaDataName = "ContactSearchCriteriaData";
        public const string CountryReturnOptionsDataName = "CountryReturnOptionsData";
        public const string ElectronicAddressReturnOptionsDataName = "ElectronicAddressReturnOptionsData";
        public const string ElectronicAddressSearchCriteriaDataName = "ElectronicAddressSearchCriteriaData";
        public const string ElectronicAddressTypeSearchCriteriaDataName = "ElectronicAddressTypeSearchCriteriaData";
        public const string FolderClassSearchCriteriaDataName = "FolderClassSearchCriteriaData";
        public const string FolderReturnOptionsDataName = "FolderReturnOptionsData";
        public const string FolderSearchCriteriaDataName = "FolderSearchCriteriaData";
        public const string FolderTypeSearchCriteriaDataName = "FolderTypeSearchCriteriaData";
        public const string GroupReturnOptionsDataName = "GroupReturnOptionsData";
        public const string GroupSearchCriteriaDataName = "GroupSearchCriteriaData";
        public const string LocationTypeSearchCriteriaDataName = "LocationTypeSearchCriteriaData";
        public const string MilestonePrioritySearchCriteriaDataName = "MilestonePrioritySearchCriteriaData";
        public const string MilestoneReturnOptionsDataName = "MilestoneReturnOptionsData";
        public const string MilestoneSearchCriteriaDataName = "MilestoneSearchCriteriaData";
    }

    public static class Constants
    {
        public const string NamespaceTransport = TransportConstants.DefaultNamespace;
        public const string ContractNamespace = TransportConstants.DefaultNamespace;
        /// <summary>
        /// Written out in full, so it does not follow DefaultNamespace.
        /// </summary>
        public const string ContractNamespaceV12 = "http://www.interaction.com/v1.2/API/Transport";
        public const string NamespaceData = TransportConstants.DefaultNamespace;
        public const string NamespaceData61 = "http://www.interaction.com/v6.1/API/Transport";
    }

    public static class REITransport
    {
        public const string V1Namespace = TransportConstants.DefaultNamespace;
    }

    public static class Namespaces
    {
        public const string API = TransportConstants.DefaultNamespace;
    }

    public static class TransportData
    {
        public static class Constants
        {
            public const string NamespaceData = TransportConstants.DefaultNamespace;
            public const string NamespaceData60 = "http://www.interaction.com/v6.0/API/Transport";
            /// <summary>
            /// Qualified with Transport because inside this nested Constants class a bare Constants
            /// names the class itself, and the constant would then refer to itself.
            /// </summary>
            public const string NamespaceData61 = Transport.Constants.NamespaceData61;
        }
    }
}
