/*
 * Maps user contact additional field definitions by reusing the contact mapping unchanged. It
 * differs only in the domain object it creates and in marking outgoing data with IsUser set to
 * true. The transport object still comes from the inherited factory method, so it is a
 * ContactAdditionalFieldDefinitionData.
 */
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// builder class for a UserContactAdditionalFieldDefinition
    /// </summary>
    internal class UserContactAdditionalFieldDefinitionBuilder : ContactAdditionalFieldDefinitionBuilder
    {
        #region public methods
        public override AdditionalFieldDefinition BuildDomainObject(AdditionalFieldDefinitionData additionalFieldDefinitionData)
        {
            // This cast succeeds because the override below makes the base create a
            // UserContactAdditionalFieldDefinition.
            UserContactAdditionalFieldDefinition additionalFieldDefinition = 
                (UserContactAdditionalFieldDefinition)base.BuildDomainObject(additionalFieldDefinitionData);

            return additionalFieldDefinition;
        }

        public override AdditionalFieldDefinitionData BuildTransportObject(AdditionalFieldDefinition source)
        {
            ContactAdditionalFieldDefinitionData targetDefiniton = (ContactAdditionalFieldDefinitionData)base.BuildTransportObject(source);
            // Must come after the base call, which sets IsUser to false.
            targetDefiniton.IsUser = true;
            return targetDefiniton;
        }
        #endregion
        #region protected methods
        protected override AdditionalFieldDefinition CreateAdditionalFieldDefinitionObject()
        {
            return new UserContactAdditionalFieldDefinition();
        }
        #endregion
    }
}
