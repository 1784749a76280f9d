namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Core.Validators;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.DeleteActivityTypeImpl;
    using Interface.Foundation.Common;

    /// <summary>
    /// Validation rules for DeleteActivityType.
    /// </summary>
    public class DeleteActivityTypeTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        public void Validate(Parameters request)
        {
            // The error name is spelled "ActivityTypeID" with capital D.
            this.ValidateDomainIdArgument(request.ActivityTypeId, "ActivityTypeID", DomainId.IdType.Backoffice, RequiredIndicator.Required);
        }
    }
}
