using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddCustomEntity response
    /// </summary>
    [DataContract(Name = "AddCustomEntityResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddCustomEntityResponse : BaseResponse
    {

        #region Properties

        /// <summary>
        /// CustomEntity Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string CustomEntityId { get; set; }
        #endregion Properties



    }
}
