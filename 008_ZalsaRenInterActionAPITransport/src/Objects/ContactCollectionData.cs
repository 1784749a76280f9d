using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects {
  /// <summary>
  /// ContactCollectionData object represents a shared group of contacts, and
  /// the contacts in that group.
  /// </summary>
  [DataContract(Name="ContactCollectionData", Namespace=TransportData.Constants.NamespaceData60)]
  public class ContactCollectionData:TransportDataObject {
    /// <summary>
    /// Gets or sets the contact collection system ID.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string Id { get; set; }
    /// <summary>
    /// Gets or sets the Exchange user ID.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string UserId { get; set; }
    /// <summary>
    /// Gets or sets the Exchange account name.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string ContactManagementSystemAccountName { get; set; }
    /// <summary>
    /// Gets or sets the Exchange server name.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string ContactManagementSystemServerName { get; set; }
    /// <summary>
    /// Gets or sets the Exchange folder ID.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string ContactManagementSystemCollectionId { get; set; }
    /// <summary>
    /// Gets or sets the Exchange folder source ID.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string ContactManagementSystemCollectionSourceId { get; set; }
    /// <summary>
    /// Gets or sets the default contact visibility.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string DefaultContactVisibilityIndicator { get; set; }
    /// <summary>
    /// Gets or sets the default receive of updates visibility.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public bool DefaultReceiveFirmContactUpdates { get; set; }
    /// <summary>
    /// Gets or sets the default user field visibility.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public List<UserContactFieldVisibilityData> DefaultUserFieldVisibility { get; set; }
    /// <summary>
    /// Gets or sets the name of additional field 1.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string AdditionalField1Name { get; set; }
    /// <summary>
    /// Gets or sets the name of additional field 2.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string AdditionalField2Name { get; set; }
    /// <summary>
    /// Gets or sets the name of additional field 3.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string AdditionalField3Name { get; set; }
    /// <summary>
    /// Gets or sets the name of additional field 4.
    /// </summary>
    [DataMember(IsRequired=false, Order=1)]
    public string AdditionalField4Name { get; set; }
  }
}
