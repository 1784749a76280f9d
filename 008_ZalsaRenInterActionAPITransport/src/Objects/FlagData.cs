/*
 * Serializable record that ties a flag state to one contact within one folder, with a flag
 * indicator and an update action carried as strings.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Represents flag data for the specified contact and folder.
    /// </summary>
    [DataContract(Name = "FlagData", Namespace = TransportData.Constants.NamespaceData)]
    public class FlagData : TransportDataObject
    {

        #region Properties
        /// <summary>
        /// All members share Order 1, so the serializer writes them in alphabetical order within
        /// that group.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string FolderId { get; set; }
        /// <summary>
        /// IsFlagged is a plain bool, so an absent member deserializes as false, not as unknown.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsFlagged { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string FlagIndicator { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
        #endregion
    }
}
