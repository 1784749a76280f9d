using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects {
  /// <summary>
  /// Not derived from TransportDataObject. Members are optional, and the nested objects may be
  /// null.
  /// </summary>
  [DataContract(Name = "ProjectSecurityData", Namespace = TransportData.Constants.NamespaceData)]
  public class ProjectSecurityData {

    [DataMember(IsRequired = false, Order = 1)]
    public string Id { get; set; }

    [DataMember(IsRequired = false, Order = 1)]
    public string EntityId { get; set; }

    /// <summary>
    /// The entity type is a free string that is not checked here.
    /// </summary>
    [DataMember(IsRequired = false, Order = 1)]
    public string EntityType { get; set; }
    /// <summary>
    /// Gets or sets the user grouping accessor. If SecurableType is equal to "Person", then the AccessorID 
    /// should be the ContactID of the person.
    ///
    /// Optionally, the AccessorID can be the AccessorListID.
    /// </summary>
    [DataMember(IsRequired = false, Order = 1)]
    public UserGroupingData UserGroupingAccessor { get; set; }
    /// <summary>
    /// Gets or sets the project access rights.
    /// </summary>
    [DataMember(IsRequired = false, Order = 1)]
    public ProjectAccessRightsData ProjectAccessRights { get; set; }
  }
}
