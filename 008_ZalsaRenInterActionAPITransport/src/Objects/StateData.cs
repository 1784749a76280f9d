using System;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// State data
    /// </summary>
    [DataContract(Name = "StateData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class StateData : TransportDataObject
    {
        #region DataMembers

        /// <summary>
        /// State ID
        /// </summary>
        [DataMember(Order = 1)]
        public String Id { get; set; }

        /// <summary>
        /// Country ID
        /// </summary>
        [DataMember(Order = 1)]
        public String CountryId { get; set; }

        /// <summary>
        /// Flag to indicate if the client/user can use the state in the system
        /// </summary>
        [DataMember(Order = 1)]
        public Boolean IsActive { get; set; }

        /// <summary>
        /// State Name
        /// </summary>
        [DataMember(Order = 1)]
        public String Name { get; set; }

        /// <summary>
        /// State Abbreviation
        /// </summary>
        [DataMember(Order = 1)]
        public String Abbreviation { get; set; }

        /// <summary>
        /// Update method being use for the state :(AddUpdate=1, Delete=2)
        /// </summary>
        [DataMember(Order = 1)]
        public String UpdateAction { get; set; }
        #endregion
    }
}
