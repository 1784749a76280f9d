/*
 * Turns a user-account status request into a core model that always asks for an update. A UserId
 * is accepted only when it parses as a DomainId, and a failed parse is reported through
 * InvalidArgumentException.Throw with the field name. The account name is trimmed, and a missing
 * active flag counts as active.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translator to translate UserAccountStatusData from Rest Request to model object (UserAccountStatusModel).
    /// </summary>
    public class UpdateUserStatusTranslator
    {
        /// <summary>
        /// Translates to model.
        /// </summary>
        /// <param name="statusData">The status data.</param>
        /// <returns>UserAccountStatusModel.</returns>
        public UserAccountStatusModel TranslateToModel(UserAccountStatusData statusData)
        {
            var model = new UserAccountStatusModel();

            // A blank UserId is skipped, leaving the model's UserId unset.
            if (!string.IsNullOrWhiteSpace(statusData.UserId))
            {
                DomainId domainId = null;
                // TryParse is used so that a malformed id leads to the explicit invalid-argument
                // report naming UserAccountStatusData.UserId.
                if (DomainId.TryParse(statusData.UserId, out domainId))
                {
                    model.UserId = domainId;
                }
                else
                {
                    InvalidArgumentException.Throw("UserAccountStatusData.UserId");
                }
            }

            if (!string.IsNullOrWhiteSpace(statusData.UserAccountName))
            {
                model.UserAccountName = statusData.UserAccountName.Trim();
            }

            // Null IsActiveAccount defaults to true, so the result is Active unless the request
            // explicitly sends false, which gives Inactive.
            var tempBool = statusData.IsActiveAccount ?? true;
            model.StatusIndicator = tempBool ? ActiveIndicator.Active : ActiveIndicator.Inactive;

            // The action is always Update, whatever status was requested.
            model.ActionNeeded = UpdateActionIndicator.Update;

            return model;
        }
    }
}
