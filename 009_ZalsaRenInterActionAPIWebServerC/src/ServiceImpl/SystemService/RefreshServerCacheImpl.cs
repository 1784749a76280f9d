/*
 * Triggers a refresh of the server cache through the ServerCacheDirector in RequestContext. It
 * reports the outcome as an error code on the response rather than by throwing. The class also
 * overrides InitializeRequest to keep its own CoreRequest and run the compatibility check on it.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class RefreshServerCacheImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<RefreshServerCacheImpl.Request,RefreshServerCacheResponse>
    {
        private CoreRequest m_request;
        /// <summary>
        /// Builds a CoreRequest from the session and request id, stores it in m_request, and passes
        /// it to CheckForCompatibilityProblems.
        /// </summary>
        protected override void InitializeRequest(CoreSession coreSession, string requestId)
        {
            m_request = new CoreRequest(coreSession, requestId);
            CheckForCompatibilityProblems(m_request);
        }

        public RefreshServerCacheResponse Execute(string token, RefreshServerCacheImpl.Request request)
        {
            RefreshServerCacheResponse response = new RefreshServerCacheResponse();

            Initialize(token, request.RequestId);
            var serverCacheDirector = RequestContext.Directors.ServerCacheDirector;
            var result = serverCacheDirector.Refresh();
            // The refresh result maps to an error code as follows: null means caching is off, and
            // a boxed bool true means success. Anything else, including false or a value of
            // another type, is reported as a failure due to error.
            if(result == null)
            {
                response.ErrorCode = Common.ErrorCode.RefreshServerCacheFailedCachingNotOn;
            }
            else if(result is bool && (bool)result == true)
            {
                response.ErrorCode = Common.ErrorCode.Success;
            }
            else
            {
                response.ErrorCode = Common.ErrorCode.RefreshServerCacheFailedDueToError;
            }

            return response;
        }

        /// <summary>
        /// Declared new because it hides an inherited member named Request. It adds no fields
        /// beyond BaseRequest.
        /// </summary>
        public new class Request :
            BaseRequest
        {
        }
    }
}
