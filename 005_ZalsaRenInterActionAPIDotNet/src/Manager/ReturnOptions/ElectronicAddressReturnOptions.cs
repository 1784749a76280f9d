using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// Class used to specify the return options of any <see cref="ElectronicAddressManager"/> 
    /// "find" operation.
    /// All API call objects can be converted into respective zeus return options
    /// via BuildTransportReturnFields().
    /// </summary>
    public class ElectronicAddressReturnOptions : 
        ReturnOptions<ElectronicAddressSortFields, ElectronicAddressReturnOptionsData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ElectronicAddressReturnOptions"/> class.
        /// </summary>
        public ElectronicAddressReturnOptions()
            : base()
        {
        }

        /// <summary>
        /// Only results, total count and sort order are sent; this type adds no extra include
        /// flags.
        /// </summary>
        internal override ElectronicAddressReturnOptionsData BuildTransportReturnFields()
        {
            ElectronicAddressReturnOptionsData transportReturnFields = 
                new ElectronicAddressReturnOptionsData();

            transportReturnFields.IncludeQueryResults = true;
            transportReturnFields.IncludeTotalCount = true;
            // The sort context comes from the shared base so all find operations sort the same
            // way.
            transportReturnFields.SortContext = BuildSortingInfo();

            return transportReturnFields;
        }
    }
}
