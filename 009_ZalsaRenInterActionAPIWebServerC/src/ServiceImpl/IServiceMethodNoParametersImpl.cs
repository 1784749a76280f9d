using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl
{
    /// <summary>
    /// Executes a Service Method that takes no input parameters.  Overload this class for each service method transport response object.
    /// </summary>
    /// <typeparam name="TResponse"></typeparam>
    public interface IServiceMethodNoParametersImpl<TResponse> where TResponse : BaseResponse
    {
        /// <summary>
        /// Executes the specified Service Method implementation, taking no input parameters.
        /// </summary>
        /// <returns></returns>
        TResponse Execute();
    }
}
