namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A container to use when returning Project Relationship Type information to the API server, for use in the REST API.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class ProjectRelationshipTypeData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets Name.
        /// </summary>         
        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Id.
        /// </summary>         
        [DataMember(Order = 1)]
        public string Id { get; set; }        
    }
}
