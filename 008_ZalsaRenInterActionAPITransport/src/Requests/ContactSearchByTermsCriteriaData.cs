using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Uses the v1.1 namespace; the wire element names come from the property names, which the
    /// comment below requires to match.
    /// </summary>
    [DataContract(
    Name = "ContactSearchByTermsCriteriaData",
    Namespace = "http://www.interaction.example/v1.1/API/Transport")]
    public class ContactSearchByTermsCriteriaData : TransportDataObject
    {
        /*
        This is a DataContract for the ContactSearchByTermsCriteria. 
        The fields must be the same as of the property names defined in 
        the ContactSearchByTermsCriteria class. 
         */

        [DataMember(IsRequired = false, Order = 1)]
        public string SearchTerms { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UserFirmScope { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactEntityType { get; set; }

        /// <summary>
        /// An absent element gives a null list, distinct from an empty one.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> LocaleIds { get; set; }

        /// <summary>
        /// Nullable: omission yields null, not false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? MLVCompatibleClient { get; set; }
    }
}
