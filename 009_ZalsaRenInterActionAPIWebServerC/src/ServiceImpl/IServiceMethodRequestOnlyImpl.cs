using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl
{
    /// <summary>
    /// Executes a Service Method that takes only a request object.  Overload this class for each service method transport response object.
    /// </summary>
    /// <typeparam name="TRequest"></typeparam>
    /// <typeparam name="TResponse"></typeparam>
    public interface IServiceMethodRequestOnlyImpl<TRequest, TResponse>
        where TRequest : BaseRequest
        where TResponse : BaseResponse
    {
        /// <summary>
        /// Executes the specified Service Method implementation, taking only a request object as a input.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        TResponse Execute(TRequest request);
    }
}
