using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects {
  /// <summary>
  /// DataChangeManagementFollowUpTextData object represents an leader-configurable
  /// instruction that is displayed to a leader to provide guidance when
  /// synchronizing Exchange contacts into InterAction.
  /// </summary>
  [DataContract(Name="DataChangeManagementFollowUpTextData", Namespace=TransportData.Constants.NamespaceData)]
  public class DataChangeManagementFollowUpTextData {
    /// <summary>
    /// Gets or sets whether the follow-up message is active.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public bool IsActive { get; set; }
    /// <summary>
    /// Gets or sets the follow-up message.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string Text { get; set; }
    /// <summary>
    /// Gets or sets the follow-up message priority.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string FollowUpPriority { get; set; }
    /// <summary>
    /// IsRequired defaults to false, so this behaves the same as the members above that state it
    /// explicitly.
    /// </summary>
    [DataMember(Order=1)]
    public string UpdateAction { get; set; }
  }
}
