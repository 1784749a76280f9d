using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Defines a Matters that inherits from the Project class.
    /// </summary>
    public class Matter : Project
    {
        /// <summary>
        /// ModuleId for the Matters is returned.
        /// </summary>
        public override DomainId ModuleId
        {
            get
            {
                return InterActionConstants.ProjectModuleId.Matters;
            }
        }

        /// <summary>
        /// Number the firm assigns to this matter. This number typically has no inherent meaning; it identifies the project internally.
        /// </summary>
        public string MatterNumber
        {
            // This is the same project-number field that Engagement exposes as EngagementNumber.
            get { return ProjectAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.ProjectNumber); }
            set { ProjectAdapter.SetFieldValue(InterActionConstants.ProjectFieldId.ProjectNumber, value); }
        }


        /// <summary>
        /// Date of the matter's creation.
        /// </summary>
        public DateTime? OpenDate
        {
            // Returns null when the field is empty; an unparsable stored value throws.
            get { return ProjectAdapter.OpenDate; }
            set { ProjectAdapter.OpenDate = value; }
        }


        /// <summary>
        /// Date the matter is completed.
        /// </summary>
        public DateTime? CloseDate
        {
            // Returns null when the close date is missing or unparsable.
            get { return ProjectAdapter.CloseDate; }
            set { ProjectAdapter.CloseDate = value; }
        }
    }
}
