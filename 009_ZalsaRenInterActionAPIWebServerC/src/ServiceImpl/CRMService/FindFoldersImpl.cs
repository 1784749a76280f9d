/*
 * Finds folders with search criteria, return options, sorting and paging.
 * FindFoldersTranslateValidator checks the whole request first. The criteria are then always
 * wrapped, while the return options, sort and paging become models only when sent. The folder
 * director's result fills the response, with the folders and total count copied only when present.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindFoldersImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFoldersImpl.Parameters, FindFoldersResponse>
    {
        public class Parameters : BaseRequest
        {
            public FolderSearchCriteriaData SearchCriteria { get; set; }
            public FolderReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PagingOptions { get; set; }
        }
       public FindFoldersResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            FindFoldersTranslateValidator validator = new FindFoldersTranslateValidator();

            // Runs before any model is built or any director is called.
            validator.Validate(request);

            // Unlike the other options, the criteria are wrapped without a null check.
            FolderSearchCriteriaModel searchCriteria = new FolderSearchCriteriaModel(request.SearchCriteria);

            //Start processing.
            var directory = RequestContext.Directors.FolderDirector;
            var folderResponse = new FindFoldersResponse();



            FolderReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new FolderReturnOptionsModel(request.ReturnOptions);
            }
            SortModel<Common.Enumeration.FolderSortFields> sortContext = null;
            // A sort model needs both ReturnOptions and its SortContext; if either is missing,
            // null is passed.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortContext = new SortModel<Common.Enumeration.FolderSortFields>(request.ReturnOptions.SortContext);
            }
            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }
            // Paging is passed before sort here, the reverse of the electronic address search.
            var results = directory.FindFolders(searchCriteria, returnOptions, pagingOptions, sortContext);
                

            if (results.Folders != null)
            { 
                //Build out the Transport List from the list.
                folderResponse.Folders = ServerObjectTranslator.Translate(results.Folders);
            }

            if (results.TotalCount != null)
            {
                folderResponse.TotalCount = results.TotalCount;
            }

            // The director's HasAnotherPage maps to HasNextPage and is copied whatever the other
            // result fields hold.
            folderResponse.HasNextPage= results.HasAnotherPage;

            return folderResponse;
        }
    }
}
