using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContactToMyCollection response
    /// </summary>
    [DataContract(Name = "AddContactToMyCollectionResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddContactToMyCollectionResponse : BaseResponse
    {

        #region Properties

        /// <summary>
        /// User Contact Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserContactId { get; set; }
        #endregion Properties

    
    }
}
