namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Core.Validators;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.DeleteContactImpl;
    using Interface.Foundation.Common;

    /// <summary>
    /// Validation rules for DeleteContact.
    /// </summary>
    public class DeleteContactTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void Validate(Parameters parameters)
        {
            // Contacts are firm ids, unlike the back-office ids used for the other deletes.
            this.ValidateDomainIdArgument(parameters.ContactId, "ContactId", DomainId.IdType.Firm, RequiredIndicator.Required);
        }
    }
}
