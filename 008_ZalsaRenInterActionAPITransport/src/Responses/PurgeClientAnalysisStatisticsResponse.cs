using System.CodeDom.Compiler;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data transfer object class for client analysis purging response
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class PurgeClientAnalysisStatisticsResponse : BaseResponse
    {
    }
}
