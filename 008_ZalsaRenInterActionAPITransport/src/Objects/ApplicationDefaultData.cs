/*
 * Defines the serialized form of one application default setting, holding its database, override
 * and out-of-box values side by side as strings.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "ApplicationDefaultData")]
    public class ApplicationDefaultData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// All three values travel as strings with DataType carried separately; this class neither
        /// picks which value applies nor converts it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string DatabaseValue { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OverrideValue { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OutOfBoxValue { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string DataType { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Category { get; set; }

        /// <summary>
        /// Plain bool, so an omitted element reads as false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool AllowLocalOverride { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
    }
}
