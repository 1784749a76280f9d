/*
 * Returns project nomenclature using the same NomenclatureData type as GetNomenclatureResponse,
 * under its own contract name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetProjectNomenclatureResponse")]
    public class GetProjectNomenclatureResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// Optional, so a missing element leaves it null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public NomenclatureData Nomenclature { get; set; }

        #endregion
    }
}
