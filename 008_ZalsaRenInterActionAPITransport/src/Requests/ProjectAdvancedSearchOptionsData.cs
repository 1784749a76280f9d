/*
 * Project advanced-search options carrying one optional module id, which ToString writes through
 * StringBuilderTools under the label ModuleId.
 */
using System.Linq;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ProjectAdvancedSearchOptionsData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class ProjectAdvancedSearchOptionsData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties

    /// <summary>
    /// Sent as a string; null when the element is omitted.
    /// </summary>
    [DataMember(Order = 1, IsRequired = false)]
    public string ModuleId { get; set; }

    #endregion

    #region Public Methods

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      // The output holds only this labelled entry, since the type has no other members.
      StringBuilderTools.Append( sb, ModuleId, "ModuleId" );
      
      return sb.ToString();
    }

    #endregion
  }
}
