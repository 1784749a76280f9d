/*
 * Checks a request to add or remove a proxy link between two users before the service acts on it.
 * The user and the proxy user can each be named by id or account name, and at least one of each
 * pair is required. Any id that is given must parse as a GUID id, and the action must be a valid
 * AddRemoveActionIndicator name.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateUserProxyAssociationImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validates client requests to update the association of an interAction user to a proxy interAction user.
    /// </summary>
    public class UpdateUserProxyyAssociationTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the client update user's proxy association request parameters before processing
        /// the service method.
        /// </summary>
        /// <param name="parameters">request parameters passed by the caller</param>
        public void Validate(Parameters parameters)
        {
            var associationOptions = parameters.AssociationOptions;

            // Whitespace-only values count as missing, and either field on its own is enough to
            // identify the user.
            if (string.IsNullOrWhiteSpace(associationOptions.UserId) && string.IsNullOrWhiteSpace(associationOptions.UserAccountName))
            {
                MissingArgumentException.Throw("UserProxyAssociationData.UserId or UserProxyAssociationData.UserAccountName");
            }
            
            // This applies the same either-or rule to the proxy user. For example, ProxyUserId ""
            // together with a ProxyUserAccountName passes.
            if (string.IsNullOrWhiteSpace(associationOptions.ProxyUserId) && string.IsNullOrWhiteSpace(associationOptions.ProxyUserAccountName))
            {
                MissingArgumentException.Throw("UserProxyAssociationData.ProxyUserId or UserProxyAssociationData.ProxyAccountName");
            }

            // The id check is skipped for blank values, so a user named only by account name is
            // never checked as a GUID id.
            if (!string.IsNullOrWhiteSpace(associationOptions.UserId))
            {
                this.ValidateDomainIdArgument(associationOptions.UserId, "UserProxyAssociationData.UserId", DomainId.IdType.GuidId, RequiredIndicator.Optional);
            }

            // The proxy user id is validated only when present, in the same way as the user id
            // above.
            if (!string.IsNullOrWhiteSpace(associationOptions.ProxyUserId))
            {
                this.ValidateDomainIdArgument(associationOptions.ProxyUserId, "UserProxyAssociationData.ProxyUserId", DomainId.IdType.GuidId, RequiredIndicator.Optional);
            }
            
            AddRemoveActionIndicator addRemoveActionIndicator;
            bool isNullOrEmpty;
            // The action is required and must parse as an AddRemoveActionIndicator. The parsed
            // value and the empty flag are discarded.
            this.ValidateEnumeratedTypeArgument<AddRemoveActionIndicator>(associationOptions.AssociationAction,
                "UserProxyAssociationData.AssociationAction", RequiredIndicator.Required, out addRemoveActionIndicator, out isNullOrEmpty);
        }
    }
}
