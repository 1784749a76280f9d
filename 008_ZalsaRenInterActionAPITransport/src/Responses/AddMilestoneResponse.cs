using System.Linq;
using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Response Transport object containing information from AddMilestone request
    /// </summary>
    [DataContract(Name = "AddMilestoneResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddMilestoneResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// Id of the milestone being added.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string MilestoneId { get; set; }

        #endregion Properties


    }
}
