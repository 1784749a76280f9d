using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Authenticate Session Response
    /// </summary>
    [DataContract(Name = "AuthenticateSessionResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class AuthenticateSessionResponse : BaseResponse
    {
        /// <summary>
        /// Session Token for Authentication
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string SessionToken { get; set; }

        /// <summary>
        /// Account name
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string AccountName { get; set; }

        /// <summary>
        /// UserId
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserId { get; set; }

        /// <summary>
        /// Culture specific locale code
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string CultureSpecificLocaleCode { get; set; }

        /// <summary>
        /// LocaleCode
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LocaleCode { get; set; }

        /// <summary>
        /// FirstName
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string FirstName { get; set; }

        /// <summary>
        /// LastName
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastName { get; set; }

        /// <summary>
        /// ContactId
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        /// <summary>
        /// User
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public UserData User { get; set; }
    }
}
