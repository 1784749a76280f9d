/*
 * Folder template search criteria with an optional id and folder class id. Unlike its siblings it
 * has no base class, so it carries no extension data, RequestId or custom ToString.
 */
using System;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract( Name = "FolderTemplateSearchCriteriaData", Namespace = "http://www.crmservice.example/v1.0/API/Transport" )]
  public class FolderTemplateSearchCriteriaData
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties

    [DataMember( Order = 1, IsRequired = false )]
    public String Id { get; set; }

    [DataMember( Order = 1, IsRequired = false )]
    public string FolderClassId { get; set; }

    #endregion
  }
}
