/*
 * Carries one startup operation as an int code plus four string slots. The contract gives no
 * meaning to the code or the slots, so how they are read depends on the code that consumes
 * Operation.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "VersionSpecificStartupOperationData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class VersionSpecificStartupOperationData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int Operation { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OperationData1 { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OperationData2 { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OperationData3 { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OperationData4 { get; set; }
    }
}
