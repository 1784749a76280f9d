/*
 * Returns log configuration entries that match optional search criteria, without taking a token.
 * It makes sure criteria exist, wraps them in a LogConfigurationSearchCriteriaModel, and queries
 * the shared LogConfigurationDirector.Instance. The entries are then translated into the response.
 * Initialize is not called, so RequestContext is not used.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.UnauthenticatedService
{
    public class FindLogConfigurationImpl : BaseServiceImpl, IServiceMethodRequestOnlyImpl<FindLogConfigurationImpl.Parameters, FindLogConfigurationResponse>
    {
        public FindLogConfigurationResponse Execute(Parameters request)
        {
            // A null SearchCriteria is replaced on the caller's request object itself with an
            // empty criteria object. This means the model constructor always gets a non-null
            // argument.
            if (request.SearchCriteria == null)
            {
                request.SearchCriteria = new LogConfigurationSearchCriteriaData();
            }
            var log = new IALog();
            LogConfigurationSearchCriteriaModel searchCriterialModel = new LogConfigurationSearchCriteriaModel(request.SearchCriteria);
            // The director comes from the static Instance rather than from a per-request context.
            List<LogConfigurationDirector.LogConfigurationModel> logConfigEntries = LogConfigurationDirector.Instance.FindLogConfigEntries(searchCriterialModel);
            List<LogConfigurationData> response = ServerObjectTranslator.TranslateToTransportList(logConfigEntries);
            return new FindLogConfigurationResponse() { LogConfigEntries = response};
        }

        public class Parameters : BaseRequest
        {
            public LogConfigurationSearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
