/*
 * Appointment advanced-search request holding an optional compound expression string and nested
 * options. Its ToString writes both through StringBuilderTools to produce diagnostic text.
 */
using System.Linq;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "AppointmentAdvancedSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class AppointmentAdvancedSearchCriteriaData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    #region  Client Defined Expression Elements
    [DataMember(Order = 1, IsRequired = false)]
    public string CompoundSearchExpressionData { get; set; }

    #endregion

    [DataMember(Order = 1, IsRequired = false)]
    public AppointmentAdvancedSearchOptionsData AppointmentSearchOptionsData { get; set; }

    #endregion

    #region Public Methods
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      // The labels written here differ from the property names. The text output reads
      // ServerCompoundSearchExpression and ServerAppointmentsSearchOptions, while the serialized
      // elements keep the property names.
      StringBuilderTools.Append(sb, CompoundSearchExpressionData, "ServerCompoundSearchExpression");
      StringBuilderTools.Append(sb, AppointmentSearchOptionsData,   "ServerAppointmentsSearchOptions");
      return sb.ToString();
    }
    #endregion
  }
}
