/*
 * Names an address return options contract that adds nothing to ReturnOptionsData.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "AddressReturnOptionsData",Namespace="http://www.crmservice.example/v1.0/API/Transport")]
  public class AddressReturnOptionsData : ReturnOptionsData
  {
  }
}
