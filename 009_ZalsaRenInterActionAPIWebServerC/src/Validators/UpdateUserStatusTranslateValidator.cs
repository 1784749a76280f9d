/*
 * Checks a user status update, which must identify the user by UserId, UserAccountName or both. A
 * supplied UserId must be a GUID-kind domain id, and the account name is not checked further.
 */
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateUserStatusImpl;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using System;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class UpdateUserStatusTranslateValidator : BaseTranslateValidator
    {   
        public void Validate(Parameters parameters)
        {
            var userStatusOptions = parameters.UserStatusOptions;

            if (userStatusOptions == null) 
            {
                MissingArgumentException.Throw("UpdateUserStatusData");
            }

            // Whitespace counts as missing, so a UserId made only of spaces together with a null
            // UserAccountName fails here.
            if (String.IsNullOrWhiteSpace(userStatusOptions.UserId) && String.IsNullOrWhiteSpace(userStatusOptions.UserAccountName))
            {
                MissingArgumentException.Throw("UpdateUserStatusData.UserId or UpdateUserStatusData.UserAccountName");
            }

            //Check for non empty UserId
            if (!String.IsNullOrWhiteSpace(userStatusOptions.UserId))
            {
                // Optional is passed because a blank UserId never reaches this call.
                ValidateDomainIdArgument(userStatusOptions.UserId, "UpdateUserStatusData.UserId", DomainId.IdType.GuidId, RequiredIndicator.Optional);
            }     
        }
    }
}
