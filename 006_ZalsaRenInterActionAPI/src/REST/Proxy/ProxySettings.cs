using System.ServiceModel.Channels;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.REST.Proxy
{
	/// <summary>
	/// Exposes members that control the way a proxy calls a service.
	/// </summary>
	public class ProxySettings
	{
		/// <summary>
		/// Gets or sets the base uri for the API REST services
		/// </summary>
		public string ApiRestBaseUri { get; set; }

        /// <summary>
        /// Gets or sets the path to the service, relative to the base uri
        /// </summary>
        public string RelativeServiceUriPath { get; set; }
	}
}
