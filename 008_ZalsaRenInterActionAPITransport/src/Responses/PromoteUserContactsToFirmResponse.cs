using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DataTransferObject for the response of the PromoteUserContactsToFirm method of the ContactService
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "PromoteUserContactsToFirmResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class PromoteUserContactsToFirmResponse : BaseResponse
    {
        #region properties

        /// <summary>
        /// List of Created Firm ContactIds
        /// </summary>
        [DataMemberAttribute(IsRequired = false, Order = 1)]
        public List<string> FirmContactIds
        {
            get;
            set;
        }

        /// <summary>
        /// Object containing information to be sent back to the DCM Client
        /// </summary>
        [DataMemberAttribute(IsRequired = false, Order = 1)]
        public List<DataChangeManagementResultData> DataChangeManagementResults
        {
            get;
            set;
        }
        #endregion
    }
}
