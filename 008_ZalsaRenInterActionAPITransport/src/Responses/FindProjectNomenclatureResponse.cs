/*
 * Carries project nomenclature entries as a data contract; GetItemCount reports how many came
 * back.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindProjectNomenclatureResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindProjectNomenclatureResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<NomenclatureData> ProjectNomenclatures { get; set; }

        public override int? GetItemCount()
        {
            // Null-conditional: a missing list gives null, an empty one 0.
            return ProjectNomenclatures?.Count;
        }
    }
}
