/*
 * Builds account-plan projects for the strategic account management module. The inherited project
 * logic does the copying between raw and domain projects, while this class supplies the module id
 * stamped on each project type and creates the project instance bound to the builder's connection.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects.AccountPlans;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class AccountPlanBuilder : ProjectBuilder
    {

        public override AccountPlan BuildDomainObject<AccountPlan>(RawProject projectObject)
        {
            var accountPlan = base.BuildDomainObject<AccountPlan>(projectObject);
            accountPlan.MarkLoaded();

            return accountPlan;
        }

        public RawProject BuildProjectObject(AccountPlan accountPlan)
        {
            RawProject rawProject = base.BuildProjectObject(accountPlan);
            return rawProject;
        }

        protected override DomainId ModuleIdForProject
        {
            get { return InterActionConstants.ProjectModuleId.StrategicAccountManagement; }
        }

        /// <summary>
        /// AccountPlan here is the method's type parameter, so the object created below is of
        /// whatever type the caller chose.
        /// </summary>
        protected override AccountPlan CreateProject<AccountPlan>()
        {
            var result = new AccountPlan { Connection = Connection };
            return result;
        }
    }
}
