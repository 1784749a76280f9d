using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The request to Find Task Statuses.
    /// </summary>
    [DataContract(Name = "TaskStatusSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class TaskStatusSearchCriteriaData : BaseRequest
    {

    }
}
