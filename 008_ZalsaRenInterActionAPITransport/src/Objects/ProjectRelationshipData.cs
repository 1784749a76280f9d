/*
 * Links two projects by id and nests the relationship type as a full ProjectRelationshipTypeData
 * object, which serializes inline with its own members.
 */
namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = Namespaces.API)]
    public class ProjectRelationshipData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string ProjectId { get; set; }

        [DataMember(Order = 1)]
        public string RelatedProjectId { get; set; }

        [DataMember(Order = 1)]
        public ProjectRelationshipTypeData ProjectRelationshipType { get; set; }
    }
}
