using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions
{
    /// <summary>
    /// Specifies the options which can be returned with a Task
    /// </summary>
    public class TaskSearchOptions
    {
        /// <summary>
        /// Determines whether the task is from project milestones or otherwise
        /// </summary>
        public bool FromProjectMilestones { get; set; }

        /// <summary>
        /// FromProjectMilestones is a plain bool, so false is always sent when unset; there is no
        /// "not specified" state.
        /// </summary>
        internal TaskAdvancedSearchOptionsData BuildTransportReturnFields()
        {
            var transportReturnFields = new TaskAdvancedSearchOptionsData
            {
                FromProjectMilestones = FromProjectMilestones
            };

            return transportReturnFields;
        }
    }
}
