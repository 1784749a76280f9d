using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Activity Type Search Criteria Transport Object
    /// </summary>
    [DataContract(Name = "ActivityTypeSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ActivityTypeSearchCriteriaData
    {
        #region DataMembers

        /// <summary>
        /// A unique identifier for the Activity Type record.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// A unique identifier for the Activity Type Group that Activity Types are related to.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string GroupId { get; set; }

        /// <summary>
        /// Indicates whether or not the Activity Type can be searched on.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsSearchable { get; set; }

        /// <summary>
        /// Indicates whether or not the Activity Type can be edited by users.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsUserCreatable { get; set; }

        /// <summary>
        /// Indicates whether or not the Activity Type activities can be watched.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsWatchable { get; set; }

        /// <summary>
        /// Specifies whether the activity type activities can be linked to accounting matters.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LinkIndicator { get; set; }

        /// <summary>
        /// The name of the Activity Type.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// FALSE value means to search for the Activity Type names the value is contained in (default), otherwise it only matches in the beginning of the names.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }

        #endregion
    }
}
