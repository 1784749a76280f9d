using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Data contract for a task group, carrying only its identifier and name.
    /// </summary>
    [DataContract(Name = "TaskGroupData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class TaskGroupData : TransportDataObject
    {
        /// <summary>
        ///     Gets or sets the Id.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the Name.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }
    }
}
