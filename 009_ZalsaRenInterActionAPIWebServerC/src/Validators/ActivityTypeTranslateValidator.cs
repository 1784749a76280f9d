/*
 * Checks an activity type before translation. The object, its GroupId and Name, and its four
 * nullable flags must be present, and LinkIndicator is parsed only when given. Each failure names
 * the offending field through MissingArgumentException.Throw.
 */
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class ActivityTypeTranslateValidator : BaseTranslateValidator
    {
        public void Validate(ActivityTypeData activityType, ActionContext actionContext)
        {
            if (activityType == null)
            {
                MissingArgumentException.Throw("ActivityType");
            }
            // A null or an empty string fails for both GroupId and Name.
            if (string.IsNullOrEmpty(activityType.GroupId))
            {
                MissingArgumentException.Throw("ActivityType.GroupId");
            }
            if (string.IsNullOrEmpty(activityType.Name))
            {
                MissingArgumentException.Throw("ActivityType.Name");
            }
            // The flags are nullable booleans and only HasValue is tested, so false is accepted as
            // readily as true.
            if (!activityType.IsExpirationDaysOverridable.HasValue)
            {
                MissingArgumentException.Throw("ActivityType.IsExpirationDaysOverridaable");
            }
            if (!activityType.IsSearchable.HasValue)
            {
                MissingArgumentException.Throw("ActivityType.IsSearchable");
            }
            if (!activityType.IsUserCreatable.HasValue)
            {
                MissingArgumentException.Throw("ActivityType.IsUserCreatable");
            }
            if (!activityType.IsWatchable.HasValue)
            {
                MissingArgumentException.Throw("ActivityType.IsWatchable");
            }
            // An absent LinkIndicator is allowed. Once a value is supplied it must parse as
            // ActivityTypeLinkIndicator, which is why Required is passed inside this guard.
            if (!string.IsNullOrEmpty(activityType.LinkIndicator))
            {
                ValidateEnumeratedTypeArgument<ActivityTypeLinkIndicator>(activityType.LinkIndicator, "ActivityType.LinkIndicator", RequiredIndicator.Required);
            }
        }
    }
}
