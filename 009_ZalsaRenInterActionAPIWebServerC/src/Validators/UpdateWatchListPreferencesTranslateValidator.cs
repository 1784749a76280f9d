/*
 * Validates the ids in a user's watch-list preferences update. It checks the user id, then each
 * watched folder id, then each activity type group id together with the activity type ids nested
 * inside that group. Folder ids are checked as the Display id type, and every other id as Regular;
 * all of them are required.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using Core.Validators;
    using Common.Enumeration;
    using static ServiceImpl.CRMService.UpdateWatchListPreferencesImpl;
    using Common;

    public class UpdateWatchListPreferencesTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Expects WatchListPreferences and each collection it walks to be non-null, because
        /// nothing here checks them before the loops enumerate them.
        /// </summary>
        public void Validate(Parameters request)
        {
            ValidateDomainIdArgument(request.userId, "User Id", Interface.Foundation.Common.DomainId.IdType.Regular, RequiredIndicator.Required);

            // Each folder preference must carry a WatchedFolders object, whose Id is read
            // directly.
            foreach (var watchedFolderPreference in request.WatchListPreferences.WatchListFolderPreferences)
            {
                ValidateDomainIdArgument(
                    watchedFolderPreference.WatchedFolders.Id, "Folder Id", Interface.Foundation.Common.DomainId.IdType.Display, RequiredIndicator.Required);
            }

            foreach (var watchedActivityTypeGroupPreference in request.WatchListPreferences.WatchedActivityTypeGroups)
            {
                ValidateDomainIdArgument(
                    watchedActivityTypeGroupPreference.ActivityTypeGroup.Id, "Activity Type Group Id", Interface.Foundation.Common.DomainId.IdType.Regular, RequiredIndicator.Required);

                // Nested loop: a group's own id is checked first, then every activity type listed
                // inside that group.
                foreach (var watchedActivityTypePreference in watchedActivityTypeGroupPreference.WatchedActivityTypes)
                {
                    ValidateDomainIdArgument(
                        watchedActivityTypePreference.ActivityType.Id, "Activity Type Id", Interface.Foundation.Common.DomainId.IdType.Regular, RequiredIndicator.Required);
                }
            }
        }
    }
}
