/*
 * Return options for project types with two nullable flags, one for field definitions and one for
 * roles.
 */
using System;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "ProjectTypeReturnOptionsData",Namespace="http://www.crmservice.example/v1.0/API/Transport")]
  public class ProjectTypeReturnOptionsData : ReturnOptionsData
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    /// <summary>
    /// Null when omitted, kept apart from an explicit false.
    /// </summary>
    [DataMember( Order = 1, IsRequired = false )]
    public Boolean? IncludeFieldDefinitions { get; set; }

    [DataMember( Order = 1, IsRequired = false )]
    public Boolean? IncludeRoles { get; set; }
    #endregion
  }
}
