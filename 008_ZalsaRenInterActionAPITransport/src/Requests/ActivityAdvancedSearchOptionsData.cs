/*
 * Declares the activity advanced-search options contract, which has no serialized members, so it
 * travels as an empty element under its contract name and namespace.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ActivityAdvancedSearchOptionsData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class ActivityAdvancedSearchOptionsData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties

    // Currently none, but name the type and be ready for future needs.

    #endregion

    #region Public Methods
    public override string ToString()
    {
      // With nothing to append, ToString returns an empty string.
      StringBuilder sb = new StringBuilder();
      return sb.ToString();
    }
    #endregion
  }
}
