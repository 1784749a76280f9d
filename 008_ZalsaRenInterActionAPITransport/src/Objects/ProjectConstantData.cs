/*
 * Serializable named constant scoped to a project type, holding an administrator label, a display
 * label and its value, plus creation and last-edit stamps.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name="ProjectConstantData", Namespace=TransportData.Constants.NamespaceData)]
    public class ProjectConstantData : TransportDataObject
    {
        /// <summary>
        /// These five members omit IsRequired, but IsRequired defaults to false, so the serializer
        /// does not require them either.
        /// </summary>
        [DataMember(Order = 1)]
        public string ProjectTypeId { get; set; }
        [DataMember(Order = 1)]
        public string Id { get; set; }
        [DataMember(Order = 1)]
        public string AdministratorLabel { get; set; }
        [DataMember(Order = 1)]
        public string ConstantLabel { get; set; }
        [DataMember(Order = 1)]
        public string ConstantValue { get; set; }
        /// <summary>
        /// Audit timestamps are plain strings, and nothing here parses or checks them.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }
    }
}
