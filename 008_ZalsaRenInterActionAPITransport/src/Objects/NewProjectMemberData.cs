/*
 * Describes a firm contact to be added as a project member, with the role IDs to assign and a
 * free-text responsibility.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
  [DataContract(Name="NewProjectMemberData", Namespace=Constants.NamespaceData61)]
  public class NewProjectMemberData : TransportDataObject
  {
    #region Properties
    [DataMember(IsRequired = false, Order = 1)]
    public string FirmContactId { get; set; }
    /// <summary>
    /// One member can hold several roles; the list stays null, not empty, when the member is not
    /// sent.
    /// </summary>
    [DataMember(IsRequired = false, Order = 1)]
    public List<string> RoleIds{get; set;}
    [DataMember(IsRequired = false, Order = 1)]
    public string Responsibility{get; set;}
    #endregion
  }
}
