/*
 * Pairs a project ID with the access rights that apply to it, as a serializable data contract.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects {
  [DataContract(Name = "MyProjectAccessRightsData", Namespace = TransportData.Constants.NamespaceData)]
  public class MyProjectAccessRightsData : TransportDataObject {

    [DataMember(IsRequired = false, Order = 1)]
    public string ProjectId { get; set; }

    /// <summary>
    /// Nested rights object, left null when the member is not sent.
    /// </summary>
    [DataMember(IsRequired = false, Order = 1)]
    public ProjectAccessRightsData ProjectAccessRights { get; set; }
  }
}
