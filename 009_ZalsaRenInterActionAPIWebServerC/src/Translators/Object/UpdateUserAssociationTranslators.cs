/*
 * Builds three association models from request data: a contact with an optional user, a user with
 * a group, and a user with a proxy user. Ids go through DomainId.TryParse, and account and group
 * names are trimmed. The first translator throws InvalidArgumentException when an id fails to
 * parse. The other two leave that model field unset instead and raise no error.
 */
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    public class AssociateUserToFirmPersonnelContactTranslator
    {
        /// <summary>
        /// The contact id is required: a missing or unparsable one throws, and the message names
        /// the field.
        /// </summary>
        public AssociatedContactForUserModel TranslateToModel(AssociatedContactForUserData associatedContact)
        {
            AssociatedContactForUserModel associatedContactModel = new AssociatedContactForUserModel();
            DomainId contactId;

            if (DomainId.TryParse(associatedContact.ContactId, out contactId))
            {
                // The parsed id is stored three ways: its DualId's Aux and Source parts
                // separately, and the whole id as FirmContactId.
                associatedContactModel.ContactId = contactId.DualId.Aux;
                associatedContactModel.ContactSrcId = contactId.DualId.Source;
                associatedContactModel.FirmContactId = contactId;
            }
            else
            {
                InvalidArgumentException.Throw("AssociatedContactForUserData.ContactId");
            }

            // UserId is optional, but a non-blank value must parse, or InvalidArgumentException is
            // thrown.
            if (!String.IsNullOrWhiteSpace(associatedContact.UserId))
            {
                DomainId userId;
                if (DomainId.TryParse(associatedContact.UserId, out userId))
                {
                    associatedContactModel.UserId = userId;
                }
                else
                {
                    InvalidArgumentException.Throw("AssociatedContactForUserData.UserId");
                }
            }

            if (!String.IsNullOrWhiteSpace(associatedContact.UserAccountName))
            {
                // Surrounding whitespace is trimmed, and a blank name leaves the field unset.
                associatedContactModel.UserAccountName = associatedContact.UserAccountName.Trim();
            }
            return associatedContactModel;
        }
    }

    public class UpdateUserGroupAssociationTranslator
    {
        /// <summary>
        /// No id is required here, and an id that fails to parse is left unset without an error,
        /// unlike in the contact translator.
        /// </summary>
        public UserGroupAssociationModel TranslateToModel(UserGroupAssociationData associationData)
        {
            var associationModel = new UserGroupAssociationModel();
            DomainId dualId;
            if (DomainId.TryParse(associationData.UserId, out dualId))
            {
                associationModel.UserId = dualId;
            }
            DomainId singleId;
            if (DomainId.TryParse(associationData.GroupId, out singleId))
            {
                associationModel.GroupId = singleId;
            }
            if (!String.IsNullOrWhiteSpace(associationData.GroupName))
            {
                associationModel.GroupName = associationData.GroupName.Trim();
            }

            if (!String.IsNullOrWhiteSpace(associationData.UserAccountName))
            {
                associationModel.UserAccountName = associationData.UserAccountName.Trim();
            }

            // AssociationAction is parsed with no blank check, unlike the optional fields above.
            associationModel.AssociationAction = ExtensibleEnum<AddRemoveActionIndicator>.Parse(associationData.AssociationAction);
            return associationModel;
        }
    }

    public class UpdateUserProxyAssociationTranslator
    {
        public UserProxyAssociationModel TranslateToModel(UserProxyAssociationData associationOptions)
        {
            var userAssociation = new UserProxyAssociationModel();
            DomainId dualId;
            // The whitespace check runs before TryParse, so a blank id is skipped without being
            // parsed. dualId is reused for the proxy id below.
            if ((!String.IsNullOrWhiteSpace(associationOptions.UserId)) &&
                DomainId.TryParse(associationOptions.UserId, out dualId))
            {
                userAssociation.UserId = dualId;
            }
            if ((!String.IsNullOrWhiteSpace(associationOptions.ProxyUserId)) &&
                DomainId.TryParse(associationOptions.ProxyUserId, out dualId))
            {
                userAssociation.ProxyUserId = dualId;
            }
            if (!String.IsNullOrWhiteSpace(associationOptions.UserAccountName))
            {
                userAssociation.UserAccountName = associationOptions.UserAccountName.Trim();
            }

            if (!String.IsNullOrWhiteSpace(associationOptions.ProxyUserAccountName))
            {
                userAssociation.ProxyUserAccountName = associationOptions.ProxyUserAccountName.Trim();
            }

            userAssociation.AssociationAction = ExtensibleEnum<AddRemoveActionIndicator>.Parse(associationOptions.AssociationAction);
            return userAssociation;

        }
    }

}
