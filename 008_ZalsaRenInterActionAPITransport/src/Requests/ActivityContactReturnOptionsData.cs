/*
 * Return options for the contacts linked to an activity, extending ReturnOptionsData with a flag
 * and nested contact options.
 */
using System;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ActivityContactReturnOptionsData",Namespace="http://www.crmservice.example/v1.0/API/Transport")]
  public class ActivityContactReturnOptionsData : ReturnOptionsData
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    /// <summary>
    /// Nullable, so an absent element stays null and is kept distinct from an explicit false.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public Boolean? IncludeContacts { get; set; }

    /// <summary>
    /// No IsRequired is given, which defaults to false, the same as its sibling.
    /// </summary>
    [DataMember( Order = 1 )]
    public ContactLimitedReturnOptionsData ContactReturnOptions { get; set; }
    #endregion
  }
}
