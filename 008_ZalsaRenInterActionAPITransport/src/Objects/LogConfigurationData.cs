/*
 * Serializable log configuration entry holding an ID, the application it applies to, a machine IP
 * mask, a priority and an expiration time, all as strings, plus an editable flag.
 */
using System;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "LogConfigurationData", Namespace = Constants.NamespaceData)]
    public class LogConfigurationData : TransportDataObject
    {
        #region Properties
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ApplicationId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string MachineIPMask { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Priority { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ExpirationDateTime { get; set; }

        /// <summary>
        /// Unlike the string members, Editable is a non-nullable bool, so it is false whenever the
        /// member is absent.
        /// </summary>
        [DataMember(IsRequired=false, Order=1)]
        public bool Editable { get; set; }
        #endregion
    }
}
