using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects.Milestones {
  /// <summary>
  /// MilestoneRelationshipInformationData object contains the relationship ID, system ID for the contact, and system ID for the related contact.
  /// </summary>
  [DataContract(Name="MilestoneRelationshipInformationData", Namespace=TransportData.Constants.NamespaceData)]
  public class MilestoneRelationshipInformationData {
    /// <summary>
    /// Gets or sets the milestone relationship system ID.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string RelationshipId { get; set; }
    /// <summary>
    /// Gets or sets the system ID of the contact.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string ContactId { get; set; }
    /// <summary>
    /// Gets or sets the system ID of the related contact.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string RelatedContactId { get; set; }
  }
}
