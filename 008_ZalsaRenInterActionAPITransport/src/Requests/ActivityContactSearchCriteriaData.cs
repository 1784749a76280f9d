/*
 * Search criteria holding a single optional activity identifier as a string, sent over the
 * transport contract as a TransportDataObject.
 */
using System;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ActivityContactSearchCriteriaData",Namespace="http://www.crmservice.example/v1.0/API/Transport")]
  public class ActivityContactSearchCriteriaData : TransportDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    /// <summary>
    /// Left null when the element is absent from the message.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public String ActivityId { get; set; }
    #endregion
  }
}
