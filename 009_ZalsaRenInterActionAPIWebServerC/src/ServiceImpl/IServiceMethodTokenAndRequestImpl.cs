using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl
{
    /// <summary>
    /// Executes a Service Method that accepts only a token and a request.  Overload this object for each transport response object being implemented.
    /// </summary>
    /// <typeparam name="TRequest"></typeparam>
    /// <typeparam name="TResponse"></typeparam>
    public interface IServiceMethodTokenAndRequestImpl<TRequest, TResponse>
        where TRequest : BaseRequest
        where TResponse : BaseResponse
    {
        /// <summary>
        /// Executes the specified Service Method implementation accepting only a Token and a Request.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        TResponse Execute(string token, TRequest request);
    }
}
