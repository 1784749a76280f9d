using System.Runtime.Serialization;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.CodeDom.Compiler;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data transfer object class for find client analysis statistics response
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "FindClientAnalysisStatisticsResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class FindClientAnalysisStatisticsResponse : BaseResponse
    {
        [DataMemberAttribute]
        public List<ClientAnalysisStatisticsData> ClientAnalysisStatistics
        {
            get;
            set;
        }
    }
}
