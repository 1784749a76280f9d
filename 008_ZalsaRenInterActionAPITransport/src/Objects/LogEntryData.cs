/*
 * Holds one log entry as public fields for the data contract serializer; unlike its neighbors it
 * does not derive from TransportDataObject, so it carries only the fields declared here.
 */
using System;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Namespaces.API)]
    public class LogEntryData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string ApplicationId;
        [DataMember(IsRequired = false, Order = 1)]
        public string ClassName;
        [DataMember(IsRequired = false, Order = 1)]
        public string MethodName;
        [DataMember(IsRequired = false, Order = 1)]
        public string ClientMachine;
        [DataMember(IsRequired = false, Order = 1)]
        public string HostMachine;
        [DataMember(IsRequired = false, Order = 1)]
        public string LogMessage;
        [DataMember(IsRequired = false, Order = 1)]
        public string StackTrace;
        [DataMember(IsRequired = false, Order = 1)]
        public string GroupId;
        /// <summary>
        /// Has no DataMember attribute, so the contract leaves it out: it is not written when
        /// serialized, and a deserialized entry has it null.
        /// </summary>
        public string UserId;
        /// <summary>
        /// Nullable, so a missing thread id stays null instead of becoming 0.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? ThreadId;
        [DataMember(IsRequired = false, Order = 1)]
        public string Category;
        [DataMember(IsRequired = false, Order = 1)]
        public string Level;
        [DataMember(IsRequired = false, Order = 1)]
        public string Action;
    }
}
