/*
 * Shared checks for one relationship, inherited by AddRelationshipTranslateValidator. The type id
 * is checked with no RequiredIndicator argument, while the other ids, the description and
 * UpdateAction are checked as Optional. When given, both contact ids must be firm contacts: an id
 * whose class type is UserContact is rejected even though it is checked as a Firm id. The
 * actionContext parameter is accepted but not read, so the checks are the same for every action.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Objects;

    /// <summary>
    /// Validation rules for Relationship.
    /// </summary>
    public class RelationshipTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the specified relationship.
        /// </summary>
        /// <param name="relationship">The relationship.</param>
        /// <param name="actionContext">The action context.</param>
        public void Validate(RelationshipData relationship, ActionContext actionContext)
        {
            this.ValidateDomainIdArgument(relationship.RelationshipTypeId, "Relationship.RelationshipTypeId", Interface.Foundation.Common.DomainId.IdType.Backoffice);
            // The returned DomainId is kept so its class type can be inspected; the null check
            // below guards the case where none comes back.
            var contactIdDomainId = this.ValidateDomainIdArgument(relationship.ContactId, "Relationship.ContactId", Interface.Foundation.Common.DomainId.IdType.Firm, RequiredIndicator.Optional);
            // Example: a ContactId that passes the Firm check but has class type UserContact
            // throws InvalidArgumentMustBeAFirmContactIdException for "Relationship.ContactId".
            if (contactIdDomainId != null &&  contactIdDomainId.ClassType == Interface.Foundation.Common.DomainId.DomainIdClassType.UserContact)
            {
                InvalidArgumentMustBeAFirmContactIdException.Throw("Relationship.ContactId");
            }

            // The related contact gets the same firm-only rule as the contact above.
            var relatedContactIdDomainId = this.ValidateDomainIdArgument(relationship.RelatedContactId, "Relationship.RelatedContactId", Interface.Foundation.Common.DomainId.IdType.Firm, RequiredIndicator.Optional);
            if (relatedContactIdDomainId != null && relatedContactIdDomainId.ClassType == Interface.Foundation.Common.DomainId.DomainIdClassType.UserContact)
            {
                InvalidArgumentMustBeAFirmContactIdException.Throw("Relationship.RelatedContactId");
            }

            // Description is reported under the name "Relationship.Name".
            this.ValidateStringArgument(relationship.Description, "Relationship.Name", RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(relationship.Id, "Relationship.Id", Interface.Foundation.Common.DomainId.IdType.SystemRecord, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(relationship.ConverseRelationshipId, "Relationship.ConverseRelationship.Id", Interface.Foundation.Common.DomainId.IdType.SystemRecord, RequiredIndicator.Optional);
            // UpdateAction is only checked as a valid enum value here; nothing in this method
            // branches on it.
            this.ValidateEnumeratedTypeArgument<UpdateActionIndicator>(relationship.UpdateAction, "Relationship.UpdateAction", RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(relationship.StrengthLevelId, "Relationship.StrengthLevelId", Interface.Foundation.Common.DomainId.IdType.Backoffice, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(relationship.CalculatedStrengthLevelId, "Relationship.CalculatedStrengthLevelId", Interface.Foundation.Common.DomainId.IdType.Backoffice, RequiredIndicator.Optional);
        }
    }
}
