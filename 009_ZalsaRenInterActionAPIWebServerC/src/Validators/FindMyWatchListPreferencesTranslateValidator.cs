/*
 * Checks a watch list preference search, and criteria are required. The excluded and included
 * folder id lists are each optional, and every entry present is checked as a FolderClass id.
 * WatchListIncludeList is required and must be a WatchListIncludeListFlags value.
 */
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindMyWatchListPreferencesImpl;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindMyWatchListPreferencesTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters request)
        {
            var searchCriteria = request.SearchCriteria;
            if (searchCriteria == null)
			{
			    MissingArgumentException.Throw("WatchListPreferencesSearchCriteria");
			}

            // The list checks sit behind a second null test, so they run only for present
            // criteria.
            if (searchCriteria != null)
            {
                if (searchCriteria.ExcludedFolderIds != null)
                {
                    foreach (var excludeFolderId in searchCriteria.ExcludedFolderIds)
                    {
                        // Entries are checked as optional ids, and each list reports under one
                        // shared name: ExcludedFolderIds here and IncludedFolderId below.
                        ValidateDomainIdArgument(excludeFolderId, "ExcludedFolderIds", DomainId.IdType.FolderClass, RequiredIndicator.Optional);
                    }
                }
                if (searchCriteria.IncludedFolderIds != null)
                {
                    foreach (var folderId in searchCriteria.IncludedFolderIds)
                    {
                        ValidateDomainIdArgument(folderId, "IncludedFolderId", DomainId.IdType.FolderClass, RequiredIndicator.Optional);
                    }
                }                
            }

            ValidateEnumeratedTypeArgument<WatchListIncludeListFlags>(request.SearchCriteria.WatchListIncludeList, "watchListIncludeList", RequiredIndicator.Required);
        }
    }
}
