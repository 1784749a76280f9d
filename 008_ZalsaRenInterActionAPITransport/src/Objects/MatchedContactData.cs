using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
  /// <summary>
  /// MatchedContactData object represents InterAction contact information and the the number of data
  /// fields that match an Exchange contact.
  /// </summary>
  [DataContract(Name = "MatchedContactData", Namespace = TransportData.Constants.NamespaceData61)]
  public class MatchedContactData : TransportDataObject
  {
    #region Properties
    /// <summary>
    /// The nested contact may be null. Relevance is a non-nullable int, so an absent relevance
    /// reads as 0.
    /// </summary>
    [DataMember(IsRequired = false, Order = 1)]
    public ContactData Contact { get; set; }
    /// <summary>
    /// Names of the fields that matched. The list may be null or empty.
    /// </summary>
    [DataMember(IsRequired = false, Order = 1)]
    public List<string> MatchedFields { get; set; }
    [DataMember(IsRequired = false, Order = 1)]
    public int Relevance { get; set; }
    #endregion
  }
}
