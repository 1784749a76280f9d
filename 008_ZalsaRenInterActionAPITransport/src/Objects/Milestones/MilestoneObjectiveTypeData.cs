using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects.Milestones {
  /// <summary>
  /// MilestoneObjectiveTypeData object represents the type of objective, or reason, an activity occurs during a project.
  /// </summary>
  [DataContract(Name="MilestoneObjectiveTypeData", Namespace=TransportData.Constants.NamespaceData)]
  public class MilestoneObjectiveTypeData {
    /// <summary>
    /// Gets or sets the milestone objective type system ID.
    /// </summary>
    [DataMember(Order=1)]
    public string Id { get; set; }
    /// <summary>
    /// Gets or sets the milestone objective type name.
    /// </summary>
    [DataMember(Order=1)]
    public string Name { get; set; }
    /// <summary>
    /// Gets or sets whether the milestone objective type is active or inactive.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public bool? IsActive { get; set; }
  }
}
