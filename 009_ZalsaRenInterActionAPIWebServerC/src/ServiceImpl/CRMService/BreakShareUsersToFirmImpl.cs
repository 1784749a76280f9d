/*
 * Runs the contact director's BreakShareUsersToFirm operation for a list of user contact ids and
 * returns the affected ids with the data change results. Execute works in a fixed order: it
 * initializes the request, checks every incoming id string as a required contact id, and parses
 * them. It then translates the add options into a hook-up value and calls the director. Last, it
 * converts the returned ids and results back into transport form.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Request;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class BreakShareUsersToFirmImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<BreakShareUsersToFirmImpl.Parameters, BreakShareUsersToFirmResponse>
    {
        /// <summary>
        /// Parameters used for the BreakShareUsersToFirmImpl.Execute(token, request)
        /// </summary>
        public class Parameters : BaseRequest
        {
            public List<string> UserContactIds { get; set; }
            public ContactAddOptionsData AddOptions { get; set; }
        }

        public BreakShareUsersToFirmResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            SimpleTranslateValidator simpleValidator = new SimpleTranslateValidator();
            // Every id is checked in this first pass before any id is parsed, so the parse loop
            // below only sees ids that went through this check.
            foreach (string contactId in request.UserContactIds)
            {
                simpleValidator.ValidateDomainIdArgument(contactId, "userContactId", DomainId.IdType.Contact,
                    RequiredIndicator.Required);
            }

            List<DomainId> userContactIds = new List<DomainId>();
            foreach (string id in request.UserContactIds)
            {
                userContactIds.Add(DomainId.Parse(id));
            }

            // The add options become the hook-up value the director takes; the translator receives
            // AddOptions as is, even when the request left it null.
            var hookUp = ContactAddOptionsTranslator.GetHookUp(request.AddOptions);
            ContactDirector contactDirector = RequestContext.Directors.ContactDirector;
            var result = contactDirector.BreakShareUsersToFirm(userContactIds, hookUp);

            BreakShareUsersToFirmResponse response = new BreakShareUsersToFirmResponse();
            response.DataChangeManagementResults = new List<DataChangeManagementResultData>();
            response.UserContactIds = new List<string>();

            // The ids returned come from the director's result, not from the request, and are
            // added as strings in the order the result lists them.
            foreach (var id in result.UserContactIds)
            {
                response.UserContactIds.Add(id.ToString());
            }

            response.DataChangeManagementResults =
                Core.Translators.ServerObjectTranslator.TranslateToTransportList(result.DCMResults);

            return response;
        }
    }
}
