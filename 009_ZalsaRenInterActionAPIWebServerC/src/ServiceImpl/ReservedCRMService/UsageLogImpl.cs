/*
 * Records usage log entries. After the request context is set up and the request validated, the
 * entries are translated into UsageLogModels and added through the usage director, which returns
 * the batch id placed on the response.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
    public class UsageLogImpl
        : BaseServiceImpl,
            IServiceMethodTokenAndRequestImpl<UsageLogImpl.Parameters, UsageResponse>
    {
        public class Parameters : BaseRequest
        {
            public UsageEntriesData UsageEntries { get ; set ; }
        }

        public UsageResponse Execute(string token, Parameters request)
        {
            var response = new UsageResponse();

            Initialize(token, request.RequestId);

            // Validate the usage log
            var validator = new AddUsageLogTranslateValidator();
            validator.Validate(request);

            UsageDirector usageLogDirector = RequestContext.Directors.UsageDirector;

            // Add the usage entries
            List<UsageLogModel> newUsageModels = new UsageDataTranslator().TranslateToModels(request.UsageEntries);
            // The request's own BatchId is passed along with the models, and the response takes
            // whatever batch id the director returns.
            response.BatchId = usageLogDirector.AddUsageLogEntries(newUsageModels, request.UsageEntries.BatchId);
            // 201 is set only after the entries have been added.
            response.HttpStatusCode = 201;

            return response;
        }
    }
}
