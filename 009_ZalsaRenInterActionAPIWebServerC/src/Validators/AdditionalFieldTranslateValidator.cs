/*
 * Checks one contact additional-field entry and its values. The entry must exist and have a
 * definition id that parses as a DomainId. Contact and folder ids are checked only when they are
 * non-empty. For each value, in an Update context a value whose UpdateAction is None is skipped.
 * Otherwise its external-system ids and its own id are checked when present; the id type is Firm
 * for user-contact fields and SystemRecord for all others.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Objects;

    using Interface.Foundation.Common;

    /// <summary>
    /// AdditionalField translate validator.
    /// </summary>
    public class AdditionalFieldTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// The validate.
        /// </summary>
        /// <param name="additionalFieldData">
        /// The field value data.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        public void Validate(ContactAdditionalFieldData additionalFieldData, ActionContext context)
        {
            if (additionalFieldData == null)
            {
                MissingArgumentException.Throw("AdditionalField");
            }

            // An empty contact id is not checked at all; a non-empty one must be a Firm id.
            if (!string.IsNullOrEmpty(additionalFieldData.ContactId))
            {
                this.ValidateDomainIdArgument(additionalFieldData.ContactId, "AdditionalField.ContactId", DomainId.IdType.Firm, RequiredIndicator.Optional);
            }

            DomainId definitionId;
            // TryParse is called directly rather than through a base helper. Only its success flag
            // is used, so a null or malformed definition id is reported as invalid.
            bool isValidDomainId = DomainId.TryParse(additionalFieldData.DefinitionId, out definitionId);
            if (!isValidDomainId)
            {
                InvalidArgumentException.Throw("AdditionalField.DefinitionId");
            }

            // The folder id is checked only when present, and then as a SystemRecord id.
            if (!string.IsNullOrEmpty(additionalFieldData.FolderId))
            {
                this.ValidateDomainIdArgument(additionalFieldData.FolderId, "AdditionalField.FolderId", DomainId.IdType.SystemRecord, RequiredIndicator.Optional);
            }

            if (additionalFieldData.Values != null)
            {
                // This value is read only right after the out call in the Update branch.
                UpdateActionIndicator actionIndicator = UpdateActionIndicator.Add;
                bool typeIsValid;

                foreach (FieldValueData value in additionalFieldData.Values)
                {
                    // Only an Update context reads UpdateAction; in any other context every value
                    // is checked.
                    if (context.DetailedAction == DetailedActionType.Update)
                    {
                        this.ValidateEnumeratedTypeArgument(value.UpdateAction, "AdditionalField.Value.UpdateAction", RequiredIndicator.Optional, out actionIndicator, out typeIsValid);
                        // Example: in an Update context, a value whose UpdateAction parses to None
                        // is skipped, and none of its ids are checked.
                        if (actionIndicator == UpdateActionIndicator.None)
                        {
                            continue;
                        }
                    }

                    // The external-system id and source id are each checked as Backoffice ids only
                    // when non-empty.
                    if (!string.IsNullOrEmpty(value.ExternalSystemId))
                    {
                        this.ValidateDomainIdArgument(value.ExternalSystemId, "AdditionalField.Value.ExternalSystemId", DomainId.IdType.Backoffice, RequiredIndicator.Optional);
                    }

                    if (!string.IsNullOrEmpty(value.ExternalSystemSourceId))
                    {
                        this.ValidateDomainIdArgument(value.ExternalSystemSourceId, "AdditionalField.Value.ExternanSystemSourceId", DomainId.IdType.Backoffice, RequiredIndicator.Optional);
                    }

                    if (!string.IsNullOrEmpty(value.Id))
                    {
                        // A user-contact field's value ids are checked as Firm ids; all other
                        // fields' value ids are checked as SystemRecord ids.
                        if (additionalFieldData.IsUserContactField)
                        {
                            this.ValidateDomainIdArgument(value.Id, "AdditionalField.Value.Id", DomainId.IdType.Firm, RequiredIndicator.Optional);
                        }
                        else
                        {
                            this.ValidateDomainIdArgument(value.Id, "AdditionalField.Value.Id", DomainId.IdType.SystemRecord, RequiredIndicator.Optional);
                        }
                    }
                }
            }
        }
    }
}
