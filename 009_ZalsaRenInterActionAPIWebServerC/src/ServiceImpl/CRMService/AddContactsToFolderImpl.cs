/*
 * Bulk form of the single folder add. Every firm contact id is parsed into a DomainId up front.
 * ContactDirector.AddContactToFolder is then called once per contact with the same folder id and
 * sponsor flag, and each call's result code is recorded as its own DataChangeManagementResult.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Common = ZalsaRen.InterAction.API.Common;
using Core = ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddContactsToFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddContactsToFolderImpl.Parameters, AddContactsToFolderResponse>
    {
        public class Parameters : BaseRequest
        {
            public System.Collections.Generic.List<string> FirmContactIds { get; set; }

            public string FolderId { get; set; }

            public bool? SetUserAsSponsor { get; set; }
        }

        public AddContactsToFolderResponse Execute(string token, Parameters request)
        {
            this.Initialize(token, request.RequestId);

            var translateValidator = new AddContactsToFolderTranslateValidator();
            translateValidator.Validate(request);

            var domainIdList = new System.Collections.Generic.List<DomainId>();
            // Parsing all ids first means an id that fails to parse ends the request before any
            // director call, rather than partway through the folder update.
            foreach (var firmContactId in request.FirmContactIds)
            {
                domainIdList.Add(DomainId.Parse(firmContactId));
            }

            var folderId = DomainId.Parse(request.FolderId);
            var director = this.RequestContext.Directors.ContactDirector;

            var response = new AddContactsToFolderResponse();

            response.DataChangeManagementResults = new System.Collections.Generic.List<DataChangeManagementResultData>();

            // Contacts go to the director one call at a time in request order, so the result list
            // lines up with FirmContactIds. Duplicates are not removed, so an id sent twice is
            // passed to the director twice and gets two entries.
            foreach (var firmContactId in domainIdList)
            {
                var addToFolderResult = director.AddContactToFolder(firmContactId, folderId, request.SetUserAsSponsor);

                // ContactId here is the parsed DomainId's ToString, whereas the single-contact
                // endpoint echoes the caller's original string.
                var dataChangeResult = new DataChangeManagementResultData
                {
                    Result = addToFolderResult.ResultCode.ToString()
                    , ContactId = firmContactId.ToString()
                };

                response.DataChangeManagementResults.Add(dataChangeResult);
            }

            return response;
        }
    }
}
