/*
 * An empty response whose contract namespace is a literal string rather than the shared
 * V1Namespace constant, so changing that constant does not move this type.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = "http://schemas.example/v6.1/API/Transport", Name = "InitializeClientAnalysisStatisticsResponse")]
    public class InitializeClientAnalysisStatisticsResponse : BaseResponse
    {
    
    }
}
