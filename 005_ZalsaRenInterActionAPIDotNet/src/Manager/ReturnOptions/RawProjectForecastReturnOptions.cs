/*
 * Internal options whose sort fields are plain strings; building copies only the sort levels into
 * the forecast transport data, or null when there are none.
 */
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	internal class RawProjectForecastReturnOptions : ReturnOptions<string, ProjectForecastReturnOptionsData>
	{
		internal override ProjectForecastReturnOptionsData BuildTransportReturnFields()
		{
			ProjectForecastReturnOptionsData projectForecastReturnOptions = new ProjectForecastReturnOptionsData();
			projectForecastReturnOptions.SortContext = BuildSortingInfo();

			return projectForecastReturnOptions;
		}
	}
}
