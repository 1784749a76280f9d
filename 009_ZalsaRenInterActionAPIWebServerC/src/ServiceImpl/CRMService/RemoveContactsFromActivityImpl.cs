/*
 * Removes a set of contacts from one activity. Execute initializes the request context and runs
 * the request validator. It then parses ActivityId and each ContactIds entry into DomainIds and
 * calls the ActivityDirector. The response is created up front and returned empty.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.Directors;
    using Interface.Foundation.Common;
    using Transport.Requests;
    using Transport.Responses;
    using Validators;

    public class RemoveContactsFromActivityImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<RemoveContactsFromActivityImpl.Parameters, RemoveContactsFromActivityResponse>
    {
        public RemoveContactsFromActivityResponse Execute(string token, Parameters request)
        {
            var response = new RemoveContactsFromActivityResponse();
            this.Initialize(token, request.RequestId);

            var validator = new RemoveContactsFromActivityTranslateValidator();
            validator.Validate(request);

            var activityId = DomainId.Parse(request.ActivityId);
            // ContactIds is parsed here without a null check, so the validator above must run
            // first; the parsed ids keep their request order.
            var contactIds = request.ContactIds.Select(id => DomainId.Parse(id)).ToList();
            this.RequestContext.Directors.ActivityDirector.RemoveContactsFromActivity(activityId, contactIds);

            return response;
        }

        public class Parameters : BaseRequest
        {
            public string ActivityId { get; set; }
            public List<string> ContactIds { get; set; }
        }
    }
}
