/*
 * Fetches the firm personnel folder ids from the folder director and returns them to the caller as
 * strings. The request adds no fields to those of BaseRequest, and only its RequestId is read.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindFirmPersonnelFolderIdsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFirmPersonnelFolderIdsImpl.Parameters, FindFolderIdsResponse>
    {
        /// <summary>
        /// Parameters used for the FindFirmPersonnelFolderIdsImpl.Execute(token, request)
        /// </summary>
        public class Parameters : BaseRequest
        {
        }

        public FindFolderIdsResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            FindFolderIdsResponse response = new FindFolderIdsResponse();

            FolderDirector folderDirector = RequestContext.Directors.FolderDirector;
            var folderIds = folderDirector.FindFirmPersonnelFolderIds();

            // The list is sized to the id count and filled in the director's order, one string per
            // id.
            List<string> idStrings = new List<string>(folderIds.Count);
            foreach (var id in folderIds)
            {
                string idString = id.ToString();
                idStrings.Add(idString);
            }
            response.FolderIds = idStrings;

            return response;
        }
    }
}
