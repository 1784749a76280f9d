/*
 * Returns a locale string and a flag for whether that locale is set for the user.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetUserLocaleResponse")]
    public class GetUserLocaleResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public string Locale { get; set; }

        /// <summary>
        /// A missing element leaves false, which reads as the locale not being set for the user.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsSetForUser { get; set; }

        #endregion
    }
}
