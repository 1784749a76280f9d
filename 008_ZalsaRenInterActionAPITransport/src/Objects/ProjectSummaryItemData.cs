using ZalsaRen.InterAction.API.Common;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    ///  Data contract object for transporting project items on/off the server
    /// </summary>
    [DataContract(Name = "ProjectSummaryItemData", Namespace = Constants.ContractNamespace)]
    public class ProjectSummaryItemData : TransportDataObject
    {
        /// <summary>
        /// Name of project.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Number of the project.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string ProjectNumber { get; set; }

        /// <summary>
        /// Project open date.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string OpenDate { get; set; }

        /// <summary>
        /// Managed by contact name.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string ManagedByName { get; set; }

        /// <summary>
        /// Managed by contact ID.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string ManagedById { get; set; }

        /// <summary>
        /// Managed by person work email.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string ManagedByEmail { get; set; }

        /// <summary>
        /// Project stage.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string Stage { get; set; }

        /// <summary>
        /// Item type value.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string Value { get; set; }
    }
}
