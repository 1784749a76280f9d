using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.CodeDom.Compiler;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data transfer object class for remove contacts from folder response
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "RemoveContactsFromFolderResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class RemoveContactsFromFolderResponse : BaseResponse
    {
        /// <summary>
        /// Firm Managed Object Data Informtation
        /// </summary>
        [DataMemberAttribute(IsRequired = false, Order = 1)]
        public List<DataChangeManagementResultData> DataChangeManagementResults { get; set; }        
    }
}
