using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Defines an Engagement that inherits from the Project class.
    /// </summary>
    public class Engagement : Project
    {
        /// <summary>
        /// Module Id for the engagements
        /// </summary>
        public override DomainId ModuleId
        {
            get
            {
                return InterActionConstants.ProjectModuleId.Engagements;
            }
        }

        /// <summary>
        /// Number the firm assigns to this engagement. This number typically has no inherent meaning; it identifies the project internally.
        /// </summary>
        public string EngagementNumber
        {
            // Engagements and matters share one project-number field, so EngagementNumber and
            // MatterNumber read and write the same stored value.
            get { return ProjectAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.ProjectNumber); }
            set { ProjectAdapter.SetFieldValue(InterActionConstants.ProjectFieldId.ProjectNumber, value); }
        }


        /// <summary>
        /// Date of the engagement's creation.
        /// </summary>
        public DateTime? OpenDate
        {
            // Returns null when the field is empty; a value that is not empty but cannot be parsed
            // makes the adapter throw.
            get { return ProjectAdapter.OpenDate; }
            set { ProjectAdapter.OpenDate = value; }
        }


        /// <summary>
        /// Date the engagement is completed.
        /// </summary>
        public DateTime? CloseDate
        {
            // Returns null when the close date is empty or cannot be parsed.
            get { return ProjectAdapter.CloseDate; }
            set { ProjectAdapter.CloseDate = value; }
        }
    }
}
