using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// <see cref="ReturnOptions"/> class containing implementation for retrieving Country 
    /// and CountryState data.
    /// </summary>
    public class CountryReturnOptions: ReturnOptions<SimpleSortFields, CountryReturnOptionsData>
    {
        /// <summary>
        /// Query results and the total count are always requested, whatever the caller sets.
        /// </summary>
        internal override CountryReturnOptionsData BuildTransportReturnFields()
        {
            CountryReturnOptionsData transportReturnOptions = new CountryReturnOptionsData();

            transportReturnOptions.IncludeQueryResults = true;
            transportReturnOptions.IncludeTotalCount = true;
            transportReturnOptions.SortContext = BuildSortingInfo();
            // States come back only when IncludeStates is true; it defaults to false.
            transportReturnOptions.IncludeStates = this.IncludeStates;

            return transportReturnOptions;
        }

        #region public properties

        /// <summary>
        /// A flag indicating whether or not to retrieve the CountryStates for the find operation.
        /// </summary>
        /// <remarks>
        /// <para>Default value for this property is false.</para>
        /// <para>When this property is true, the IncludeQueryResults property will default to true as well.</para>
        /// </remarks>
        public bool IncludeStates { get; set; }

        #endregion

        #region public Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CountryReturnOptions"/> class.
        /// </summary>
        public CountryReturnOptions()
        {
        }

        #endregion

    }
}
