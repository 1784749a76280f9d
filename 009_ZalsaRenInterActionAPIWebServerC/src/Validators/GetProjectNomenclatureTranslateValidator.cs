/*
 * Checks a project nomenclature request. A token must be given. A module id, when given, must be
 * one of the four project module ids in InterActionConstants or the value held in
 * EmptyModuleDomainId.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using static ZalsaRen.InterAction.API.Common.NomenclatureTokens;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class GetProjectNomenclatureTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// This id is accepted alongside the named module ids and is built by casting 1 to
        /// DomainId.
        /// </summary>
        private readonly DomainId EmptyModuleDomainId = (DomainId)1;

        public void Validate(Token? tokenToRetrieve, DomainId moduleId)
        {
            // A null token is reported as an invalid argument rather than a missing one.
            if (!tokenToRetrieve.HasValue)
            {
                InvalidArgumentException.Throw("token");
            }

            // A null moduleId passes, because only a supplied id is compared against the allowed
            // set.
            if (moduleId != null
                && moduleId != InterActionConstants.ProjectModuleId.Engagements
                && moduleId != InterActionConstants.ProjectModuleId.Matters
                && moduleId != InterActionConstants.ProjectModuleId.Opportunities
                && moduleId != InterActionConstants.ProjectModuleId.StrategicAccountManagement
                && moduleId != this.EmptyModuleDomainId)
            {
                InvalidArgumentException.Throw("ModuleId");
            }
        }
    }
}
