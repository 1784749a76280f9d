/*
 * Adds one firm contact to a folder. After the request passes its translate validator, both string
 * ids are parsed into DomainIds and passed with the optional sponsor flag to
 * ContactDirector.AddContactToFolder, whose result code is reported back as text.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Common = ZalsaRen.InterAction.API.Common;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddContactToFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddContactToFolderImpl.Parameters, AddContactToFolderResponse>
    {
        public class Parameters : BaseRequest
        {
            public string FirmContactId { get; set; }

            public string FolderId { get; set; }

            /// <summary>
            /// Nullable, so an omitted flag reaches the director as null rather than false.
            /// </summary>
            public bool? SetUserAsSponsor { get; set; }
        }

        public AddContactToFolderResponse Execute(string token, Parameters request)
        {
            var response = new AddContactToFolderResponse();

            this.Initialize(token, request.RequestId);

            var translateValidator = new AddContactToFolderTranslateValidator();
            translateValidator.Validate(request);

            // Parsing follows validation, so both ids have already been through the translate
            // validator.
            var firmContactId = DomainId.Parse(request.FirmContactId);
            var folderId = DomainId.Parse(request.FolderId);

            var director = this.RequestContext.Directors.ContactDirector;
            var addToFolderResult = director.AddContactToFolder(firmContactId, folderId, request.SetUserAsSponsor);

            // The contact id is echoed as the caller sent it rather than as the parsed DomainId's
            // string, and the result code becomes its ToString name.
            response.DataChangeManagementResult = new DataChangeManagementResultData
                                        {
                                            Result = addToFolderResult.ResultCode.ToString(),
                                            ContactId = request.FirmContactId
                                        };

            return response;
        }
    }
}
