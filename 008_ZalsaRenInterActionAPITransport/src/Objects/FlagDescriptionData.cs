using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects {
  /// <summary>
  /// FlagDescriptionData object represents a description for a single flag indicator.
  /// </summary>
  [DataContract(Name="FlagDescriptionData", Namespace=TransportData.Constants.NamespaceData60)]
  public class FlagDescriptionData {
    /// <summary>
    /// Gets or sets the flag indicator.
    /// ex: contactCategoryApproved
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string FlagIndicator { get; set; }
    /// <summary>
    /// Gets or sets the short description that appears when users hover over the flag.
    /// </summary>  
    [DataMember(IsRequired=false, Order=1)]
    public string Description { get; set; }

    /// <summary>
    /// This class is not derived from TransportDataObject. Its namespace is NamespaceData60, and
    /// changing it breaks matching with existing messages.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string UpdateAction { get; set; }
  }
}
