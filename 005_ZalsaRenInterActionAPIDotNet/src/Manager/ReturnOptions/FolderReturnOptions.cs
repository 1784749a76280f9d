using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// Controls what fields are returned when performing a folder query.
    /// </summary>
    public class FolderReturnOptions : ReturnOptions<FolderSortFields, FolderReturnOptionsData>
    {
        /// <summary>
        /// Converts a list of ReturnOptions.SortFields to a FolderReturnOptionsData.
        /// </summary>
        /// <returns>A FolderReturnOptionsData.</returns>
        internal override FolderReturnOptionsData BuildTransportReturnFields()
        {
            // A new transport object is built on each call, so repeated builds never share state.
            FolderReturnOptionsData data = new FolderReturnOptionsData();
            // Query results and the total count are always requested; callers cannot turn them off
            // through these options.
            data.IncludeQueryResults = true;
            data.IncludeTotalCount = true;
            // Sorting comes from the base class's sort fields, so an empty sort list yields
            // whatever BuildSortingInfo produces for none.
            data.SortContext = BuildSortingInfo();
            // The three optional flags are copied as they are set at build time; later property
            // changes do not affect data already built.
            data.IncludeAdditionalFieldDefinitions = IncludeAdditionalFieldDefinitions;
            data.IncludeDataChangeManagementConfiguration = IncludeDataChangeManagementConfiguration;
            data.IncludeFlagDescriptions = IncludeFlagDescriptions;
            return data;
        }

        /// <summary>
        /// Indicates whether the user wants the additional field definitions returned from the server.
        ///
        /// Will include additional field definitions if set to true. Otherwise, it will not include additional field definitions.
        /// IMPORTANT: Setting this property to true, requires using the FolderManager.ListFolderQueryResults() method.
        /// </summary>
        public bool IncludeAdditionalFieldDefinitions { get; set; }

        /// <summary>
        /// Indicates whether the user wants the Data Change Management configuration for folders in place.
        ///
        /// This controls whether querying folders will return the Data Change Management configuration.
        /// IMPORTANT: Setting this property to true, requires using the FolderManager.ListFolderQueryResults() method.
        /// </summary>
        public bool IncludeDataChangeManagementConfiguration { get; set; }

        /// <summary>
        /// Indicates whether the user wants the flag descriptions returned from the server.
        /// </summary>
        public bool IncludeFlagDescriptions { get; set; }
    }
}
