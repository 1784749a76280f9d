/*
 * Maps custom entity options to transport data, always requesting results and a total count and
 * passing the two definition flags through to the singular transport fields. Both flags default to
 * false.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class CustomEntityReturnOptions : ReturnOptions<SimpleSortFields, CustomEntityReturnOptionsData>
	{
		public bool IncludeCustomEntityDefinitions { get; set; }
		public bool IncludeCustomEntityFieldDefinitions { get; set; }

		internal override CustomEntityReturnOptionsData BuildTransportReturnFields()
        {
            return new CustomEntityReturnOptionsData
            {
                IncludeQueryResults = true,
                IncludeTotalCount = true,
                SortContext = BuildSortingInfo(),
                IncludeCustomEntityDefinition = IncludeCustomEntityDefinitions,
                IncludeCustomEntityFieldDefinition = IncludeCustomEntityFieldDefinitions,
            };
		}
	}
}
