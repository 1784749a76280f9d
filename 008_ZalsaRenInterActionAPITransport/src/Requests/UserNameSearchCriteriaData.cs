/*
 * Carries a list of user ids as the search criteria. Unlike most request types here, it has no
 * base class.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// UserNameSearchCriteriaData
    /// </summary>
    [DataContract(Name = "UserNameSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class UserNameSearchCriteriaData
    {
        #region attributes

        /// <summary>
        /// There is no initializer, so the list is null unless it is set or present in the message.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> UserIds { get; set; }

        #endregion attributes
    }
}
