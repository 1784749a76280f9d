/*
 * Checks an incoming activity before it is translated. The activity, its date-time, its Regarding
 * block and its access rights must be present and well formed. Contact ids are demanded unless the
 * activity is regarding another activity. The access-rights overload is called from the main
 * Validate, so both overloads run on the same object.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class ActivityTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// actionContext is accepted but not read. The contact id list is used only for the
        /// regarding-type rule at the end.
        /// </summary>
        public void Validate(ActivityData activity, ActionContext actionContext, List<string> contactIds)
        {
            if (activity == null)
            {
                MissingArgumentException.Throw("Activity");
            }
            ValidateGlobalDateTimeArgument(activity.ActivityDateTime, "Activity.ActivityDateTime");
            // Regarding has to be null-checked here because RegardingType is read from it below.
            if (activity.Regarding == null)
            {
                MissingArgumentException.Throw("Activity.Regarding");
            }
            if (activity.AccessRights == null)
            {
                MissingArgumentException.Throw("Activity.AccessRightsExtendedData");
            }
            else
            {
                Validate(activity.AccessRights);
            }
            ValidateEnumeratedTypeArgument(activity.Regarding.RegardingType, "Activity.Regarding.RegardingType", RequiredIndicator.Required, out ActivityRegardingTypeIndicator activityRegardingTypeIndicator, out _);
            // For example, RegardingType Activity with a null or empty contactIds passes. Any
            // other parsed type with null or zero ids is rejected under the name ContactIds.
            if (activityRegardingTypeIndicator != ActivityRegardingTypeIndicator.Activity && (contactIds == null || contactIds.Count == 0))
            {
                MissingArgumentException.Throw("ContactIds");
            }
        }

        /// <summary>
        /// Both indicators are required and must parse as their enumerations. accessData is not
        /// null-checked here; Validate only calls this overload from the branch where AccessRights
        /// is non-null.
        /// </summary>
        public void Validate(ActivityAccessRightsData accessData)
        {
            ValidateEnumeratedTypeArgument<ActivityRestrictEditIndicator>(accessData.RestrictEditIndicator, "Activity.ActivityAccessRights.RestrictEditIndicator", RequiredIndicator.Required);
            ValidateEnumeratedTypeArgument<ActivityVisibilityIndicator>(accessData.Visibility, "Activity.ActivityAccessRights.VisibilityIndicator", RequiredIndicator.Required);
        }
    }
}
