using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl
{
	/// <summary>
	/// A simple request type.
	/// Should be sufficient for most cases.
	/// </summary>
	public class SimpleRequest : BaseRequest
	{
	}
}
