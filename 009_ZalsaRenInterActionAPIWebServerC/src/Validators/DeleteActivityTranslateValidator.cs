/*
 * Checks a delete-activity request: the activity id must be supplied as a back-office domain id
 * and is reported as "ActivityId".
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Validators;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.DeleteActivityImpl;

    using Interface.Foundation.Common;

    /// <summary>
    /// Validation rules for DeleteActivity.
    /// </summary>
    public class DeleteActivityTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void Validate(Parameters parameters)
        {
            this.ValidateDomainIdArgument(parameters.ActivityId, "ActivityId", DomainId.IdType.Backoffice, RequiredIndicator.Required);
        }
    }
}
