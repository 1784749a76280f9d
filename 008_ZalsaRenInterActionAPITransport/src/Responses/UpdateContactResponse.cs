using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data transfer object class for update contact response
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "UpdateContactResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class UpdateContactResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// Object containing information to be sent back to the DCM Client
        /// </summary>
        [DataMemberAttribute(IsRequired = false, Order = 1)]
        public DataChangeManagementResultData DataChangeManagementResult { get; set; }

        #endregion
    }
}
