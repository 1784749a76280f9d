/*
 * Address search criteria derived from BaseRequest, so it gains RequestId, the ExtensionData
 * round-trip store and the serializing ToString.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "AddressSearchCriteriaData",Namespace="http://www.crmservice.example/v1.0/API/Transport")]
  public class AddressSearchCriteriaData : BaseRequest
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    [DataMember( Order = 1, IsRequired = false )]
    public String Id { get; set; }

    [DataMember( Order = 1, IsRequired = false )]
    public String ContactId { get; set; }

    /// <summary>
    /// Null when absent; an empty list would instead be sent as an empty element.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public List<String> FolderIds { get; set; }
    
    /// <summary>
    /// Nullable, so an omitted flag is distinguishable from false.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public Boolean? SearchAllFolders { get; set; }
    
    /// <summary>
    /// The flags travel as one string, not as a typed enum.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public string AddressFlags { get; set; }

    #endregion
  }
}
