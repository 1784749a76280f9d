/*
 * Promotes user contacts to firm contacts. Execute validates every id in UserContactIds as a
 * required contact id before parsing any of them. It then converts AddOptions into a hook-up
 * setting and calls the ContactDirector. The response holds the resulting firm contact ids as
 * strings, plus the translated data change management results.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System.Collections.Generic;
    using Translators.Request;
    using Transport.Requests;
    using Transport.Responses;
    using Validators;

    public class PromoteUserContactsToFirmImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<PromoteUserContactsToFirmImpl.Parameters, PromoteUserContactsToFirmResponse>
    {
        public PromoteUserContactsToFirmResponse Execute(string token, Parameters request)
        {
            this.Initialize(token, request.RequestId);

            var validator = new SimpleTranslateValidator();
            // All ids are checked in a first pass, so an invalid id is reported before any parsing
            // or director call. Every entry shares the label userContactId, so a failure does not
            // identify its position.
            foreach (var userContactId in request.UserContactIds)
            {
                validator.ValidateDomainIdArgument(userContactId, "userContactId", Interface.Foundation.Common.DomainId.IdType.Contact, Core.Validators.RequiredIndicator.Required);
            }

            var newContactIds = new List<Interface.Foundation.Common.DomainId>();
            foreach (var userContactId in request.UserContactIds)
            {
                newContactIds.Add(Interface.Foundation.Common.DomainId.Parse(userContactId));
            }

            var hookUp = Translators.Request.ContactAddOptionsTranslator.GetHookUp(request.AddOptions);

            var director = this.RequestContext.Directors.ContactDirector;
            var result = director.PromoteUserContactsToFirm(newContactIds, hookUp);

            var response = new PromoteUserContactsToFirmResponse();
            // This empty list is overwritten at the end by the translated DCMResults.
            response.DataChangeManagementResults = new List<Transport.Objects.DataChangeManagementResultData>();
            response.FirmContactIds = new List<string>();
            // Each firm contact id from the director is converted with ToString, in the order the
            // director returned them.
            foreach (var id in result.FirmContactIds)
            {
                response.FirmContactIds.Add(id.ToString());
            }
            response.DataChangeManagementResults = Core.Translators.ServerObjectTranslator.TranslateToTransportList(result.DCMResults);

            return response;
        }

        public class Parameters : BaseRequest
        {
            public List<string> UserContactIds { get; set; }
            public ContactAddOptionsData AddOptions { get; set; }
        }
    }
}
