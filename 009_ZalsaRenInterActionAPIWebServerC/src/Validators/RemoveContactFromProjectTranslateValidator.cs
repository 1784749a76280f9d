/*
 * Checks a request to remove one contact from a project. ProjectId is required and may be any
 * domain id type. ContactId is required and must be a Cnt id.
 */
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.RemoveContactFromProjectImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validator for  <see cref="ServiceImpl.ProjectService.RemoveContactFromProject">RemoveContactFromProject service method.</see>
    /// </summary>
    public class RemoveContactFromProjectTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Request parameters)
        {
            this.ValidateDomainIdArgument(
                parameters.ProjectId,
                "ProjectId",
                Interface.Foundation.Common.DomainId.IdType.Undefined,
                RequiredIndicator.Required);
            // ContactId is checked after ProjectId, so when both are bad the project id check runs
            // first.
            this.ValidateDomainIdArgument(
                parameters.ContactId,
                "ContactId",
                Interface.Foundation.Common.DomainId.IdType.Cnt,
                RequiredIndicator.Required);
        }
    }
}
