namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Core.Validators;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.DeleteActivityTypeGroupImpl;
    using Interface.Foundation.Common;

    /// <summary>
    /// Validation rules for DeleteActivityTypeGroup.
    /// </summary>
    public class DeleteActivityTypeGroupTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        public void Validate(Parameters request)
        {
            // The activity type group to delete is required as a back-office id.
            this.ValidateDomainIdArgument(request.ActivityTypeGroupId, "ActivityTypeGroupId", DomainId.IdType.Backoffice, RequiredIndicator.Required);
        }
    }
}
