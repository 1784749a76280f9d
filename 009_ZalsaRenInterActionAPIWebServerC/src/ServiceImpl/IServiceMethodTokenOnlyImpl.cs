using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl
{
    /// <summary>
    /// Executes a Service Method that takes only a token and a request ID.  Overload this class for each service method transport response object.
    /// </summary>
    /// <typeparam name="TResponse"></typeparam>
    public interface IServiceMethodTokenOnlyImpl<TResponse> where TResponse : BaseResponse
    {
        /// <summary>
        /// Executes the specified Service Method implementation, taking only a token and a request ID.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="requestId"></param>
        /// <returns></returns>
        TResponse Execute(string token, string requestId);
    }
}
