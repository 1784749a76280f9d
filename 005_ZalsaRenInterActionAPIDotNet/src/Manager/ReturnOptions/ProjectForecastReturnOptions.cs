/*
 * Abstract holder for a raw forecast options object that code in the assembly can reach directly;
 * each build returns that same instance.
 */
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public abstract class ProjectForecastReturnOptions
	{
		internal RawProjectForecastReturnOptions rawProjectReturnOptions = new RawProjectForecastReturnOptions();

		internal RawProjectForecastReturnOptions BuildReturnOptions()
		{
			return rawProjectReturnOptions;
		}
	}
}
