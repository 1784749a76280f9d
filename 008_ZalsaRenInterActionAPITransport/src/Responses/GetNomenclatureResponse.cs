/*
 * Returns one nomenclature object on top of the BaseResponse members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetNomenclatureResponse")]
    public class GetNomenclatureResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// Optional, so a reply without it leaves this null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public NomenclatureData Nomenclature { get; set; }

        #endregion
    }
}
