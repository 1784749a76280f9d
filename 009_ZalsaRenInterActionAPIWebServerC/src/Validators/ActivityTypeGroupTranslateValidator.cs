/*
 * Rejects an activity type group that is null or has a null Name. An empty Name passes, unlike in
 * ActivityTypeTranslateValidator, which uses IsNullOrEmpty, and the ActionContext argument is not
 * read.
 */
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class ActivityTypeGroupTranslateValidator : BaseTranslateValidator
    {
        public void Validate(ActivityTypeGroupData activityTypeGroup, ActionContext actionContext)
        {
            if (activityTypeGroup == null)
            {
                MissingArgumentException.Throw("ActivityTypeGroup");
            }
            if (activityTypeGroup.Name == null)
            {
                MissingArgumentException.Throw("ActivityTypeGroup.Name");
            }
        }
    }
}
