/*
 * Checks a request to add or remove a user's group association before the service acts on it. The
 * user can be named by id or account name and the group by id or name, and at least one of each
 * pair must be present. Any id that is given must parse as a GUID id. The association action must
 * be a valid AddRemoveActionIndicator name.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateUserGroupAssociationImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validates client requests to update the association of a user to a group.
    /// </summary>
    public class UpdateUserGroupAssociationTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the client update user group association request parameters before processing the service method.
        /// </summary>
        /// <param name="parameters">request parameters passed by the caller</param>
        public void Validate(Parameters parameters)
        {
            var associationData = parameters.AssociationData;
            if (associationData == null)
            {
                MissingArgumentException.Throw("UserGroupAssociationData");
                // The return keeps the null associationData from being dereferenced by the checks
                // below.
                return;
            }
            // Blank and whitespace-only values count as missing. For example, a UserId of " " with
            // no UserAccountName fails, while either field on its own passes.
            if(string.IsNullOrWhiteSpace(associationData.UserId) && string.IsNullOrWhiteSpace(associationData.UserAccountName))
            {
                MissingArgumentException.Throw("UserGroupAssociationData.UserId or UserGroupAssociationData.UserAccountName");
            }

            if(string.IsNullOrWhiteSpace(associationData.GroupId) && string.IsNullOrWhiteSpace(associationData.GroupName))
            {
                MissingArgumentException.Throw("UserGroupAssociationData.GroupId or UserGroupAssociationData.GroupName");
            }

            // The id is validated only when it is not blank. A whitespace-only UserId therefore
            // never reaches ValidateDomainIdArgument, which would treat it as present because that
            // method only tests for null or empty.
            if (!string.IsNullOrWhiteSpace(associationData.UserId))
            {
                this.ValidateDomainIdArgument(associationData.UserId, "UserGroupAssociationData.UserId", DomainId.IdType.GuidId, RequiredIndicator.Optional); 
            }

            // When only a GroupName is given, no id check runs, and the name itself is not checked
            // any further here.
            if (!string.IsNullOrWhiteSpace(associationData.GroupId))
            {
                this.ValidateDomainIdArgument(associationData.GroupId, "UserGroupAssociationData.GroupId", DomainId.IdType.GuidId, RequiredIndicator.Optional);
            }

            AddRemoveActionIndicator addRemoveActionIndicator;
            bool isNullOrEmpty;
            // The action is required. A missing action throws MissingArgumentException and an
            // unknown name throws InvalidArgumentEnumeratedValueException. The parsed value and
            // the empty flag are not used after this call.
            this.ValidateEnumeratedTypeArgument<AddRemoveActionIndicator>(associationData.AssociationAction, 
                "UserGroupAssociationData.AssociationAction", RequiredIndicator.Required, out addRemoveActionIndicator, out isNullOrEmpty);        
        }
    }
}
