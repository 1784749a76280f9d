using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Activity Type Group Search Criteria Transport Object
    /// </summary>
    [DataContract(Name = "ActivityTypeGroupSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ActivityTypeGroupSearchCriteriaData
    {
        #region DataMembers

        /// <summary>
        /// A unique identifier for the Activity Type Group record.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// The name of the Activity Type Group.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// FALSE value means to search for the Activity Type Group names the value is contained in (default), otherwise it only matches in the beginning of the names.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }

        #endregion
    }
}
