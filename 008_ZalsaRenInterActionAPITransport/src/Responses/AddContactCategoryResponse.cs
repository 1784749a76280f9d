using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContactCategory response
    /// </summary>
    [DataContract(Name = "AddContactCategoryResponse", Namespace = "http://www.crm-platform.example/v6.1/API/Transport")]
    public class AddContactCategoryResponse : BaseResponse
    {

        #region Properties

        /// <summary>
        /// Id of the ContactCategory created
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ContactCategoryId { get; set; }
        #endregion Properties

    
    }
}
