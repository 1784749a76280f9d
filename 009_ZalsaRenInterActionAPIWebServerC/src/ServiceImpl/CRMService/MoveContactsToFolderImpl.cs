/*
 * Moves contacts into a target folder. Execute initializes the request context, validates the
 * parameters, and parses the contact id strings and the folder id into DomainIds. It hands these,
 * with AddLinkToOriginalFolder, to the ContactDirector. The response it returns carries no data.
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

    public class MoveContactsToFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<MoveContactsToFolderImpl.Parameters, MoveContactsToFolderResponse>
    {
        public MoveContactsToFolderResponse Execute(string token, Parameters parameters)
        {
            this.Initialize(token, parameters.RequestId);

            var validator = new MoveContactsToFolderTranslateValidator();
            validator.Validate(parameters);

            List<DomainId> contactIds = null;
            // A null ContactIds list is passed to the director as null rather than as an empty
            // list. Each present id goes through DomainId.Parse, which keeps the request order.
            if (parameters.ContactIds != null)
            {
                contactIds = parameters.ContactIds.Select(id => DomainId.Parse(id)).ToList();
            }
            var folderId = DomainId.Parse(parameters.FolderId);

            var director = this.RequestContext.Directors.ContactDirector;
            director.MoveContactsToFolder(contactIds, folderId, parameters.AddLinkToOriginalFolder);

            var response = new MoveContactsToFolderResponse();

            return response;
        }

        public class Parameters : BaseRequest
        {
            public List<string> ContactIds { get; set; }
            public string FolderId { get; set; }
            /// <summary>
            /// This flag is passed straight to the director alongside the ids.
            /// </summary>
            public bool AddLinkToOriginalFolder { get; set; }
        }
    }
}
