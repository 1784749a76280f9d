using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AssociateUserToFirmPersonnelContactImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validates client requests to associate an interAction user to a firm personnel contact.
    /// </summary>
    public class AssociateUserToFirmPersonnelContactTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the client associate user/personnel contact request parameters before processing the service method.
        /// </summary>
        /// <param name="parameters">request parameters passed by the caller</param>
        public void Validate(Parameters parameters)
        {
            var associatedContactOptions = parameters.AssociatedContactOptions;
            // Either a user id or an account name is enough, and whitespace-only counts as
            // missing. Neither one is checked for format.
            if(string.IsNullOrWhiteSpace(associatedContactOptions.UserId) && string.IsNullOrWhiteSpace(associatedContactOptions.UserAccountName))
            {
                MissingArgumentException.Throw("AssociatedContactForUserData.UserId or AssociatedContactForUserData.UserAccountName");
            }
            // ContactId is only checked for presence, not parsed as a DomainId.
            ValidateStringArgument(associatedContactOptions.ContactId, "AssociatedContactForUserData.ContactId", RequiredIndicator.Required);
        }
    }
}
