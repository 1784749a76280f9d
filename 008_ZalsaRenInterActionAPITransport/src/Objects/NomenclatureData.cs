/*
 * Carries one nomenclature entry: a value with its plural form and indefinite article, a type, an
 * id and a project type id. Every member is optional, so any element left out stays null.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "NomenclatureData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class NomenclatureData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Value { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string PluralValue { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string IndefiniteArticle { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string NomenclatureType { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProjectTypeId { get; set; }
    }
}
