/*
 * Declares the appointment advanced-search options contract, which carries no data members. It
 * serializes as an empty element under its contract name, and ToString builds nothing and returns
 * an empty string.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "AppointmentAdvancedSearchOptionsData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class AppointmentAdvancedSearchOptionsData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Public Properties
    #endregion

    #region Public Methods
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      return sb.ToString();
    }
    #endregion
  }
}
