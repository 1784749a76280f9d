using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// <see cref="ReturnOptions"/> class containing implementation for retrieving 
    /// <see cref="Domain.Milestone"/> data.
    /// </summary>
    public class MilestoneReturnOptions : ReturnOptions<MilestoneSortFields, MilestoneReturnOptionsData>
    {
        // Include associated contacts
        public bool IncludeAssociatedContacts { get; set; }

        // Include responsible user
        public bool IncludeAssignedTo { get; set; }

        // Include the actual Projects associated with the milestone
        public bool IncludeRegardedProjects { get; set; }

        // Include the actual Relationships associated with the milestone
        public bool IncludeRegardedRelationships { get; set; }

        // Include Milestone Statuses
        public bool IncludeMilestoneStatuses { get; set; }

        // Include Milestone Priorities
        public bool IncludeMilestonePriorities { get; set; }

        // Include Milestone Types
        public bool IncludeMilestoneTypes { get; set; }
    
        // Include Milestone SubTypes
        public bool IncludeMilestoneSubTypes { get; set; }

        // The parent of this milestone.
        public bool IncludeParent { get; set; }

        // Children milestones (milestones who consider this milestone
        // as their "owner" have this milestone as their parent).
        public bool IncludeChildren { get; set; }

        /// <summary>
        /// Every include flag is copied one to one, and all of them default to false, so a fresh
        /// instance returns the bare milestones only.
        /// </summary>
        internal override MilestoneReturnOptionsData BuildTransportReturnFields()
        {
            MilestoneReturnOptionsData transportReturnFields = new MilestoneReturnOptionsData();

            // Results and the total count are always requested, which the page context needs in
            // order to work out the page count.
            transportReturnFields.IncludeQueryResults = true;
            transportReturnFields.IncludeTotalCount = true;
            transportReturnFields.SortContext = BuildSortingInfo();
            // A new include property has no effect on the server until it is also copied here.
            transportReturnFields.IncludeAssociatedContacts = IncludeAssociatedContacts;
            transportReturnFields.IncludeAssignedTo = IncludeAssignedTo;
            transportReturnFields.IncludeRegardedProjects = IncludeRegardedProjects;
            transportReturnFields.IncludeRegardedRelationships = IncludeRegardedRelationships;
            transportReturnFields.IncludeMilestoneStatuses = IncludeMilestoneStatuses;
            transportReturnFields.IncludeMilestonePriorities = IncludeMilestonePriorities;
            transportReturnFields.IncludeMilestoneTypes = IncludeMilestoneTypes;
            transportReturnFields.IncludeMilestoneSubTypes = IncludeMilestoneSubTypes;
            transportReturnFields.IncludeParent = IncludeParent;
            transportReturnFields.IncludeChildren = IncludeChildren;

            return transportReturnFields;
        }

        #region public Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MilestoneReturnOptions"/> class.
        /// </summary>
        public MilestoneReturnOptions()
        {
        }

        #endregion
    }
}
