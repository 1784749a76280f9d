using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects {
  /// <summary>
  /// ContactCategoryData object represents a Category or search filter used by
  /// WebNotes.
  /// </summary>
  [DataContract(Name="ContactCategoryData", Namespace=TransportData.Constants.NamespaceData60)]
  public class ContactCategoryData:TransportDataObject {
    /// <summary>
    /// Gets or sets the category system ID.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string Id { get; set; }
      
    /// <summary>
    /// Gets or sets the category name.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string Name { get; set; }
  }
}
