/*
 * Builds the transport options for address queries: query results and total count are always
 * requested, and only the sort order comes from the caller, through the base class's
 * BuildSortingInfo.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class AddressReturnOptions : ReturnOptions<AddressSortFields, AddressReturnOptionsData>
	{
		internal override AddressReturnOptionsData BuildTransportReturnFields()
		{
			var ret = new AddressReturnOptionsData
			{
				IncludeQueryResults = true,
				IncludeTotalCount = true,
				SortContext = BuildSortingInfo()
			};

			return ret;
		}
	}
}
