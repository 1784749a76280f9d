/*
 * Checks a project member search. The parameters and their SearchCriteria must be present.
 * ProjectId is a required domain id of any type and RoleTypeId an optional one. ContactEntityType
 * must be a ContactEntityTypeIndicator value.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.FindProjectMembersImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindProjectMembersTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            // A null parameters object is reported in the same way as null criteria, under the
            // criteria's name.
            if (parameters == null || parameters.SearchCriteria == null)
            {
                MissingArgumentException.Throw("ProjectMemberSearchCriteria");
            }

            var searchCriteria = parameters.SearchCriteria;
            this.ValidateDomainIdArgument(
                searchCriteria.ProjectId,
                "ProjectId",
                Interface.Foundation.Common.DomainId.IdType.Undefined,
                RequiredIndicator.Required);

            this.ValidateDomainIdArgument(
                searchCriteria.RoleTypeId,
                "RoleTypeId",
                Interface.Foundation.Common.DomainId.IdType.Undefined,
                RequiredIndicator.Optional);

            // This check is called without a RequiredIndicator, unlike the two id checks above.
            this.ValidateEnumeratedTypeArgument<ContactEntityTypeIndicator>(searchCriteria.ContactEntityType, "ContactEntityType");
        }
    }
}
