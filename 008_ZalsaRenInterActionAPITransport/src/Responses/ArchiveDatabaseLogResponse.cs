using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// ArchiveDatabaseLog Response
    /// </summary>
    [DataContract(Name = "ArchiveDatabaseLogResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class ArchiveDatabaseLogResponse : BaseResponse
    {
    }
}
