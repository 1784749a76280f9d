/*
 * User advanced-search options contract without data members. It serializes as an empty element,
 * and ToString builds nothing and returns an empty string.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "UserAdvancedSearchOptionsData", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public class UserAdvancedSearchOptionsData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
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
