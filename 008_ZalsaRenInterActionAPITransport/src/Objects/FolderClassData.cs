/*
 * Carries one folder class record to and from the API server; all members share Order 1, so the
 * data contract serializer orders them by name, after any members of the base contract.
 */
namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = Namespaces.API)]
    public class FolderClassData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsActive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsProject { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string PluralName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }

        /// <summary>
        /// Non-nullable, unlike IsActive and IsProject, so when it is absent from the payload it
        /// reads as false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsSystem { get; set; }
    }
}
