/*
 * Checks the optional task search criteria. When they are present, each of Id, MilestoneId and
 * ProjectId that is non-empty must be a well-formed domain id of any type.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindTasksImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Specifies the methods used by the TranslateEngine to validate parameter values passed to <see cref="ServiceImpl.CRMService.FindTasksImpl"/> method.
    /// </summary>
    public class FindTasksTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Takes the criteria object itself rather than a Parameters wrapper.
        /// </summary>
        public void Validate(TaskSearchCriteriaData searchCriteria)
        {
            // Null criteria are not an error.
            if (searchCriteria == null)
            {
                return;
            }

            // Only non-empty ids are passed on, so an empty string never reaches
            // ValidateDomainIdArgument; the same holds for the two checks below.
            if (!string.IsNullOrEmpty(searchCriteria.Id))
            {
                this.ValidateDomainIdArgument(searchCriteria.Id, "Id", Interface.Foundation.Common.DomainId.IdType.Undefined, RequiredIndicator.Optional);
            }

            if (!string.IsNullOrEmpty(searchCriteria.MilestoneId))
            {
                this.ValidateDomainIdArgument(searchCriteria.MilestoneId, "MilestoneId", Interface.Foundation.Common.DomainId.IdType.Undefined, RequiredIndicator.Optional);
            }

            if (!string.IsNullOrEmpty(searchCriteria.ProjectId))
            {
                this.ValidateDomainIdArgument(searchCriteria.ProjectId, "ProjectId", Interface.Foundation.Common.DomainId.IdType.Undefined, RequiredIndicator.Optional);
            }
        }
    }
}
