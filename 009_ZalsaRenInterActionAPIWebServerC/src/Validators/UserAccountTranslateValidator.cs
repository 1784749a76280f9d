using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validates user account data sent in client requests.
    /// </summary>
    public class UserAccountTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the user account data given by the client.
        /// </summary>
        /// <param name="userAccountData">user account data passed by the caller</param>
        /// <param name="actionContext">context of the action being performed</param>
        public void Validate(UserAccountData userAccountData, ActionContext actionContext)
        {
            // The Throw call raises, so the dereferences below never see null.
            if (userAccountData == null)
            {
                MissingArgumentException.Throw("UserAccountData");
            }
            ValidateStringArgument(userAccountData.AccountName, "UserAccountData.AccountName", RequiredIndicator.Required);
            ValidateStringArgument(userAccountData.FirstName, "UserAccountData.FirstName", RequiredIndicator.Required);
            ValidateStringArgument(userAccountData.LastName, "UserAccountData.LastName", RequiredIndicator.Required);
            ValidateStringArgument(userAccountData.Password, "UserAccountData.Password", RequiredIndicator.Required);
            
            // GraceLogins must be between 0 and 9999 inclusive. For example, -1 and 10000 fail and
            // 9999 passes.
            if (userAccountData.GraceLogins < 0 || userAccountData.GraceLogins > 9999)
            {
                InvalidArgumentException.Throw("UserAccountData.GraceLogins");
            }

            // ContactId is optional, but when present it must be a ClassTypeId.
            ValidateDomainIdArgument(userAccountData.ContactId, "UserAccountData.ContactId", Interface.Foundation.Common.DomainId.IdType.ClassTypeId, RequiredIndicator.Optional);
            
        }
    }
}
