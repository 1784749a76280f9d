/*
 * Extends the shared additional-field mapping with three contact-specific fields: which of person
 * or company the field allows, an optional folder id and a category name. It supplies
 * ContactAdditionalFieldDefinition and ContactAdditionalFieldDefinitionData as the concrete
 * objects, which lets its casts of the base results succeed. It also sets IsUser to false on
 * outgoing definitions.
 */
using System;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Builder for a ContactAdditionalFieldDefinition
    /// </summary>
    internal class ContactAdditionalFieldDefinitionBuilder : AdditionalFieldDefinitionBuilder
    {
        #region public methods
        public override AdditionalFieldDefinition BuildDomainObject(AdditionalFieldDefinitionData additionalFieldDefinitionData)
        {
            ContactAdditionalFieldDefinition additionalFieldDefinition = (ContactAdditionalFieldDefinition)base.BuildDomainObject(additionalFieldDefinitionData);
            // The caller must pass a ContactAdditionalFieldDefinitionData; any other transport
            // type makes this cast throw InvalidCastException.
            ContactAdditionalFieldDefinitionData data = (ContactAdditionalFieldDefinitionData)additionalFieldDefinitionData;
            // The parse is case-insensitive. A null or unknown PersonCompanyAllowed string makes
            // Enum.Parse throw.
            additionalFieldDefinition.PersonCompanyAllowed = (PersonCompanyAllowedIndicator)Enum.Parse(typeof(PersonCompanyAllowedIndicator), data.PersonCompanyAllowed, true);
            if (data.FolderId != null)
            {
                additionalFieldDefinition.FolderId = DomainId.Parse(data.FolderId);
            }
            additionalFieldDefinition.CategoryName = data.CategoryName;

            return additionalFieldDefinition;
        }

        public override AdditionalFieldDefinitionData BuildTransportObject(AdditionalFieldDefinition source)
        {
            ContactAdditionalFieldDefinitionData targetDefiniton = (ContactAdditionalFieldDefinitionData)base.BuildTransportObject(source);
            ContactAdditionalFieldDefinition addFieldDefinition = (ContactAdditionalFieldDefinition)source;
            // The user subclass calls this method and then sets IsUser to true, so false here is
            // the value only for plain contact fields.
            targetDefiniton.IsUser = false;
            targetDefiniton.PersonCompanyAllowed = addFieldDefinition.PersonCompanyAllowed.ToString();
            // FolderId is written only when it is set, in its ToString form; BuildDomainObject
            // reads it back with DomainId.Parse.
            if (addFieldDefinition.FolderId != null)
            {
                targetDefiniton.FolderId = addFieldDefinition.FolderId.ToString();
            }
            targetDefiniton.CategoryName = addFieldDefinition.CategoryName;
            return targetDefiniton;
        }
        #endregion
        #region protected methods
        protected override AdditionalFieldDefinition CreateAdditionalFieldDefinitionObject()
        {
            return new ContactAdditionalFieldDefinition();
        }

        protected override AdditionalFieldDefinitionData CreateAdditionalFieldDefinitionDataObject()
        {
            return new ContactAdditionalFieldDefinitionData();
        }

        #endregion
    }
}
