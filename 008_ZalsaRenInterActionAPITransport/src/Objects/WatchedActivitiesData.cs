using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Data contract for a watched activity and the contacts it is linked to; ContactIds is null,
    /// not empty, when the element is absent.
    /// </summary>
    [DataContract(Name = "WatchedActivitiesData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class WatchedActivitiesData : TransportDataObject
    {
        /// <summary>
        /// Activity
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public ActivityData Activity { get; set; }

        /// <summary>
        /// Ids of contacts the activity is associated with.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> ContactIds { get; set; }
    }
}
