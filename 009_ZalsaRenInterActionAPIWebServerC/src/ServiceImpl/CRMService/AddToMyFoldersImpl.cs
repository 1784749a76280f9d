/*
 * Adds a list of folders, given as id strings, to the caller's frequently used folders. Each id is
 * checked as a required GUID, then all are parsed to DomainIds, and the folder director receives
 * the whole list in one call. No field of the response is set here.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;
using Interface.Foundation.Data;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Data.Enumeration;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddToMyFoldersImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddToMyFoldersImpl.Parameters, AddToMyFrequentlyUsedFoldersResponse>
    {
        public AddToMyFrequentlyUsedFoldersResponse Execute(string token, Parameters parameters)
        {
            var response = new AddToMyFrequentlyUsedFoldersResponse();

            Initialize(token, parameters.RequestId);

            // Every id is validated in this first pass before any is parsed, so the parsing loop
            // below only runs once the whole list has been checked.
            foreach (var folderId in parameters.FolderIds)
            {
                var validator = new SimpleTranslateValidator();
                validator.ValidateDomainIdArgument(folderId, "FolderId", DomainId.IdType.Guid, ZalsaRen.InterAction.API.Core.Validators.RequiredIndicator.True);
            }

            // Ids keep their request order and duplicates are not removed; an empty FolderIds list
            // reaches the director as an empty list.
            var folderIds = new List<DomainId>();
            foreach (string folderId in parameters.FolderIds)
            {
                folderIds.Add(DomainId.Parse(folderId));
            }

            var director = RequestContext.Directors.FolderDirector;

            director.AddToMyFolders(folderIds);
            return response;
        }
        public class Parameters : BaseRequest
        {
            public List<string> FolderIds
            {
                get;
                set;
            }
        }
    }
}
