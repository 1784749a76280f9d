/*
 * Links a set of contacts to one activity. After validation, the activity id and each contact id
 * are parsed into DomainIds and passed together to ActivityDirector.AddContactsToActivity. The
 * response carries no data of its own.
 */
using System.Linq;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddContactsToActivityImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddContactsToActivityImpl.Parameters, AddContactsToActivityResponse>
    {
        public class Parameters : BaseRequest
        {
            public string ActivityId { get; set; }
            public System.Collections.Generic.List<string> ContactIds { get; set; }
        }

        public AddContactsToActivityResponse Execute(string token, Parameters request)
        {
            var response = new AddContactsToActivityResponse();

            this.Initialize(token, request.RequestId);

            AddContactsToActivityTranslateValidator translateValidator = new AddContactsToActivityTranslateValidator();
            translateValidator.Validate(request);

            DomainId activityId = DomainId.Parse(request.ActivityId);

            // ToList parses every id before the director is called, so a parse failure on any id
            // ends the request before the director is reached.
            var idList = request.ContactIds.Select(id => DomainId.Parse(id)).ToList();

            this.RequestContext.Directors.ActivityDirector.AddContactsToActivity(activityId, idList);
            return response;
        }
    }
}
