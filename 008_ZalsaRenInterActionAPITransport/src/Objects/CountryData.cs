using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Country information
    /// </summary>
    [DataContract(Name = "CountryData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class CountryData : TransportDataObject
    {
        #region DataMembers

        /// <summary>
        /// Country ID
        /// </summary>
        [DataMember(Order = 1)]
        public String Id { get; set; }

        /// <summary>
        /// Country Name
        /// </summary>
        [DataMember(Order = 1)]
        public String Name { get; set; }

        /// <summary>
        /// ISO Country Code
        /// </summary>
        [DataMember(Order = 1)]
        public String ISOCode { get; set; }

        /// <summary>
        /// AddressFormat used for the Country
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String AddressFormat { get; set; }

        /// <summary>
        /// State Format used for the Country
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String StateNomenclature { get; set; }

        /// <summary>
        /// PostalCodeFormat used for the Country
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String PostalCodeNomenclature { get; set; }

        /// <summary>
        /// List of alternate names for the country
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<String> Aliases { get; set; }

        /// <summary>
        /// Flag to state if the country has any states/provinces
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean HasStates { get; set; }

        /// <summary>
        /// A list of states/provinces of the country
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<StateData> States { get; set; }

        /// <summary>
        /// Flag to state if the country is active for users/client to use
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean IsActive { get; set; }

        /// <summary>
        /// Update method being use for the country :(AddUpdate=1, Delete=2)
        /// </summary>
        [DataMember(Order = 1)]
        public String UpdateAction { get; set; }
        #endregion
    }
}
