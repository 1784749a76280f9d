using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContactToProject response
    /// </summary>
    [DataContract(Name = "AddContactToProjectResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddContactToProjectResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// IsSuccessful
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsSuccessful { get; set; }

        #endregion Properties

    }
}
