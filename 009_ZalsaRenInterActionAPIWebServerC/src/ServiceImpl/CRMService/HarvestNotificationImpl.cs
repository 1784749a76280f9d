/*
 * Triggers harvesting for one notification. After initializing the request context and validating
 * the request, it parses NotificationId as an int. It passes that number to the
 * HarvestNotificationDirector, whose result becomes WithWarnings on the response.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Core.Directors;
    using Core.Exceptions;
    using Core.Validators;
    using Transport.Objects;
    using Transport.Requests;
    using Transport.Responses;
    using Translators.Request;
    using Validators;

    public class HarvestNotificationImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<HarvestNotificationImpl.Parameters, HarvestNotificationResponse>
    {
        public HarvestNotificationResponse Execute(string token, Parameters request)
        {
            var response = new HarvestNotificationResponse();

            this.Initialize(token, request.RequestId);

            var validator = new HarvestNotificationTranslateValidator();
            validator.Validate(request);

            // int.Parse throws on text that is not a 32-bit integer, so the validator above must
            // run before this line.
            var notificationId = int.Parse(request.NotificationId);
            var director = this.RequestContext.Directors.HarvestNotificationDirector;
            response.WithWarnings = director.HarvestNotification(notificationId);

            // Status 200 is set only once the director call has returned.
            response.HttpStatusCode = 200;

            return response;
        }

        public class Parameters : BaseRequest
        {
            public string NotificationId { get; set; }
        }
    }
}
