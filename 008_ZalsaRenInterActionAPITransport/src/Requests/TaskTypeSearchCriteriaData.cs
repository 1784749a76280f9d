using System.Runtime.Serialization;
using System.Threading.Tasks;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The request to Find Task Types.
    /// </summary>
    [DataContract(Name = "TaskTypeSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class TaskTypeSearchCriteriaData : BaseRequest
    {
    }
}
