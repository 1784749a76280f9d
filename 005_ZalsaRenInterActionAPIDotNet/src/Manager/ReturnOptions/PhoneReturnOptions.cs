using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// Class used to specify the return options of any <see cref="PhoneManager"/> "find" operation.
    /// All API call objects can be converted into respective zeus return options via BuildTransportReturnFields().
    /// </summary>
    public class PhoneReturnOptions : ReturnOptions<PhoneSortFields, PhoneReturnOptionsData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PhoneReturnOptions"/> class.
        /// </summary>
        public PhoneReturnOptions()
            : base()
        {
        }

        /// <summary>
        /// Builds the zeus request data object from the client return options.
        /// </summary>
        /// <returns>A zeus PhoneReturnOptionsData object.</returns>
        internal override PhoneReturnOptionsData BuildTransportReturnFields()
        {
            // Phones add no include flags; only results, the total count and the sort order are
            // sent.
            PhoneReturnOptionsData transportReturnFields = new PhoneReturnOptionsData();

            transportReturnFields.IncludeQueryResults = true;
            transportReturnFields.IncludeTotalCount = true;
            transportReturnFields.SortContext = BuildSortingInfo();

            return transportReturnFields;
        }
    }
}
