using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Return options for unlinked attendee find operations.
    /// </summary>
    [DataContract(Name = "UnlinkedAttendeeReturnOptionsData", Namespace = "http://www.crm-platform.example/v6.1/API/Transport")]
    public class UnlinkedAttendeeReturnOptionsData : ReturnOptionsData
    {
    }
}
