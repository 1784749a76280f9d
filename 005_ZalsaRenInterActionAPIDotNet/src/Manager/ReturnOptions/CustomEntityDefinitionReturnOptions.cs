/*
 * Requests custom entity definitions with query results and a total count, using the sort levels
 * from SortContext, which become null when none were added.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class CustomEntityDefinitionReturnOptions : ReturnOptions<SimpleSortFields, CustomEntityDefinitionReturnOptionsData>
	{
		internal override CustomEntityDefinitionReturnOptionsData BuildTransportReturnFields()
        {
            return new CustomEntityDefinitionReturnOptionsData()
            {
                IncludeQueryResults = true,
                IncludeTotalCount = true,
                SortContext = BuildSortingInfo()
            };
		}
	}
}
