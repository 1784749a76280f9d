/*
 * Produces transport options for custom entity field definitions: query results and total count
 * are always on, and sorting is included only if SortContext holds at least one level.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class CustomEntityFieldDefinitionReturnOptions : ReturnOptions<SimpleSortFields, CustomEntityFieldDefinitionReturnOptionsData>
	{
		internal override CustomEntityFieldDefinitionReturnOptionsData BuildTransportReturnFields()
        {
            return new CustomEntityFieldDefinitionReturnOptionsData()
            {
                IncludeQueryResults = true,
                IncludeTotalCount = true,
                SortContext = BuildSortingInfo()
            };
		}
	}
}
