using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Data contract object for transporting project item count by matter type
    /// </summary>
    [DataContract(Name = "ProjectTypeSummary", Namespace = Constants.ContractNamespace)]
    public class ProjectTypeSummary : TransportDataObject
    {
        /// <summary>
        /// Project type ID.
        /// </summary>
        [DataMember(Order = 1)]
        public string ProjectTypeId { get; set; }

        /// <summary>
        /// Name of project type.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Number of items in the project type.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public int? Count { get; set; }
    }

}
