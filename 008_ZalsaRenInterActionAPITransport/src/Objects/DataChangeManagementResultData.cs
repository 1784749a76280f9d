using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects {
  /// <summary>
  /// DataChangeManagementResultData object represents the results of an
  /// attempt to synchronize an Exchange contact with an InterAction
  /// contact.
  /// </summary>
  [DataContract(Name="DataChangeManagementResultData", Namespace=TransportData.Constants.NamespaceData)]
  public class DataChangeManagementResultData {
    /// <summary>
    /// Gets or sets the result of synchronizing an Exchange contact with
    /// an InterAction contact.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string Result { get; set; }
    /// <summary>
    /// Gets or sets the system ID of the InterAction contact. For example,
    /// if the Result is PartialMatch, ContactId is the system ID of the 
    /// InterAction contact that matches the Exchange contact.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string ContactId { get; set; }
  }
}
