using System.Runtime.Serialization;
using System.CodeDom.Compiler;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data transfer object class for response to My Project Forecast search criteria save  request
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "SaveMyProjectForecastSearchCriteriaResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]

    public class SaveMyProjectForecastSearchCriteriaResponse : BaseResponse
    {
    }
}
