using System.Collections.Generic;
using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContacts response
    /// </summary>
    [DataContract(Name = "AddContactsResponse", Namespace = "http://www.crm-platform.example/v1.1/API/Transport")]
    public class AddContactsResponse : BaseResponse
    {

        #region Properties

        /// <summary>
        /// Add Contact responses
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<AddContactResponse> AddContactResponses { get; set; }

        #endregion Properties


    }
}
