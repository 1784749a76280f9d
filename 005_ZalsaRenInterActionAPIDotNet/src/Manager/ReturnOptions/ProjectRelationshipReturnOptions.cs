/*
 * Builds project relationship transport options with query results, total count and related
 * projects always requested; the caller controls only the sort order, through SortContext.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class ProjectRelationshipReturnOptions : ReturnOptions<ProjectRelationshipSortFields, ProjectRelationshipReturnOptionsData>
	{
		internal override ProjectRelationshipReturnOptionsData BuildTransportReturnFields()
		{
			ProjectRelationshipReturnOptionsData returnOptions = new ProjectRelationshipReturnOptionsData();
			returnOptions.IncludeQueryResults = true;
            returnOptions.IncludeTotalCount = true;
			returnOptions.SortContext = BuildSortingInfo();
			returnOptions.IncludeRelatedProjects = true;

			return returnOptions;
		}
	}
}
