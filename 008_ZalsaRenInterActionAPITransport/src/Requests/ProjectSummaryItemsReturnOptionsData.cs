using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    ///  Data contract object for transporting project summary return options on/off the server
    /// </summary>
    [DataContract(Name = "ProjectSummaryItemsReturnOptionsData", Namespace = Constants.ContractNamespace)]
    public class ProjectSummaryItemsReturnOptionsData : ReturnOptionsData
    {
        /// <summary>
        /// Ask if date has to be converted to culture specific format.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public bool? FormatCultureDate { get; set; }

        /// <summary>
        /// Ask if business email has to be pulled for a contact.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public bool? IncludeBusinessEmail { get; set; }
    }
}
