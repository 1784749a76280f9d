using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Unlike its neighbours, this class does not derive from TransportDataObject.
    /// </summary>
    [DataContract(
    Name = "ContactSearchByEmailCriteriaData",
    Namespace = "http://www.interaction.example/v1.2/API/Transport")]
    public class ContactSearchByEmailCriteriaData
    {
        /*
        This is a DataContract for the ContactSearchByEmailCriteria. 
        The fields must be the same as of the property names defined in 
        the ContactSearchByEmailCriteria class. 
         */

        [DataMember(IsRequired = false, Order = 1)]
        public List<string> EmailAddresses { get; set; }

        /// <summary>
        /// Scope and entity type are free strings on the wire; no enumeration is checked here.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserFirmScope { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactEntityType { get; set; }
    }
}
