/*
 * Holds one raw forecast options object, created with this instance, and returns that same object
 * from every BuildReturnOptions call.
 */
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class OpportunityForecastReturnOptions
	{
		private RawProjectForecastReturnOptions m_RawProjectReturnOptions = new RawProjectForecastReturnOptions();

		internal RawProjectForecastReturnOptions BuildReturnOptions()
		{
			return m_RawProjectReturnOptions;
		}
	}
}
