/*
 * Removes a set of firm contacts from one contact folder and reports a data change result for each
 * result the director returns. Execute first initializes the request context from the token and
 * request id, then runs the folder validator, then turns every string id into a DomainId. Only
 * after that does it hand the ids and the folder to the contact director. Each returned entry's
 * DCMResult is translated to its transport form and appended to the response in the director's
 * order.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using log4net;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// The nested Parameters type is what the service binds the incoming request to, and Execute is
    /// the single entry point.
    /// </summary>
    public class RemoveContactsFromFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<RemoveContactsFromFolderImpl.Parameters, RemoveContactsFromFolderResponse>
    {
        public RemoveContactsFromFolderResponse Execute(string token, Parameters parameters)
        {
            // Initialize comes first so RequestContext, which supplies the director below, is set
            // up before anything uses it.
            Initialize(token, parameters.RequestId);
            var validator = new RemoveContactsFromFolderTranslateValidator();
            validator.Validate(parameters);

            // All ids are converted before the director is called, so the folder is only touched
            // once every contact id has been parsed.
            List<DomainId> firmContactIds = new List<DomainId>();
            foreach (string id in parameters.FirmContactIds)
            {
                firmContactIds.Add(DomainId.Parse(id));
            }

            // The folder id is parsed after the contact ids; both must be converted before
            // RemoveLinkedContactFromFolder runs.
            DomainId folderId = DomainId.Parse(parameters.FolderId);

            var removeLinkedContactFromFolderResponse = RequestContext.Directors.ContactDirector.RemoveLinkedContactFromFolder(firmContactIds, folderId);
            RemoveContactsFromFolderResponse response = new RemoveContactsFromFolderResponse();
            // The list is created even if the director returns no entries, so the response carries
            // an empty list rather than null.
            response.DataChangeManagementResults = new List<DataChangeManagementResultData>();
            // One translator instance is reused for every entry in the loop.
            DataChangeManagementResultTranslator dataChangeManagementResultTranslator = new DataChangeManagementResultTranslator();
            foreach (var result in removeLinkedContactFromFolderResponse)
            {
                // Only the DCMResult part of each director entry reaches the client; anything else
                // it carries is dropped.
                var dcm = dataChangeManagementResultTranslator.TranslateToTransport(result.DCMResult);
                response.DataChangeManagementResults.Add(dcm);
            }
            return response;
        }

        /// <summary>
        /// Internal class for parameters required for the service method to remove linked contacts from a contact folder.
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Ids of the firm contacts.
            /// </summary>
            public List<string> FirmContactIds { get; set; }
            /// <summary>
            /// Id of the contact folder.
            /// </summary>
            public string FolderId { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
