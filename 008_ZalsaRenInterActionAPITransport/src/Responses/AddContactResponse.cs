using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContact response
    /// </summary>
    [DataContract(Name = "AddContactResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddContactResponse : BaseResponse
    {

        #region Properties

        /// <summary>
        /// Firm Contact Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string FirmContactId { get; set; }

        /// <summary>
        /// User Contact Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserContactId { get; set; }
        #endregion Properties

    
    }
}
