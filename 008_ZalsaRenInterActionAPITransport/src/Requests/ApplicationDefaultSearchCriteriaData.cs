using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Criteria used in searching Application Defaults
    /// </summary>
    [DataContract(Name = "ApplicationDefaultSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ApplicationDefaultSearchCriteriaData : TransportDataObject
    {
        #region DataMembers

        /// <summary>
        /// A unique identifier for an Application Default record.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// The name of the Application Default.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// FALSE value means to search for the Application Default names the value is contained in (default), otherwise it only matches in the beginning of the names.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }

        #endregion
    }
}
