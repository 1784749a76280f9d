using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Defines an Opportunity that inherits from the Project class.
    /// </summary>
    public class Opportunity : Project
    {
        /// <summary>
        /// Module Id value of the Opportunities
        /// </summary>
        public override DomainId ModuleId
        {
            get
            {
                // This module Id decides which module the project's field adapter is built for.
                return InterActionConstants.ProjectModuleId.Opportunities;
            }
        }

        /// <summary>
        /// Date of the opportunity's creation.
        /// </summary>
        public DateTime? OpenDate
        {
            // Same open-date rule as the other project kinds: null when empty, otherwise the value
            // is parsed with the invariant culture.
            get { return ProjectAdapter.OpenDate; }
            set { ProjectAdapter.OpenDate = value; }
        }


        /// <summary>
        /// Date the opportunity is completed.
        /// </summary>
        public DateTime? CloseDate
        {
            get { return ProjectAdapter.CloseDate; }
            set { ProjectAdapter.CloseDate = value; }
        }
    }
}
