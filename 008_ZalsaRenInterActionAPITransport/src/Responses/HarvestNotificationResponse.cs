/*
 * Returns a single flag on top of the BaseResponse members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "HarvestNotificationResponse")]
    public class HarvestNotificationResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// A plain bool, so if the element is absent it reads as false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool WithWarnings { get; set; }

        #endregion
    }
}
